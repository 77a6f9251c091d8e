// Stand-in for UnityEngine's Input (the engine can't be had): the host or a test sets the
// mouse position and presses or releases buttons; Down/Up hold for the next frame after the change.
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
                    if (s_held[i] || s_down[i] || s_up[i])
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

    /// <summary>Keyboard codes first (up to Menu), then mouse and joystick codes, as the engine orders them.</summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3,
    }
}
