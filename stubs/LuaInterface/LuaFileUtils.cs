// Stand-in for tolua#'s LuaFileUtils (tolua can't be had): finds Lua files in the folders added to
// it. Names may use dots or slashes as folder separators and may end in ".lua" or not.
using System.Collections.Generic;
using System.IO;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;
        protected List<string> searchPaths = new List<string>();

        /// <summary>The shared instance (a subclass such as Game.LuaLoader sets it in its constructor).</summary>
        public static LuaFileUtils Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LuaFileUtils();
                }
                return instance;
            }
        }

        /// <summary>Adds a folder; false when already there.</summary>
        public bool AddSearchPath(string path, bool front = false)
        {
            path = Path.GetFullPath(path).TrimEnd('/', '\\');
            if (searchPaths.Contains(path))
            {
                return false;
            }
            searchPaths.Insert(front ? 0 : searchPaths.Count, path);
            return true;
        }

        /// <summary>The bytes of the file, or null when it is in no search path (nor a path itself).</summary>
        public virtual byte[] ReadFile(string fileName)
        {
            string path = FindFile(fileName);
            return path == null ? null : File.ReadAllBytes(path);
        }

        /// <summary>The full path of a Lua file by module or file name; with no folder added, Application.dataPath/Lua is searched.</summary>
        public string FindFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string name = fileName.EndsWith(".lua") ? fileName.Substring(0, fileName.Length - 4) : fileName;
            if (Path.IsPathRooted(name) && File.Exists(name + ".lua"))
            {
                return name + ".lua";
            }
            name = name.Replace('.', '/') + ".lua";
            List<string> paths = searchPaths;
            if (paths.Count == 0 && UnityEngine.Application.dataPath != null)
            {
                paths = new List<string> { Path.Combine(UnityEngine.Application.dataPath, "Lua") };
            }
            foreach (string dir in paths)
            {
                string full = Path.Combine(dir, name);
                if (File.Exists(full))
                {
                    return full;
                }
            }
            return null;
        }

        public virtual void Dispose()
        {
            searchPaths.Clear();
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
