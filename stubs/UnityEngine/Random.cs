// Stand-in for UnityEngine.Random: one seeded System.Random, reseeded to 0 on Engine.Reset so runs repeat.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Values come from System.Random, so no seed gives Unity's sequences, and unlike Unity there
    /// is no InitState or state to set the seed.
    /// </summary>
    public static class Random
    {
        static System.Random s_Random = new System.Random(0);

        static Random()
        {
            Engine.Resetting += () => s_Random = new System.Random(0);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return s_Random.Next(16777217) / 16777216f; }
        }

        // Max included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // Max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_Random.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = insideUnitSphere;
                    float m = v.sqrMagnitude;
                    if (m > 1e-4f) return v / (float)Math.Sqrt(m);
                }
            }
        }
    }
}
