// Stand-in for Unity's Random: a seedable generator shared by the whole game.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // In [0, 1], both ends inclusive as in Unity.
        public static float value => (float)(generator.Next(0, 16777217) / 16777216.0);

        // Max exclusive; returns min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        // Both ends inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
