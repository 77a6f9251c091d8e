// Stand-in for UnityEngine's PlayerPrefs (the engine can't be had): string values kept in the
// file "<persistentDataPath>.playerprefs.txt" beside that folder, not in it, since the game
// deletes and refills the folder (one "key<TAB>value" line each, escaped); Save writes it; the
// cache reloads when persistentDataPath changes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_path;
        static bool s_dirty;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Application.persistentDataPath.TrimEnd('/', '\\') + ".playerprefs.txt";
                if (s_values != null && path == s_path)
                    return s_values;
                s_path = path;
                s_values = new Dictionary<string, string>();
                s_dirty = false;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            s_values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return s_values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
            s_dirty = true;
        }

        public static void Save()
        {
            if (s_values == null || !s_dirty)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in s_values)
                lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
            Directory.CreateDirectory(Path.GetDirectoryName(s_path));
            File.WriteAllLines(s_path, lines);
            s_dirty = false;
        }

        internal static void Reset()
        {
            s_values = null;
            s_path = null;
            s_dirty = false;
        }
    }
}
