// Headless stand-in for the game engine's Debug logging and Gizmos; log lines go to Debug.Output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Action<string> Output = Console.WriteLine;

        static void Write(string prefix, object message)
        {
            var o = Output;
            if (o != null) o(prefix + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) => Write("", message);
        /// <summary>
        /// Errors become one line with an Error: prefix through Output, without Unity's stack
        /// trace.
        /// </summary>
        public static void LogError(object message) => Write("Error: ", message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
