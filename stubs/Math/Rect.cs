// Stand-in for UnityEngine.Rect (plain 2D rectangle, no engine).
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>, IFormattable
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Json.NET skips this computed property, so serializing a Rect writes only the four
        /// fields; Unity's own Rect carries no Json.NET attributes.
        /// </summary>
        [JsonIgnore]
        public Vector2 size
        {
            get { return new Vector2(width, height); }
            set { width = value.x; height = value.y; }
        }

        [JsonIgnore]
        public float xMin
        {
            get { return Math.Min(x, x + width); }
            set { float oldxmax = xMax; x = value; width = oldxmax - x; }
        }

        [JsonIgnore]
        public float yMin
        {
            get { return Math.Min(y, y + height); }
            set { float oldymax = yMax; y = value; height = oldymax - y; }
        }

        [JsonIgnore]
        public float xMax
        {
            get { return Math.Max(x, x + width); }
            set { width = value - x; }
        }

        [JsonIgnore]
        public float yMax
        {
            get { return Math.Max(y, y + height); }
            set { height = value - y; }
        }

        public bool Contains(Vector3 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public bool Equals(Rect other) { return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height); }
        public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

        public override string ToString() { return ToString(null, null); }
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F2";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x.ToString(format, formatProvider), y.ToString(format, formatProvider),
                width.ToString(format, formatProvider), height.ToString(format, formatProvider));
        }
    }
}
