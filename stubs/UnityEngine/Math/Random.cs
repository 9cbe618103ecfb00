// Stand-in for the Unity engine (UnityEngine): Random, backed by System.Random (seedable).
using System;

namespace UnityEngine
{
    public static partial class Random
    {
        static int s_Seed = Environment.TickCount;
        static System.Random s_Rng = new System.Random(s_Seed);

        public static int seed { get { return s_Seed; } set { s_Seed = value; s_Rng = new System.Random(value); } }

        // 0..1, both ends included.
        public static float value { get { return s_Rng.Next() / (float)(int.MaxValue - 1); } }

        public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
