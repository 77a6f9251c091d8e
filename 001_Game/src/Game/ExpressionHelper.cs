using UnityEngine;
using LorbeTro;
using FairyGUI;
using System;
using System.Collections;
using System.IO;

namespace Game
{
    /// <summary>
    /// 供C#与Lua调用的静态工具：文件操作与StreamingAssets中的图片读取.
    /// </summary>
    public class ExpressionHelper
    {
        public ExpressionHelper()
        {
            // do nothing.
        }

        /// <summary>
        /// 文件的字节数，文件不存在时为0
        /// </summary>
        public static long GetFileSize(string path)
        {
            FileInfo info = new FileInfo(path);
            return info.Exists ? info.Length : 0;
        }

        /// <summary>
        /// 删除文件（不存在时什么也不做）
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 复制文件并覆盖目标，目标目录不存在时先创建；源文件不存在时什么也不做
        /// </summary>
        public static void CopyFile(string src, string dst)
        {
            if (!File.Exists(src))
            {
                return;
            }
            string dir = Path.GetDirectoryName(dst);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.Copy(src, dst, true);
        }

        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// 安装包中StreamingAssets目录的路径（可用File读取，也可作为WWW的地址）
        /// </summary>
        public static string GetPlatFormStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        /// <summary>
        /// 在线程管理器上以协程读取StreamingAssets中的图片，完成后回调（读取失败时回调null）
        /// </summary>
        /// <param name="url">相对StreamingAssets的路径，例如"agentres/extract/extract_bg.png"</param>
        public static void GetAssetsFuiTextureByUrl(string url, Action<NTexture> callback)
        {
            Facade.SharedInstance().ThreadManager.StartCoroutine(EGetAssetsFuiTextureByUrl(url, callback));
        }

        public static IEnumerator EGetAssetsFuiTextureByUrl(string url, Action<NTexture> callback)
        {
            WWW www = new WWW(Path.Combine(GetPlatFormStreamingAssetsPath(), url));
            yield return www;

            NTexture texture = null;
            if (string.IsNullOrEmpty(www.error) && null != www.texture)
            {
                texture = new NTexture(www.texture);
            }
            if (null != callback)
            {
                callback(texture);
            }
        }
    }
}
