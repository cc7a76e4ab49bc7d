// Stand-in for the Unity engine (UnityEngine.Debug, LogType): one line on stderr per message, and the log callback registered with Application.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has Assert after Error, so there Warning, Log and Exception are 2, 3 and 4, not
    /// 1, 2 and 3.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void Log(object message, Object context) { Write(LogType.Log, message, ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string where = stackTrace.Split('\n')[0].Trim();
            Console.Error.WriteLine(type + ": " + text.Replace("\n", " ") + (where.Length > 0 ? " (" + where + ")" : ""));
            Application.LogCallback callback = Application.s_logCallback;
            if (callback != null) callback(text, stackTrace, type);
        }
    }
}
