// Stand-in for UnityEngine.SceneManagement (the engine can't be had): scenes are named records
// that GameObjects belong to. CreateScene makes one (the first becomes active); LoadSceneAsync
// finds "<name>.unity" in a loaded bundle and adds the scene two frames later; UnloadSceneAsync
// destroys the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(int handle) { this.handle = handle; }

        public int handle { get; }
        public string name { get { return SceneManager.NameOf(handle); } }

        public bool IsValid() { return SceneManager.NameOf(handle) != null; }

        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            // Unity throws for a scene that is not loaded; this stub returns the objects whose
            // handle matches, for an invalid scene too.
            return GameObject.s_all.FindAll(go => go.m_scene == h && go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        const string DontDestroy = "DontDestroyOnLoad";
        static readonly Dictionary<int, string> s_scenes = new Dictionary<int, string>();
        static int s_active, s_next, s_dontDestroy;

        internal static string NameOf(int handle) { return s_scenes.TryGetValue(handle, out string name) ? name : null; }

        internal static int ActiveHandle() { return s_active; }

        internal static int DontDestroyHandle()
        {
            if (NameOf(s_dontDestroy) == null)
                s_scenes[s_dontDestroy = ++s_next] = DontDestroy;
            return s_dontDestroy;
        }

        static int Add(string name)
        {
            s_scenes[++s_next] = name;
            if (s_active == 0)
                s_active = s_next;
            return s_next;
        }

        public static Scene CreateScene(string sceneName)
        {
            if (GetSceneByName(sceneName).IsValid())
                throw new ArgumentException("A scene named '" + sceneName + "' is already loaded.");
            return new Scene(Add(sceneName));
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (KeyValuePair<int, string> s in s_scenes)
                if (s.Value == name && s.Key != s_dontDestroy)
                    return new Scene(s.Key);
            return new Scene(0);
        }

        public static Scene GetActiveScene() { return new Scene(s_active); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || scene.handle == s_dontDestroy)
                return false;
            s_active = scene.handle;
            return true;
        }

        /// <summary>Null (and an error) unless a loaded bundle holds "&lt;name&gt;.unity". Single mode unloads the other scenes and makes the new one active.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!AssetBundle.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in a loaded AssetBundle.");
                return null;
            }
            return new AsyncOperation(2, () =>
            {
                if (mode == LoadSceneMode.Single)
                    foreach (int h in new List<int>(s_scenes.Keys))
                        if (h != s_dontDestroy)
                            Unload(h);
                int handle = Add(sceneName);
                if (mode == LoadSceneMode.Single)
                    s_active = handle;
            });
        }

        /// <summary>Null (and an error) when no such scene is loaded.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (!scene.IsValid())
            {
                Debug.LogError("Scene to unload is invalid: " + sceneName);
                return null;
            }
            // The stub unloads at once and has no guard for the last loaded scene, which Unity
            // refuses to unload; here the active handle may then drop to 0.
            Unload(scene.handle);
            return new AsyncOperation(1, null);
        }

        static void Unload(int handle)
        {
            foreach (GameObject go in new Scene(handle).GetRootGameObjects())
                Object.Destroy(go);
            s_scenes.Remove(handle);
            if (s_active == handle)
            {
                s_active = 0;
                foreach (int h in s_scenes.Keys)
                    if (h != s_dontDestroy)
                    {
                        s_active = h;
                        break;
                    }
            }
        }

        internal static void Clear()
        {
            s_scenes.Clear();
            s_active = s_dontDestroy = 0;
        }
    }
}
