// Stand-in for UnityEngine.Random (xorshift128 generator, no engine).
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State
        {
            public uint s0;
            public uint s1;
            public uint s2;
            public uint s3;
        }

        private static uint s0, s1, s2, s3;
        private static readonly object sync = new object();

        static Random()
        {
            // Unity seeds from the clock at startup; call InitState for a repeatable sequence.
            InitState(Environment.TickCount ^ (int)DateTime.UtcNow.Ticks);
        }

        public static void InitState(int seed)
        {
            lock (sync)
            {
                s0 = (uint)seed;
                s1 = s0 * 1812433253u + 1u;
                s2 = s1 * 1812433253u + 1u;
                s3 = s2 * 1812433253u + 1u;
            }
        }

        public static State state
        {
            get { lock (sync) { return new State { s0 = s0, s1 = s1, s2 = s2, s3 = s3 }; } }
            set { lock (sync) { s0 = value.s0; s1 = value.s1; s2 = value.s2; s3 = value.s3; } }
        }

        private static uint NextUInt()
        {
            lock (sync)
            {
                uint t = s0 ^ (s0 << 11);
                s0 = s1;
                s1 = s2;
                s2 = s3;
                s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
                return s3;
            }
        }

        // Uniform in [0, 1], both ends included, as Unity's.
        private static float NextFloat() { return (NextUInt() & 0x7FFFFFu) / 8388607f; }

        public static float value { get { return NextFloat(); } }

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextFloat();
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + (long)(NextUInt() % (uint)((long)maxExclusive - minInclusive)));
            if (minInclusive > maxExclusive)
                return (int)(minInclusive - (long)(NextUInt() % (uint)((long)minInclusive - maxExclusive)));
            return minInclusive;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = NextFloat() * Mathf.PI * 2f;
                float radius = (float)Math.Sqrt(NextFloat());
                return new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = NextFloat() * 2f - 1f;
                float angle = NextFloat() * Mathf.PI * 2f;
                float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 dir = onUnitSphere;
                float radius = (float)Math.Pow(NextFloat(), 1.0 / 3.0);
                return dir * radius;
            }
        }

        public static Quaternion rotation
        {
            get
            {
                Vector3 axis = onUnitSphere;
                return Quaternion.AngleAxis(NextFloat() * 360f, axis);
            }
        }

        public static Quaternion rotationUniform
        {
            get
            {
                // Shoemake's uniform random rotation.
                double u1 = NextFloat(), u2 = NextFloat() * Math.PI * 2, u3 = NextFloat() * Math.PI * 2;
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        public static Color ColorHSV() { return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f); }
        public static Color ColorHSV(float hueMin, float hueMax) { return ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f); }
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
        }
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
        }
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            float h = Mathf.Lerp(hueMin, hueMax, NextFloat());
            float s = Mathf.Lerp(saturationMin, saturationMax, NextFloat());
            float v = Mathf.Lerp(valueMin, valueMax, NextFloat());
            Color result = Color.HSVToRGB(h, s, v, true);
            result.a = Mathf.Lerp(alphaMin, alphaMax, NextFloat());
            return result;
        }
    }
}
