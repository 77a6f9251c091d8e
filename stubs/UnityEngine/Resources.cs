// Stand-in for UnityEngine's Resources and TextAsset (the engine can't be had): Load reads
// dataPath/Resources/<path>.<any extension>; text and bytes become a TextAsset, images a
// Texture2D (size from the PNG header), audio an AudioClip, prefabs a GameObject, .mat a
// Material, .shader a Shader. A load asked for another type than the file's gives null.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }
        public string text { get { return Decode(m_bytes); } }

        /// <summary>UTF-8 unless a byte order mark says otherwise; the mark itself is dropped.</summary>
        internal static string Decode(byte[] data)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }

        public override string ToString() { return text; }
    }

    /// <summary>Turns a file or bundle entry into the engine object a caller asks for.</summary>
    internal static class Assets
    {
        static readonly string[] s_images = { ".png", ".jpg", ".jpeg" };
        static readonly string[] s_audio = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        static Type KindOf(string ext)
        {
            if (Array.IndexOf(s_images, ext) >= 0) return typeof(Texture2D);
            if (Array.IndexOf(s_audio, ext) >= 0) return typeof(AudioClip);
            switch (ext)
            {
                case ".prefab": return typeof(GameObject);
                case ".mat": return typeof(Material);
                case ".shader": return typeof(Shader);
                case ".unity": return null;
                default: return typeof(TextAsset);
            }
        }

        /// <summary>Whether a file of this name holds an asset of the type (Object takes any asset).</summary>
        internal static bool Fits(Type type, string fileName)
        {
            Type kind = KindOf(Path.GetExtension(fileName).ToLowerInvariant());
            return kind != null && (type == typeof(Object) || type.IsAssignableFrom(kind));
        }

        internal static Object Make(Type type, string fileName, Func<byte[]> read)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (type == typeof(Object))
                type = KindOf(ext);
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            if (type == null || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || !typeof(Object).IsAssignableFrom(type))
                return null;
            Object obj;
            if (type == typeof(TextAsset))
                obj = new TextAsset(read());
            else if (type == typeof(GameObject))
                obj = new GameObject(Path.GetFileNameWithoutExtension(fileName), true);
            else
            {
                try { obj = (Object)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { return null; }
            }
            if (obj is Texture2D tex)
            {
                byte[] data = read();
                if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
                {
                    tex.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                    tex.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                }
            }
            else if (obj is AudioClip clip)
                clip.ReadHeader(read());
            obj.name = Path.GetFileNameWithoutExtension(fileName);
            return obj;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The first file (by name) under dataPath/Resources whose name without extension is path's last part and whose kind fits the type; null when none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir))
                return null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) && string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase) && Assets.Fits(systemTypeInstance, f))
                    return Assets.Make(systemTypeInstance, Path.GetFileName(f), () => File.ReadAllBytes(f));
            return null;
        }

        /// <summary>Frees a loaded asset; the object then counts as destroyed.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
            else if (!Object.IsNull(assetToUnload))
                assetToUnload.m_destroyed = true;
        }
    }
}
