// Stand-in for UnityEngine's AssetBundle (the engine can't be had): a bundle file is a zip
// archive whose entries are its assets, named by entry name with or without extension; a load
// gives the entry whose kind (by extension) fits the asked type. A bundle is named by its path
// relative to the folder it was loaded from (the data folder or the content folder). The
// manifest bundle has an entry "AssetBundleManifest" with one line per bundle: "bundle: dep1 dep2".
// A scene in a bundle is an entry "<Scene>.unity".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        readonly Dictionary<string, byte[]> m_entries = new Dictionary<string, byte[]>();
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
        string m_path;

        AssetBundle() { }

        /// <summary>Null when the file is missing, not an archive, or already loaded.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            string full = Path.GetFullPath(path);
            if (s_loaded.Exists(b => b.m_path == full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            return Open(File.ReadAllBytes(full), full, NameOf(full));
        }

        /// <summary>The path under the nearest of the data and content folders that holds it, else the file name.</summary>
        static string NameOf(string full)
        {
            string name = null;
            foreach (string root in new[] { Application.persistentDataPath, Application.streamingAssetsPath })
            {
                string relative = Path.GetRelativePath(Path.GetFullPath(root), full).Replace('\\', '/');
                if (relative != ".." && !relative.StartsWith("../") && !Path.IsPathRooted(relative) && (name == null || relative.Length < name.Length))
                    name = relative;
            }
            return name ?? Path.GetFileName(full);
        }

        public static AssetBundle LoadFromMemory(byte[] binary) { return Open(binary, null, string.Empty); }

        /// <summary>Loads at once; the request is done after a frame.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        static AssetBundle Open(byte[] data, string path, string name)
        {
            AssetBundle bundle = new AssetBundle { m_path = path, name = name };
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry entry in zip.Entries)
                        if (!entry.FullName.EndsWith("/"))
                            using (Stream s = entry.Open())
                            using (MemoryStream m = new MemoryStream())
                            {
                                s.CopyTo(m);
                                bundle.m_entries[entry.FullName] = m.ToArray();
                            }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + name + "'.");
                return null;
            }
            s_loaded.Add(bundle);
            return bundle;
        }

        /// <summary>The entry named assetName whose kind fits the type; null when none.</summary>
        string FindEntry(string assetName, Type type)
        {
            foreach (string key in m_entries.Keys)
            {
                string file = key.Substring(key.LastIndexOf('/') + 1);
                if (!Assets.Fits(type, file))
                    continue;
                foreach (string candidate in new[] { key, file, Path.ChangeExtension(key, null), Path.ChangeExtension(file, null) })
                    if (string.Equals(candidate, assetName, StringComparison.OrdinalIgnoreCase))
                        return key;
            }
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        /// <summary>The same object for the same entry and type while the bundle is loaded; null when no such entry fits the type.</summary>
        public Object LoadAsset(string name, Type type)
        {
            string entry = m_destroyed || name == null ? null : FindEntry(name, type == typeof(AssetBundleManifest) ? typeof(TextAsset) : type);
            if (entry == null)
                return null;
            string key = entry + "|" + type.FullName;
            if (m_assets.TryGetValue(key, out Object found) && !IsNull(found))
                return found;
            Object asset = type == typeof(AssetBundleManifest)
                ? new AssetBundleManifest(TextAsset.Decode(m_entries[entry])) { name = "AssetBundleManifest" }
                : Assets.Make(type, entry, () => (byte[])m_entries[entry].Clone());
            if (asset != null)
                m_assets[key] = asset;
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

        /// <summary>Every entry but scenes, typed by extension.</summary>
        public Object[] LoadAllAssets()
        {
            List<Object> all = new List<Object>();
            foreach (string key in new List<string>(m_entries.Keys))
                if (LoadAsset(key, typeof(Object)) is Object asset)
                    all.Add(asset);
            return all.ToArray();
        }

        /// <summary>Frees the bundle; with true its loaded assets are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(this);
            if (unloadAllLoadedObjects)
                foreach (Object asset in m_assets.Values)
                    asset.DestroyNow();
            m_assets.Clear();
            m_destroyed = true;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle bundle in s_loaded.ToArray())
                bundle.Unload(unloadAllObjects);
        }

        internal static bool HasScene(string sceneName)
        {
            foreach (AssetBundle bundle in s_loaded)
                foreach (string key in bundle.m_entries.Keys)
                    if (string.Equals(key.Substring(key.LastIndexOf('/') + 1), sceneName + ".unity", StringComparison.OrdinalIgnoreCase))
                        return true;
            return false;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(1, null) { assetBundle = bundle; }
        public AssetBundle assetBundle { get; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) : base(1, null) { this.asset = asset; }
        public Object asset { get; }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> m_deps = new Dictionary<string, string[]>();

        internal AssetBundleManifest(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    m_deps[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            return m_deps.TryGetValue(assetBundleName, out string[] deps) ? (string[])deps.Clone() : new string[0];
        }

        /// <summary>Direct dependencies, then theirs, each once, never the bundle itself.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            for (int i = -1; i < all.Count; i++)
                foreach (string dep in GetDirectDependencies(i < 0 ? assetBundleName : all[i]))
                    if (dep != assetBundleName && !all.Contains(dep))
                        all.Add(dep);
            return all.ToArray();
        }
    }
}
