// Stand-in for UnityEngine.GL: immediate-mode drawing calls that draw nothing.
using System;

namespace UnityEngine
{
    public static class GL
    {
        public const int TRIANGLE_STRIP = 5;

        public static void Begin(int mode)
        {
        }

        public static void End()
        {
        }

        /// <summary>
        /// Unlike Unity, no matrix stack is pushed or popped.
        /// </summary>
        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }
    }
}
