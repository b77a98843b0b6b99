// Stand-in for UnityEngine.Debug: logging and debug lines go nowhere (nothing is printed).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
        }

        public static void LogError(object message)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }
}
