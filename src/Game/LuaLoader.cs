/*
 * Extends LuaFileUtils so Lua sources can also come from asset bundles. The constructor installs
 * the loader as the shared LuaFileUtils instance. AddFrameworkBundle loads a bundle file from
 * DATA_PATH into a map keyed by its name without ".unity3d". ReadFile tries the base reader first
 * and searches the bundles only when that returns null. The clear methods and Dispose unload
 * bundles and drop them from the map, so a bundle must be added before its files can be read.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;
using System.IO;

namespace Game
{
    /// <summary>
    /// lua loader
    /// </summary>
    public class LuaLoader : LuaFileUtils
    {
        /// <summary>
        /// lua的ab包
        /// </summary>
        protected Dictionary<string, AssetBundle> m_frameworkZipMap = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// init add framework
        /// </summary>
        public LuaLoader()
        {
            // The most recently constructed loader becomes the shared instance.
            LuaFileUtils.instance = this;
        }

        /// <summary>
        /// 添加lua的ab包
        /// </summary>
        /// <param name="bundleName"></param>
        public void AddFrameworkBundle(string bundleName)
        {
            // Only the file name on disk is lowercased; the map key keeps the caller's casing.
            // ReadFrameworkFile looks up the lowercase keys nova, lua_game, lua_data and lua_base.
            string path = LorbeTro.Resource.DATA_PATH + "/" + bundleName.ToLower();
            if (File.Exists(path))
            {
                byte[] byteArray = File.ReadAllBytes(path);

                // The whole file is read into memory. A missing file or a failed load leaves the
                // map unchanged without reporting anything.
                AssetBundle assetBundle = AssetBundle.LoadFromMemory(byteArray);

                if (null != assetBundle)
                {
                    bundleName = bundleName.Replace(".unity3d", string.Empty);                    

                    m_frameworkZipMap[bundleName] = assetBundle;
                }
            }
        }

        /// <summary>
        /// 清除lua的ab包
        /// </summary>
        /// <param name="bundleName"></param>
        public void ClearFrameworkBundle(string bundleName)
        {
            bundleName = bundleName.Replace(".unity3d", string.Empty);
            AssetBundle assetBundle = null;
            m_frameworkZipMap.TryGetValue(bundleName, out assetBundle);
            if (null != assetBundle)
            {
                // Unload(true) also destroys objects already loaded from the bundle. A name that
                // is not in the map is ignored.
                assetBundle.Unload(true);
                m_frameworkZipMap.Remove(bundleName);
            }
        }

        /// <summary>
        /// clear
        /// </summary>
        public void ClearAllFrameworkBundle()
        {
            foreach(var pair in m_frameworkZipMap)
            {
                pair.Value.Unload(true);
            }

            m_frameworkZipMap.Clear();
        }

        /// <summary>
        /// 读取框架目录下的文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private byte[] ReadFrameworkFile(string fileName)
        {
            byte[] buffer = null;
            AssetBundle assetBundle = null;
            string projectName = null;

            // A name with no slash or a leading slash has no project and reads from lua_base. For
            // example, "game/ui/login" becomes project "game" and file "login": folders between
            // the first and last slash are dropped.
            int index = fileName.IndexOf('/');
            if(index <= 0)
            {
                projectName = string.Empty;
            }
            else
            {
                projectName = fileName.Substring(0, index).ToLower();
                index = fileName.LastIndexOf('/');
                fileName = fileName.Substring(index + 1);
            }            

            // Both "login" and "login.lua" become "login.lua.bytes".
            if (!fileName.EndsWith(".lua"))
            {
                fileName += ".lua";
            }
            fileName += ".bytes";

            if (projectName.Equals("nova"))
            {
                m_frameworkZipMap.TryGetValue("nova", out assetBundle);
            }
            else if (projectName.Equals("game"))
            {
                m_frameworkZipMap.TryGetValue("lua_game", out assetBundle);
            }
            else if (projectName.Equals("data"))
            {
                m_frameworkZipMap.TryGetValue("lua_data", out assetBundle);
            }
            else
            {
                m_frameworkZipMap.TryGetValue("lua_base", out assetBundle);
            }

            if (null != assetBundle)
            {
                TextAsset textAsset = assetBundle.LoadAsset<TextAsset>(fileName);
                if (null != textAsset)
                {
                    buffer = textAsset.bytes;
                    // The asset is released after its bytes are taken. The method returns null
                    // when the bundle or the asset is missing.
                    Resources.UnloadAsset(textAsset);
                }
            }

            return buffer;
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override byte[] ReadFile(string fileName)
        {
            // The base reader wins, so a file it finds overrides the bundled copy.
            byte[] buffer = base.ReadFile(fileName);
            if(buffer == null)
            {
                buffer = ReadFrameworkFile(fileName);
            }

            return buffer;
        }

        public override void Dispose()
        {
            ClearAllFrameworkBundle();
            base.Dispose();
        }
    }
}
