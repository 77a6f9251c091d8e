// Stand-in for UnityEngine's Application, SystemInfo and Screen (the engine can't be had): the
// host sets the paths; platform is a desktop player; Quit only raises a flag that PlayerLoop.Run
// honours; device facts come from this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every Debug message (tests can watch for errors).</summary>
        public static event LogCallback logMessageReceived;

        public static string dataPath { get; set; } = Path.GetFullPath("Assets").Replace('\\', '/');
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent").Replace('\\', '/');
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static RuntimePlatform platform { get; set; } = DesktopPlatform();
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitRequested { get; private set; }

        /// <summary>
        /// Unity shuts the player down here, but this stub only sets isQuitRequested and nothing in
        /// this class stops running.
        /// </summary>
        public static void Quit() { isQuitRequested = true; }

        static RuntimePlatform DesktopPlatform()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return RuntimePlatform.WindowsPlayer;
            return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        }

        internal static void Log(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        internal static void Reset()
        {
            isQuitRequested = false;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            platform = DesktopPlatform();
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture; } }
        public static string deviceName { get { return Environment.MachineName; } }

        /// <summary>A stable hash of this machine's name and user.</summary>
        public static string deviceUniqueIdentifier
        {
            // This is the lowercase hex SHA-1 of the machine name, a slash and the user name, not
            // Unity's per-platform device identifier.
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and report the real display, while these
        /// start at a fixed 1280 by 720 and can be set.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
