// Stand-in for UnityEngine's 2D colliders (Collider2D, CircleCollider2D): circles placed by their transform, for Physics2D's plain simulation and queries.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;

        public Collider2D() { Physics2D.Register(this); }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody2D on this GameObject or the nearest parent (null: a static collider).</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                if (gameObject == null) return null;
                return GetComponentInParent<Rigidbody2D>();
            }
        }

        /// <summary>The point on the collider nearest to position (position itself when inside).</summary>
        public Vector2 ClosestPoint(Vector2 position)
        {
            if (gameObject == null) return position;
            return GetWorldShape().ClosestPoint(position);
        }

        /// <summary>Stand-in: the collider's shape in world space.</summary>
        internal virtual Shape2D GetWorldShape()
        {
            return Shape2D.Circle(transform.position, 0f);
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
            return Shape2D.Circle(transform.position, Mathf.Abs(m_Radius) * scale);
        }
    }

    /// <summary>Stand-in only: a world-space circle, and the geometry Physics2D needs.</summary>
    internal struct Shape2D
    {
        public Vector2 center;
        public float radius;

        public static Shape2D Circle(Vector2 c, float r) { return new Shape2D { center = c, radius = r }; }

        public void GetAabb(out Vector2 min, out Vector2 max)
        {
            min = center - new Vector2(radius, radius); max = center + new Vector2(radius, radius);
        }

        public bool Contains(Vector2 p)
        {
            return (p - center).sqrMagnitude <= radius * radius;
        }

        /// <summary>The nearest point of the shape (p itself when p is inside).</summary>
        public Vector2 ClosestPoint(Vector2 p)
        {
            if (Contains(p)) return p;
            Vector2 d = p - center;
            float m = d.magnitude;
            return m < 1e-12f ? center + new Vector2(0f, radius) : center + d / m * radius;
        }

        /// <summary>Separation of a and b (negative = overlap depth), the unit normal pointing from a to b, and a contact point between them.</summary>
        public static void Separation(Shape2D a, Shape2D b, out float separation, out Vector2 normal, out Vector2 point)
        {
            Vector2 d = b.center - a.center;
            float m = d.magnitude;
            normal = m > 1e-6f ? d / m : Vector2.up;
            separation = m - a.radius - b.radius;
            point = ((a.center + normal * a.radius) + (b.center - normal * b.radius)) * 0.5f;
        }

        /// <summary>Ray against the shape: distance to entry (0 when the origin is inside) and the surface normal.</summary>
        public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f; normal = -dir;
            if (Contains(origin)) return true;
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
    }
}
