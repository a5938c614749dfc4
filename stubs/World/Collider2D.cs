// Stand-in for UnityEngine's 2D colliders (Collider2D, CircleCollider2D, BoxCollider2D): circles and boxes placed by their transform, for Physics2D's plain simulation and queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;
        [SerializeField] float m_Density = 1f;
        [SerializeField] bool m_UsedByEffector;

        public Collider2D() { Physics2D.Register(this); }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
        public float density { get { return m_Density; } set { m_Density = value; } }
        public bool usedByEffector { get { return m_UsedByEffector; } set { m_UsedByEffector = value; } }

        /// <summary>The Rigidbody2D on this GameObject or the nearest parent (null: a static collider).</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                if (gameObject == null) return null;
                Rigidbody2D rb = GetComponentInParent<Rigidbody2D>();
                return rb != null && rb.simulated ? rb : null;
            }
        }

        public Bounds bounds
        {
            get
            {
                if (gameObject == null) return new Bounds();
                Shape2D s = GetWorldShape();
                Vector2 min, max;
                s.GetAabb(out min, out max);
                float z = transform.position.z;
                return new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, z), new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        /// <summary>The point on the collider nearest to position (position itself when inside).</summary>
        public Vector2 ClosestPoint(Vector2 position)
        {
            if (gameObject == null) return position;
            return GetWorldShape().ClosestPoint(position);
        }

        public bool OverlapPoint(Vector2 point)
        {
            if (!Physics2D.IsLive(this)) return false;
            return GetWorldShape().Contains(point);
        }

        public bool IsTouching(Collider2D collider) { return Physics2D.AreTouching(this, collider); }
        public bool IsTouching(ContactFilter2D contactFilter) { return Physics2D.IsTouchingFiltered(this, contactFilter); }
        public bool IsTouchingLayers() { return IsTouchingLayers(Physics2D.AllLayers); }
        public bool IsTouchingLayers(int layerMask) { return Physics2D.IsTouchingLayers(this, layerMask); }

        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            if (!Physics2D.IsLive(this)) return 0;
            Physics2D.OverlapShape(GetWorldShape(), contactFilter, results, this);
            return results.Count;
        }
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            var list = new List<Collider2D>();
            OverlapCollider(contactFilter, list);
            return Physics2D.CopyTo(list, results);
        }

        /// <summary>Stand-in: the collider's shape in world space.</summary>
        internal virtual Shape2D GetWorldShape()
        {
            return Shape2D.Circle(transform.TransformPoint(m_Offset), 0f);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override Shape2D GetWorldShape()
        {
            Vector3 s = transform.lossyScale;
            float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            return Shape2D.Circle(transform.TransformPoint(offset), Mathf.Abs(m_Radius) * scale);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] float m_EdgeRadius;
        [SerializeField] bool m_AutoTiling;
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }
        public float edgeRadius { get { return m_EdgeRadius; } set { m_EdgeRadius = value; } }
        public bool autoTiling { get { return m_AutoTiling; } set { m_AutoTiling = value; } }

        internal override Shape2D GetWorldShape()
        {
            Vector3 s = transform.lossyScale;
            Vector2 u = transform.right;
            u = u.sqrMagnitude > 1e-12f ? u.normalized : Vector2.right;
            return Shape2D.Box(transform.TransformPoint(offset), u,
                Mathf.Abs(m_Size.x * s.x) * 0.5f + m_EdgeRadius, Mathf.Abs(m_Size.y * s.y) * 0.5f + m_EdgeRadius);
        }
    }

    /// <summary>Stand-in only: a world-space circle or oriented box, and the geometry Physics2D needs.</summary>
    internal struct Shape2D
    {
        public bool isCircle;
        public Vector2 center;
        public float radius;      // circle
        public Vector2 u, v;      // box axes (unit, v = perpendicular of u)
        public float hx, hy;      // box half extents

        public static Shape2D Circle(Vector2 c, float r) { return new Shape2D { isCircle = true, center = c, radius = r }; }
        public static Shape2D Box(Vector2 c, Vector2 u, float hx, float hy)
        {
            return new Shape2D { isCircle = false, center = c, u = u, v = new Vector2(-u.y, u.x), hx = hx, hy = hy };
        }

        Vector2 ToLocal(Vector2 p) { Vector2 d = p - center; return new Vector2(Vector2.Dot(d, u), Vector2.Dot(d, v)); }
        Vector2 ToWorld(Vector2 l) { return center + u * l.x + v * l.y; }

        public void GetAabb(out Vector2 min, out Vector2 max)
        {
            if (isCircle) { min = center - new Vector2(radius, radius); max = center + new Vector2(radius, radius); return; }
            float ex = hx * Mathf.Abs(u.x) + hy * Mathf.Abs(v.x);
            float ey = hx * Mathf.Abs(u.y) + hy * Mathf.Abs(v.y);
            min = center - new Vector2(ex, ey); max = center + new Vector2(ex, ey);
        }

        public bool Contains(Vector2 p)
        {
            if (isCircle) return (p - center).sqrMagnitude <= radius * radius;
            Vector2 l = ToLocal(p);
            return Mathf.Abs(l.x) <= hx && Mathf.Abs(l.y) <= hy;
        }

        /// <summary>The nearest point of the shape (p itself when p is inside).</summary>
        public Vector2 ClosestPoint(Vector2 p)
        {
            if (Contains(p)) return p;
            return SurfacePoint(p);
        }

        /// <summary>The nearest point on the outline.</summary>
        public Vector2 SurfacePoint(Vector2 p)
        {
            if (isCircle)
            {
                Vector2 d = p - center;
                float m = d.magnitude;
                return m < 1e-12f ? center + new Vector2(0f, radius) : center + d / m * radius;
            }
            Vector2 l = ToLocal(p);
            Vector2 q = new Vector2(Mathf.Clamp(l.x, -hx, hx), Mathf.Clamp(l.y, -hy, hy));
            if (Mathf.Abs(l.x) <= hx && Mathf.Abs(l.y) <= hy)
            {
                if (hx - Mathf.Abs(l.x) < hy - Mathf.Abs(l.y)) q.x = l.x >= 0 ? hx : -hx;
                else q.y = l.y >= 0 ? hy : -hy;
            }
            return ToWorld(q);
        }

        float ProjectedRadius(Vector2 axis)
        {
            if (isCircle) return radius;
            return hx * Mathf.Abs(Vector2.Dot(u, axis)) + hy * Mathf.Abs(Vector2.Dot(v, axis));
        }

        /// <summary>
        /// Separation of a and b (negative = overlap depth), the unit normal pointing from a to b, and a contact
        /// point between them. For separated boxes the separation is the largest gap along the box axes.
        /// </summary>
        public static void Separation(Shape2D a, Shape2D b, out float separation, out Vector2 normal, out Vector2 point)
        {
            if (a.isCircle && b.isCircle)
            {
                Vector2 d = b.center - a.center;
                float m = d.magnitude;
                normal = m > 1e-6f ? d / m : Vector2.up;
                separation = m - a.radius - b.radius;
                point = ((a.center + normal * a.radius) + (b.center - normal * b.radius)) * 0.5f;
                return;
            }
            if (a.isCircle && !b.isCircle)
            {
                CircleBox(a, b, out separation, out normal, out point);
                normal = -normal;
                return;
            }
            if (!a.isCircle && b.isCircle)
            {
                CircleBox(b, a, out separation, out normal, out point);
                return;
            }
            // Two boxes: separating axis test over the four box axes.
            Vector2 dc = b.center - a.center;
            Vector2[] axes = { a.u, a.v, b.u, b.v };
            separation = float.NegativeInfinity;
            normal = Vector2.up;
            foreach (Vector2 axis in axes)
            {
                float dist = Vector2.Dot(dc, axis);
                float gap = Mathf.Abs(dist) - a.ProjectedRadius(axis) - b.ProjectedRadius(axis);
                if (gap > separation)
                {
                    separation = gap;
                    normal = dist >= 0 ? axis : -axis;
                }
            }
            point = (a.ClosestPoint(b.center) + b.ClosestPoint(a.center)) * 0.5f;
        }

        // Circle c against box b: normal points from the box to the circle.
        static void CircleBox(Shape2D c, Shape2D b, out float separation, out Vector2 normal, out Vector2 point)
        {
            Vector2 l = b.ToLocal(c.center);
            bool inside = Mathf.Abs(l.x) <= b.hx && Mathf.Abs(l.y) <= b.hy;
            if (!inside)
            {
                Vector2 q = new Vector2(Mathf.Clamp(l.x, -b.hx, b.hx), Mathf.Clamp(l.y, -b.hy, b.hy));
                Vector2 qw = b.ToWorld(q);
                Vector2 d = c.center - qw;
                float m = d.magnitude;
                normal = m > 1e-6f ? d / m : Vector2.up;
                separation = m - c.radius;
                point = (qw + (c.center - normal * c.radius)) * 0.5f;
                return;
            }
            float dx = b.hx - Mathf.Abs(l.x), dy = b.hy - Mathf.Abs(l.y);
            Vector2 ln, lq;
            if (dx < dy) { ln = new Vector2(l.x >= 0 ? 1f : -1f, 0f); lq = new Vector2(l.x >= 0 ? b.hx : -b.hx, l.y); separation = -(dx + c.radius); }
            else { ln = new Vector2(0f, l.y >= 0 ? 1f : -1f); lq = new Vector2(l.x, l.y >= 0 ? b.hy : -b.hy); separation = -(dy + c.radius); }
            normal = b.u * ln.x + b.v * ln.y;
            point = b.ToWorld(lq);
        }

        /// <summary>Ray against the shape: distance to entry (0 when the origin is inside) and the surface normal.</summary>
        public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, bool startInside, out float distance, out Vector2 normal)
        {
            distance = 0f; normal = -dir;
            if (Contains(origin)) return startInside;
            if (isCircle)
            {
                Vector2 m = origin - center;
                float b = Vector2.Dot(m, dir);
                float c = m.sqrMagnitude - radius * radius;
                float disc = b * b - c;
                if (disc < 0f) return false;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance) return false;
                distance = t;
                Vector2 n = origin + dir * t - center;
                normal = n.sqrMagnitude > 1e-12f ? n.normalized : -dir;
                return true;
            }
            Vector2 lo = ToLocal(origin);
            Vector2 ld = new Vector2(Vector2.Dot(dir, u), Vector2.Dot(dir, v));
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector2 enterNormal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? lo.x : lo.y, d = axis == 0 ? ld.x : ld.y, h = axis == 0 ? hx : hy;
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (Mathf.Abs(o) > h) return false;
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tmin) { tmin = t1; enterNormal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign); }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || tmin > maxDistance) return false;
            distance = tmin;
            normal = u * enterNormal.x + v * enterNormal.y;
            return true;
        }
    }
}
