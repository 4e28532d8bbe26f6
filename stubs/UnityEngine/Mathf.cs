// Stand-in for the Unity engine, which cannot be had here: float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        public static float Abs(float f) { return Math.Abs(f); }

        public static int Abs(int i) { return Math.Abs(i); }

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Max(float a, float b) { return a > b ? a : b; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            // A NaN current or target makes Math.Sign throw ArithmeticException here, whereas
            // Unity's MoveTowards returns without throwing.
            return Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }
}
