// Stand-in for the Unity engine's Debug (UnityEngine): log lines go to EngineHost.Log (the console by
// default); exceptions thrown by scripts are logged here and kept in EngineHost.Exceptions.
using System;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        internal static void LogCaught(Exception ex)
        {
            EngineHost.Exceptions.Add(ex);
            Write("Exception: ", ex);
        }

        private static void Write(string prefix, object message)
        {
            Action<string> log = EngineHost.Log;
            if (log != null) log(prefix + (message == null ? "Null" : message.ToString()));
        }
    }
}
