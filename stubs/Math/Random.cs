// Stand-in for UnityEngine.Random (xorshift128 generator, no engine).
using System;

namespace UnityEngine
{
    public static class Random
    {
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
    }
}
