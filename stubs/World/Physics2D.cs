// Stand-in for UnityEngine.Physics2D and its query types (ContactFilter2D, RaycastHit2D, Collision2D, ContactPoint2D): a plain step that moves bodies and reports touching colliders, plus ray and overlap queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask layerMask) { this.layerMask = layerMask; useLayerMask = true; }

        internal bool Accepts(Collider2D c)
        {
            return !(!useTriggers && c.isTrigger) && !(useLayerMask && (layerMask.value & (1 << c.gameObject.layer)) == 0);
        }
    }

    public struct RaycastHit2D
    {
        Vector2 m_Point, m_Normal;
        float m_Distance;
        Collider2D m_Collider;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            m_Collider = collider; m_Point = point; m_Normal = normal; m_Distance = distance;
        }

        public Vector2 point { get { return m_Point; } }
        public Vector2 normal { get { return m_Normal; } }
        public float distance { get { return m_Distance; } }
        public Collider2D collider { get { return m_Collider; } }
    }

    public struct ContactPoint2D
    {
        internal Vector2 m_Point, m_Normal;
        internal float m_TangentImpulse;

        public Vector2 point { get { return m_Point; } }
        /// <summary>Points from the other collider towards the receiving one.</summary>
        public Vector2 normal { get { return m_Normal; } }
        public float tangentImpulse { get { return m_TangentImpulse; } }
    }

    /// <summary>What a collision message receives: collider and gameObject are the other side.</summary>
    public class Collision2D
    {
        internal Collider2D m_Collider;
        internal Rigidbody2D m_Rigidbody;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        public Collider2D collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; } }
        public ContactPoint2D[] contacts { get { return (ContactPoint2D[])m_Contacts.Clone(); } }
    }

    /// <summary>
    /// Stand-in 2D physics. Simulate(step): every awake Rigidbody2D on an active object moves its transform by
    /// velocity * step (dynamic bodies first get drag); then every pair of enabled circle colliders on active objects, at
    /// least one with a Rigidbody2D, on layers that collide, is tested. Touching pairs (neither a trigger) get
    /// OnCollisionEnter2D/Stay2D, sent to each collider's GameObject and its rigidbody's GameObject if different. Bodies
    /// are not pushed apart. The touching pairs are kept between steps.
    /// </summary>
    public static class Physics2D
    {
        const int AllLayers = ~0;
        const int DefaultRaycastLayers = ~(1 << 2);
        const float DefaultContactOffset = 0.01f;

        static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        static readonly int[] s_LayerMasks = NewLayerMatrix();
        static HashSet<long> s_Touching = new HashSet<long>();

        static int[] NewLayerMatrix() { var m = new int[32]; for (int i = 0; i < 32; i++) m[i] = AllLayers; return m; }

        /// <summary>Stand-in: forgets colliders, bodies, touching pairs and the layer matrix (a fresh player, for tests).</summary>
        public static void ResetState()
        {
            s_Colliders.Clear(); s_Bodies.Clear(); s_Touching.Clear();
            for (int i = 0; i < 32; i++) s_LayerMasks[i] = AllLayers;
        }

        internal static void Register(Collider2D c) { s_Colliders.Add(c); }
        internal static void Register(Rigidbody2D rb) { s_Bodies.Add(rb); }

        static bool IsGone(Component c)
        {
            return c.m_Destroyed || (c.m_GameObject != null && c.m_GameObject.m_Destroyed);
        }
        static void Prune()
        {
            s_Colliders.RemoveAll(IsGone);
            s_Bodies.RemoveAll(IsGone);
        }

        /// <summary>In the scene, enabled and on an active GameObject.</summary>
        static bool IsLive(Collider2D c)
        {
            return c != null && c.m_GameObject != null && c.enabled && c.m_GameObject.activeInHierarchy;
        }

        static List<Collider2D> LiveColliders()
        {
            Prune();
            var list = new List<Collider2D>(s_Colliders.Count);
            foreach (Collider2D c in s_Colliders) if (IsLive(c)) list.Add(c);
            return list;
        }

        // ---------------- layer matrix ----------------

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31.");
            if (ignore) { s_LayerMasks[layer1] &= ~(1 << layer2); s_LayerMasks[layer2] &= ~(1 << layer1); }
            else { s_LayerMasks[layer1] |= 1 << layer2; s_LayerMasks[layer2] |= 1 << layer1; }
        }
        static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (s_LayerMasks[layer1] & (1 << layer2)) == 0; }

        static long PairKey(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }

        // ---------------- simulation ----------------

        public static bool Simulate(float step)
        {
            if (step <= 0f) return false;
            Prune();
            foreach (Rigidbody2D rb in s_Bodies.ToArray())
            {
                if (IsGone(rb) || rb.m_GameObject == null || !rb.m_GameObject.activeInHierarchy) continue;
                rb.Integrate(step);
            }
            UpdateContacts();
            return true;
        }

        struct Entry
        {
            public Collider2D c;
            public Rigidbody2D rb;
            public Shape2D shape;
            public Vector2 min, max;
        }

        struct Message
        {
            public Collider2D self;
            public string name;
            public Collision2D arg;
        }

        static void UpdateContacts()
        {
            List<Collider2D> live = LiveColliders();
            var entries = new Entry[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                var e = new Entry { c = live[i], rb = live[i].attachedRigidbody };
                e.shape = live[i].GetWorldShape();
                e.shape.GetAabb(out e.min, out e.max);
                entries[i] = e;
            }
            var next = new HashSet<long>();
            var messages = new List<Message>();
            float margin = DefaultContactOffset;

            for (int i = 0; i < entries.Length; i++)
            {
                Entry a = entries[i];
                if (a.rb == null) continue;
                for (int j = 0; j < entries.Length; j++)
                {
                    if (j == i) continue;
                    Entry b = entries[j];
                    if (b.rb != null && j < i) continue;          // body-body pairs once
                    if (b.rb != null && ReferenceEquals(a.rb, b.rb)) continue;
                    if (a.min.x > b.max.x + margin || b.min.x > a.max.x + margin || a.min.y > b.max.y + margin || b.min.y > a.max.y + margin) continue;
                    if (GetIgnoreLayerCollision(a.c.gameObject.layer, b.c.gameObject.layer)) continue;

                    // Triggers send no collision messages (and the game handles no trigger messages).
                    if (a.c.isTrigger || b.c.isTrigger) continue;
                    if (!CanInteract(a.rb, b.rb)) continue;

                    long key = PairKey(a.c, b.c);
                    bool prev = s_Touching.Contains(key);
                    bool active = a.rb.IsActiveBody || (b.rb != null && b.rb.IsActiveBody);
                    if (!active)
                    {
                        // Both sides asleep (or static): the contact is kept as it was, with no messages.
                        if (prev) next.Add(key);
                        continue;
                    }

                    float sep; Vector2 n, point;
                    Shape2D.Separation(a.shape, b.shape, out sep, out n, out point);
                    if (!(sep < margin)) continue;

                    next.Add(key);
                    bool enter = !prev;
                    if (enter) { a.rb.WakeUp(); if (b.rb != null) b.rb.WakeUp(); }
                    string name = enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    messages.Add(new Message { self = a.c, name = name, arg = MakeCollision(a, b, -n, point) });
                    messages.Add(new Message { self = b.c, name = name, arg = MakeCollision(b, a, n, point) });
                }
            }
            // Pairs that were touching and no longer are get no OnCollisionExit2D in this stub,
            // unlike Unity, which sends that message when contact ends.
            s_Touching = next;

            foreach (Message m in messages) Deliver(m.self, m.name, m.arg);
        }

        static bool CanInteract(Rigidbody2D a, Rigidbody2D b)
        {
            RigidbodyType2D ta = a.bodyType, tb = b != null ? b.bodyType : RigidbodyType2D.Static;
            return ta == RigidbodyType2D.Dynamic || tb == RigidbodyType2D.Dynamic;
        }

        // The collision as seen by self: normal points from other to self; the tangent impulse is that of a plain
        // inelastic hit (friction 0.4), since bodies are not pushed apart.
        static Collision2D MakeCollision(Entry self, Entry other, Vector2 normal, Vector2 point)
        {
            Vector2 vs = self.rb != null ? self.rb.velocity : Vector2.zero;
            Vector2 vo = other.rb != null ? other.rb.velocity : Vector2.zero;
            Vector2 rel = vs - vo;
            float invMass = (self.rb != null ? self.rb.InverseMass : 0f) + (other.rb != null ? other.rb.InverseMass : 0f);
            float mEff = invMass > 0f ? 1f / invMass : 0f;
            float normalImpulse = mEff * Mathf.Max(0f, -Vector2.Dot(rel, normal));
            Vector2 tangent = new Vector2(-normal.y, normal.x);
            float maxFriction = 0.4f * normalImpulse;
            float tangentImpulse = Mathf.Clamp(-mEff * Vector2.Dot(rel, tangent), -maxFriction, maxFriction);
            var cp = new ContactPoint2D
            {
                m_Point = point,
                m_Normal = normal,
                m_TangentImpulse = tangentImpulse,
            };
            return new Collision2D
            {
                m_Collider = other.c,
                m_Rigidbody = other.rb,
                m_Contacts = new[] { cp },
            };
        }

        static void Deliver(Collider2D self, string name, Collision2D arg)
        {
            if (self == null || IsGone(self)) return;
            GameObject go = self.gameObject;
            if (go == null || !go.activeInHierarchy) return;
            go.SendMessage(name, arg);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && !IsGone(rb) && rb.gameObject != go && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(name, arg);
        }

        // ---------------- filters ----------------

        static ContactFilter2D LegacyFilter(int layerMask)
        {
            var f = new ContactFilter2D();
            // Triggers are always hit here, while Unity's legacy queries follow
            // Physics2D.queriesHitTriggers, which is true by default.
            f.useTriggers = true;
            f.SetLayerMask(layerMask);
            return f;
        }

        static int CopyTo<T>(List<T> list, T[] results)
        {
            if (results == null) return 0;
            int n = Math.Min(list.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = list[i];
            return n;
        }

        // ---------------- raycasts ----------------

        static void RaycastInto(Vector2 origin, Vector2 direction, float distance, ContactFilter2D filter, List<RaycastHit2D> results)
        {
            results.Clear();
            if (direction.sqrMagnitude < 1e-12f) return;
            Vector2 dir = direction.normalized;
            if (float.IsNaN(distance) || distance < 0f) distance = 0f;
            foreach (Collider2D c in LiveColliders())
            {
                if (!filter.Accepts(c)) continue;
                float t; Vector2 n;
                if (!c.GetWorldShape().Raycast(origin, dir, distance, out t, out n)) continue;
                Vector2 p = origin + dir * t;
                results.Add(new RaycastHit2D(c, p, n, t));
            }
            // Nearest first (stable for equal distances).
            var indexed = new List<KeyValuePair<int, RaycastHit2D>>();
            for (int i = 0; i < results.Count; i++) indexed.Add(new KeyValuePair<int, RaycastHit2D>(i, results[i]));
            indexed.Sort((x, y) => { int d = x.Value.distance.CompareTo(y.Value.distance); return d != 0 ? d : x.Key.CompareTo(y.Key); });
            results.Clear();
            foreach (var kv in indexed) results.Add(kv.Value);
        }

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance)
        {
            RaycastInto(origin, direction, distance, contactFilter, results);
            return results.Count;
        }

        // ---------------- overlaps ----------------

        static List<Collider2D> Overlap(Shape2D shape, ContactFilter2D filter)
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if (!filter.Accepts(c)) continue;
                Shape2D s = c.GetWorldShape();
                float sep; Vector2 n, p;
                Shape2D.Separation(shape, s, out sep, out n, out p);
                if (sep <= 0f) list.Add(c);
            }
            return list;
        }

        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return CopyTo(Overlap(Shape2D.Circle(point, radius), contactFilter), results);
        }
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            results.AddRange(Overlap(Shape2D.Circle(point, radius), contactFilter));
            return results.Count;
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Overlap(Shape2D.Circle(point, radius), LegacyFilter(layerMask)).ToArray();
        }
    }
}
