// Stand-in for the Unity engine's Mathf and Random (the members the scripts call).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        public static float value
        {
            get { return (float)sRandom.NextDouble(); }
        }

        // Unity's int Range excludes max; its float Range includes it.
        public static int Range(int min, int max)
        {
            return max <= min ? min : sRandom.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)sRandom.NextDouble() * (max - min);
        }
    }
}
