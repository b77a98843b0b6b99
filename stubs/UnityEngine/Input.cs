// Stand-in for UnityEngine.Input: device input as set by the host (tilt, pointer, touches, held keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        static Input()
        {
            Engine.Resetting += Clear;
        }

        // A device lying flat, face up, reads (0, 0, -1).
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        public static Vector3 mousePosition { get; set; } = Vector3.zero;

        public static int touchCount { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }

        // Host member: holds or releases a key.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
                heldKeys.Add(key);
            else
                heldKeys.Remove(key);
        }

        private static void Clear()
        {
            acceleration = new Vector3(0f, 0f, -1f);
            mousePosition = Vector3.zero;
            touchCount = 0;
            heldKeys.Clear();
        }
    }
}
