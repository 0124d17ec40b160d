// Stand-in for the Unity engine: Random, the engine's shared random number generator.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // A number from 0 to 1.
        public static float value => (float)s_Random.NextDouble();

        // min inclusive, max inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        // min inclusive, max exclusive (min when they are equal).
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(s_Random.NextDouble() * ((long)max - min));
            return min - (int)(s_Random.NextDouble() * ((long)min - max));
        }
    }
}
