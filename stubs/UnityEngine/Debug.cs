// Stand-in for Unity's Debug: no console window here; each message is one line on Console.Out,
// written under a lock so lines from other threads do not mix.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string prefix, object message) { lock (gate) Console.Out.WriteLine(prefix + message); }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
    }
}
