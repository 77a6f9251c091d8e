// Stand-in for UnityEngine's Debug (the engine can't be had): messages go to the console with
// a prefix naming their level, and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("[" + type + "] " + text);
            Application.Log(text, string.Empty, type);
        }
    }
}
