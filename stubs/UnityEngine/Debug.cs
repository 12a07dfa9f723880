// Stand-in for the Unity engine: the log, written to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message, LogType.Log); }

        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }

        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
            Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        static void Write(string prefix, object message, LogType type)
        {
            Console.Error.WriteLine(prefix + message);
            Application.RaiseLog(message == null ? "Null" : message.ToString(), "", type);
        }
    }
}
