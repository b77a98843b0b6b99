// Stand-in for UnityEngine.Screen: the display size and density, as set by the host (default 960x640).
using System;

namespace UnityEngine
{
    public static class Screen
    {
        private const int DefaultWidth = 960;
        private const int DefaultHeight = 640;
        private const float DefaultDpi = 326f;

        static Screen()
        {
            Engine.Resetting += Clear;
        }

        public static int width { get; set; } = DefaultWidth;

        public static int height { get; set; } = DefaultHeight;

        public static float dpi { get; set; } = DefaultDpi;

        private static void Clear()
        {
            width = DefaultWidth;
            height = DefaultHeight;
            dpi = DefaultDpi;
        }
    }
}
