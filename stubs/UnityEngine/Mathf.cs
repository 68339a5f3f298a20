// Stand-in for the Unity engine's Mathf (UnityEngine): float math helpers with Unity's semantics.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        // Math.Round: halves go to the even neighbour, as in Unity.
        public static float Round(float f) { return (float)Math.Round(f); }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Lerp(float from, float to, float t) { return from + (to - from) * Clamp01(t); }

        public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }

        // Shortest signed difference between two angles in degrees, in (-180, 180].
        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }

        public static float LerpAngle(float a, float b, float t) { return a + DeltaAngle(a, b) * Clamp01(t); }

        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }

        // Critically damped spring towards target over about smoothTime seconds, stepped by Time.deltaTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            smoothTime = Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * dt;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (target - current > 0f == output > target)
            {
                output = target;
                currentVelocity = 0f;
            }
            return output;
        }

        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, current + DeltaAngle(current, target), ref currentVelocity, smoothTime);
        }

        // Gradient noise: about 0.5 at integer points, within [0, 1], repeating every 256 units.
        public static float PerlinNoise(float x, float y)
        {
            float fx = (float)Math.Floor(x);
            float fy = (float)Math.Floor(y);
            int xi = (int)fx & 255;
            int yi = (int)fy & 255;
            x -= fx;
            y -= fy;
            float u = Fade(x);
            float v = Fade(y);
            int a = Perm[xi] + yi;
            int b = Perm[xi + 1] + yi;
            float n0 = Lerp(Grad(Perm[a], x, y), Grad(Perm[b], x - 1f, y), u);
            float n1 = Lerp(Grad(Perm[a + 1], x, y - 1f), Grad(Perm[b + 1], x - 1f, y - 1f), u);
            // The result is clamped into [0, 1] here. Unity documents that its noise can fall
            // slightly below 0 or above 1.
            return Clamp01((Lerp(n0, n1, v) + 1f) * 0.5f);
        }

        private static readonly int[] Perm = MakePermutation();

        private static int[] MakePermutation()
        {
            int[] p = new int[256];
            for (int i = 0; i < 256; i++)
            {
                p[i] = i;
            }
            System.Random rng = new System.Random(1234);
            for (int i = 255; i > 0; i--)
            {
                int j = rng.Next(i + 1);
                int t = p[i];
                p[i] = p[j];
                p[j] = t;
            }
            int[] twice = new int[512];
            for (int i = 0; i < 512; i++)
            {
                twice[i] = p[i & 255];
            }
            return twice;
        }

        private static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }

        private static float Grad(int hash, float x, float y)
        {
            switch (hash & 7)
            {
                case 0: return x + y;
                case 1: return -x + y;
                case 2: return x - y;
                case 3: return -x - y;
                case 4: return x;
                case 5: return -x;
                case 6: return y;
                default: return -y;
            }
        }
    }
}
