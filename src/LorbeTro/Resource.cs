/*
 * Exposes the engine's writable persistent-data path and read-only streaming-assets path. Updater
 * keeps its version file, asset lists and downloads under DATA_PATH.
 */
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 资源路径：每次读取时从Application取值，宿主可以在启动后再设定路径
    /// </summary>
    public static class Resource
    {
        /// <summary>
        /// 外部可写数据目录
        /// </summary>
        public static string DATA_PATH
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// 随程序发布的只读资源目录
        /// </summary>
        public static string APPLICATION_CONTENT_PATH
        {
            get { return Application.streamingAssetsPath; }
        }
    }
}
