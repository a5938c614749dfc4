// Stand-in for Unity.Mathematics' float2 and math (plain managed math, no Burst).
using System;
using System.Globalization;

#pragma warning disable CS8981 // lower-case type names, as Unity.Mathematics has them

namespace Unity.Mathematics
{
    [Serializable]
    public struct float2 : IEquatable<float2>, IFormattable
    {
        public float x;
        public float y;

        public static readonly float2 zero;

        public float2(float x, float y) { this.x = x; this.y = y; }
        public float2(float v) { x = v; y = v; }
        public float2(float2 xy) { x = xy.x; y = xy.y; }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    default: throw new ArgumentException("index must be between[0...1]");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    default: throw new ArgumentException("index must be between[0...1]");
                }
            }
        }

        public static implicit operator float2(float v) { return new float2(v, v); }
        public static implicit operator float2(UnityEngine.Vector2 v) { return new float2(v.x, v.y); }
        public static implicit operator UnityEngine.Vector2(float2 v) { return new UnityEngine.Vector2(v.x, v.y); }

        public static float2 operator +(float2 lhs, float2 rhs) { return new float2(lhs.x + rhs.x, lhs.y + rhs.y); }
        public static float2 operator +(float2 lhs, float rhs) { return new float2(lhs.x + rhs, lhs.y + rhs); }
        public static float2 operator +(float lhs, float2 rhs) { return new float2(lhs + rhs.x, lhs + rhs.y); }
        public static float2 operator -(float2 lhs, float2 rhs) { return new float2(lhs.x - rhs.x, lhs.y - rhs.y); }
        public static float2 operator -(float2 lhs, float rhs) { return new float2(lhs.x - rhs, lhs.y - rhs); }
        public static float2 operator -(float lhs, float2 rhs) { return new float2(lhs - rhs.x, lhs - rhs.y); }
        public static float2 operator *(float2 lhs, float2 rhs) { return new float2(lhs.x * rhs.x, lhs.y * rhs.y); }
        public static float2 operator *(float2 lhs, float rhs) { return new float2(lhs.x * rhs, lhs.y * rhs); }
        public static float2 operator *(float lhs, float2 rhs) { return new float2(lhs * rhs.x, lhs * rhs.y); }
        public static float2 operator /(float2 lhs, float2 rhs) { return new float2(lhs.x / rhs.x, lhs.y / rhs.y); }
        public static float2 operator /(float2 lhs, float rhs) { return new float2(lhs.x / rhs, lhs.y / rhs); }
        public static float2 operator /(float lhs, float2 rhs) { return new float2(lhs / rhs.x, lhs / rhs.y); }
        public static float2 operator -(float2 val) { return new float2(-val.x, -val.y); }
        public static float2 operator +(float2 val) { return val; }

        public override bool Equals(object o) { return o is float2 && Equals((float2)o); }
        public bool Equals(float2 rhs) { return x == rhs.x && y == rhs.y; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "float2({0}f, {1}f)", x, y);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Format("float2({0}f, {1}f)", x.ToString(format, formatProvider), y.ToString(format, formatProvider));
        }
    }

    public static partial class math
    {
        public const float PI = 3.14159265358979323846f;
        public const float E = 2.71828182845904523536f;
        public const float EPSILON = 1.1920928955078125e-7f;
        public const float INFINITY = float.PositiveInfinity;

        public static float2 float2(float x, float y) { return new float2(x, y); }
        public static float2 float2(float v) { return new float2(v); }

        public static float abs(float x) { return Math.Abs(x); }
        public static int abs(int x) { return Math.Abs(x); }
        public static float2 abs(float2 x) { return new float2(Math.Abs(x.x), Math.Abs(x.y)); }

        public static float dot(float2 x, float2 y) { return x.x * y.x + x.y * y.y; }

        public static float exp(float x) { return (float)Math.Exp(x); }
        public static float2 exp(float2 x) { return new float2(exp(x.x), exp(x.y)); }

        public static float sqrt(float x) { return (float)Math.Sqrt(x); }
        public static float2 sqrt(float2 x) { return new float2(sqrt(x.x), sqrt(x.y)); }

        public static float rsqrt(float x) { return 1f / sqrt(x); }

        public static float length(float2 x) { return sqrt(dot(x, x)); }
        public static float lengthsq(float2 x) { return dot(x, x); }
        public static float length(float x) { return Math.Abs(x); }

        public static float distance(float2 x, float2 y) { return length(y - x); }
        public static float distancesq(float2 x, float2 y) { return lengthsq(y - x); }
        public static float distance(float x, float y) { return Math.Abs(y - x); }

        public static float2 normalize(float2 x) { return rsqrt(dot(x, x)) * x; }

        public static float2 normalizesafe(float2 x, float2 defaultvalue = new float2())
        {
            float len = dot(x, x);
            return len > 1.17549435e-38f ? x * rsqrt(len) : defaultvalue;
        }

        public static float min(float x, float y) { return float.IsNaN(y) || x < y ? x : y; }
        public static int min(int x, int y) { return x < y ? x : y; }
        public static float2 min(float2 x, float2 y) { return new float2(min(x.x, y.x), min(x.y, y.y)); }

        public static float max(float x, float y) { return float.IsNaN(y) || x > y ? x : y; }
        public static int max(int x, int y) { return x > y ? x : y; }
        public static float2 max(float2 x, float2 y) { return new float2(max(x.x, y.x), max(x.y, y.y)); }

        public static float clamp(float x, float a, float b) { return max(a, min(b, x)); }
        public static int clamp(int x, int a, int b) { return max(a, min(b, x)); }
        public static float2 clamp(float2 x, float2 a, float2 b) { return max(a, min(b, x)); }

        public static float saturate(float x) { return clamp(x, 0f, 1f); }

        public static float lerp(float x, float y, float s) { return x + s * (y - x); }
        public static float2 lerp(float2 x, float2 y, float s) { return x + s * (y - x); }

        public static float sin(float x) { return (float)Math.Sin(x); }
        public static float cos(float x) { return (float)Math.Cos(x); }
        public static float tan(float x) { return (float)Math.Tan(x); }
        public static float atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float acos(float x) { return (float)Math.Acos(x); }
        public static float asin(float x) { return (float)Math.Asin(x); }
        public static float pow(float x, float y) { return (float)Math.Pow(x, y); }
        public static float log(float x) { return (float)Math.Log(x); }
        public static float floor(float x) { return (float)Math.Floor(x); }
        public static float ceil(float x) { return (float)Math.Ceiling(x); }
        public static float round(float x) { return (float)Math.Round(x); }
        public static float sign(float x) { return x > 0f ? 1f : (x < 0f ? -1f : 0f); }
        public static float radians(float x) { return x * 0.0174532925f; }
        public static float degrees(float x) { return x * 57.295779513f; }
    }
}
