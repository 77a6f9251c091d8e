// Stand-in for UnityEngine's Input (the engine can't be had): the host or a test sets the
// mouse position and presses or releases buttons; Down/Up hold for the next frame after the change,
// and anyKey is true only while a button is held, so not on the frame of its release.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] s_held = new bool[3];
        static readonly bool[] s_pendingDown = new bool[3], s_pendingUp = new bool[3];
        static readonly bool[] s_down = new bool[3], s_up = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool anyKey
        {
            get
            {
                for (int i = 0; i < 3; i++)
                    if (s_held[i])
                        return true;
                return false;
            }
        }

        /// <summary>Host API: a button went down or up.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (s_held[button] == down)
                return;
            s_held[button] = down;
            (down ? s_pendingDown : s_pendingUp)[button] = true;
        }

        public static bool GetMouseButton(int button) { return s_held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_up[button]; }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                s_down[i] = s_pendingDown[i];
                s_up[i] = s_pendingUp[i];
                s_pendingDown[i] = s_pendingUp[i] = false;
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++)
                s_down[i] = s_up[i] = false;
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++)
                s_held[i] = s_pendingDown[i] = s_pendingUp[i] = false;
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Only Menu is named by the callers: the last keyboard code, as the engine numbers it.</summary>
    public enum KeyCode
    {
        Menu = 319,
    }
}
