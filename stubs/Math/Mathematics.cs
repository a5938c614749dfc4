// Stand-in for Unity.Mathematics' float2 and math (plain managed math, no Burst).
using System;
using System.Globalization;

#pragma warning disable CS8981 // lower-case type names, as Unity.Mathematics has them

namespace Unity.Mathematics
{
    /// <summary>
    /// Carries only a few of Unity.Mathematics' float2 operators: there is no scalar-on-the-left
    /// product and no component-wise float2 product. GetHashCode mixes the raw component hashes
    /// instead of using Unity's math.hash.
    /// </summary>
    [Serializable]
    public struct float2 : IEquatable<float2>
    {
        public float x;
        public float y;

        public float2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator float2(UnityEngine.Vector2 v) { return new float2(v.x, v.y); }
        public static implicit operator UnityEngine.Vector2(float2 v) { return new UnityEngine.Vector2(v.x, v.y); }

        public static float2 operator +(float2 lhs, float2 rhs) { return new float2(lhs.x + rhs.x, lhs.y + rhs.y); }
        public static float2 operator -(float2 lhs, float2 rhs) { return new float2(lhs.x - rhs.x, lhs.y - rhs.y); }
        public static float2 operator *(float2 lhs, float rhs) { return new float2(lhs.x * rhs, lhs.y * rhs); }
        public static float2 operator /(float2 lhs, float rhs) { return new float2(lhs.x / rhs, lhs.y / rhs); }

        public override bool Equals(object o) { return o is float2 && Equals((float2)o); }
        public bool Equals(float2 rhs) { return x == rhs.x && y == rhs.y; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "float2({0}f, {1}f)", x, y);
        }
    }

    public static partial class math
    {
        public static float abs(float x) { return Math.Abs(x); }

        public static float dot(float2 x, float2 y) { return x.x * y.x + x.y * y.y; }

        public static float exp(float x) { return (float)Math.Exp(x); }

        public static float sqrt(float x) { return (float)Math.Sqrt(x); }
    }
}
