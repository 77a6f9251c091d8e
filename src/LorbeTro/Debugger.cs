/*
 * LogDebug and LogInfo pass text unchanged to the same Unity log call, while LogWarn, LogError and
 * the formatted Assert build their message through Format first; Fail is the one place where a
 * failed check stops the caller.
 */
using System;

namespace LorbeTro
{
    /// <summary>
    /// 日志与断言：所有输出都经由UnityEngine.Debug；断言失败时记录错误并抛出异常
    /// </summary>
    public static class Debugger
    {
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Fail("Assertion failed!");
            }
        }

        /// <summary>
        /// The message is formatted only when the condition is false, so a passing check does no
        /// string formatting.
        /// </summary>
        public static void Assert(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                Fail(Format(format, args));
            }
        }

        public static void LogDebug(string text)
        { UnityEngine.Debug.Log(text); }

        public static void LogInfo(string text)
        { UnityEngine.Debug.Log(text); }

        public static void LogWarn(string format, params object[] args)
        { UnityEngine.Debug.LogWarning(Format(format, args)); }

        public static void LogError(string format, params object[] args)
        { UnityEngine.Debug.LogError(Format(format, args)); }

        // The text is used as a format only when arguments are given, so braces in a plain
        // message are kept as they are.
        private static string Format(string format, object[] args)
        {
            return (null != args && args.Length > 0) ? string.Format(format, args) : format;
        }

        private static void Fail(string message)
        {
            UnityEngine.Debug.LogError(message);
            // Logging before throwing keeps the message in the console even if a caller catches
            // the exception.
            throw new Exception(message);
        }
    }
}
