// Stand-in for the engine's player loop (the engine can't be had; this class exists only in
// the stand-in): the host runs frames with it. A frame is: Start for new behaviours, Update,
// async operations, coroutines, LateUpdate, the camera render step (OnPreRender/OnPostRender),
// end-of-frame coroutines, deferred Destroy, then time advances by a fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();

        internal static bool Live(MonoBehaviour b)
        {
            return !b.m_destroyed && b.m_awake && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Each(string message, bool startedOnly)
        {
            s_behaviours.RemoveAll(b => b.m_destroyed);
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (Live(b) && (b.m_started || !startedOnly))
                    b.RunMessage(message);
        }

        /// <summary>Runs one frame.</summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            for (int i = 0; i < s_behaviours.Count; i++)
            {
                MonoBehaviour b = s_behaviours[i];
                if (!b.m_started && Live(b))
                {
                    b.m_started = true;
                    b.RunMessage("Start");
                }
            }
            Each("Update", true);
            AsyncOperation.StepAll();
            Coroutines.Step(false);
            Each("LateUpdate", true);
            Camera.RenderAll();
            Coroutines.Step(true);
            FlushDestroyed();
            Input.EndFrame();
            Time.EndFrame();
        }

        static void FlushDestroyed()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object[] queue = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object obj in queue)
                    Object.DestroyImmediate(obj);
            }
        }

        /// <summary>Runs frames until Application.Quit or maxFrames (no limit when 0 or less), then Shutdown.
        /// Frames are paced to Application.targetFrameRate in real time, as the engine paces them,
        /// so work on other threads gets the wall time it would have.</summary>
        public static void Run(int maxFrames)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int n = 0; !Application.isQuitRequested && (maxFrames <= 0 || n < maxFrames); n++)
            {
                RunFrame();
                int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
                int wait = (int)((n + 1) * 1000L / rate - clock.ElapsedMilliseconds);
                if (wait > 0)
                    System.Threading.Thread.Sleep(wait);
            }
            Shutdown();
        }

        /// <summary>OnApplicationQuit to every live behaviour, then every object is destroyed and the scenes cleared.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_awake && b.gameObject.activeInHierarchy)
                    b.RunMessage("OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject go in GameObject.s_all.ToArray())
                if (go.transform.m_parent == null)
                    Object.DestroyImmediate(go);
            foreach (GameObject go in GameObject.s_all.ToArray())
                Object.DestroyImmediate(go);
            FlushDestroyed();
            s_behaviours.Clear();
            Coroutines.Clear();
            AsyncOperation.s_pending.Clear();
            AssetBundle.UnloadAllAssetBundles(false);
            SceneManagement.SceneManager.Clear();
        }

        /// <summary>For tests: Shutdown, then time, frame count, input, quit flag, PlayerPrefs cache and Screen back to their start.</summary>
        public static void Reset()
        {
            Shutdown();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Screen.Reset();
            Shader.missing.Clear();
            RenderTexture.s_temporary = 0;
        }

        public static void SetApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

        public static void SetApplicationFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }

        static void Broadcast(string message, bool value)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (Live(b))
                    b.RunMessage(message, value);
        }
    }
}
