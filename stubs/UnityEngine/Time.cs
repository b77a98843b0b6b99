// Stand-in for UnityEngine.Time: the clock that Engine.Step advances.
namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;

        /// <summary>This frame's seconds times timeScale.</summary>
        public static float deltaTime { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        /// <summary>Advances by the unscaled seconds of each step, never by the wall clock.</summary>
        public static float realtimeSinceStartup { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        internal static float scaledTime { get; private set; }

        /// <summary>This frame's unscaled seconds, for the tween stand-ins.</summary>
        internal static float unscaledDeltaTime { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            realtimeSinceStartup += seconds;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * _timeScale;
            scaledTime += deltaTime;
        }

        internal static void ResetClock()
        {
            _timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            realtimeSinceStartup = 0f;
            scaledTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
