// Stand-in for UnityEngine.Input: device input as set by the host (tilt, pointer, touches, held keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();

        static Input()
        {
            Engine.Resetting += Clear;
        }

        // A device lying flat, face up, reads (0, 0, -1).
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        public static Vector3 mousePosition { get; set; } = Vector3.zero;

        public static int touchCount { get; set; }

        /// <summary>True only in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return downFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // Host member: holds or releases a key; a press goes down in the next frame.
        public static void SetKey(KeyCode key, bool held)
        {
            if (!held)
                heldKeys.Remove(key);
            else if (heldKeys.Add(key))
                downFrames[key] = Time.frameCount + 1;
        }

        private static void Clear()
        {
            acceleration = new Vector3(0f, 0f, -1f);
            mousePosition = Vector3.zero;
            touchCount = 0;
            heldKeys.Clear();
            downFrames.Clear();
        }
    }
}
