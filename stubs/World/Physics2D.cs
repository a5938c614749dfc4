// Stand-in for UnityEngine.Physics2D and its query types (ContactFilter2D, RaycastHit2D, Collision2D, ContactPoint2D): a plain step that moves bodies and reports touching colliders, plus ray and overlap queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public bool useDepth;
        public bool useOutsideDepth;
        public bool useNormalAngle;
        public bool useOutsideNormalAngle;
        public LayerMask layerMask;
        public float minDepth;
        public float maxDepth;
        public float minNormalAngle;
        public float maxNormalAngle;

        public const float NormalAngleUpperLimit = 359.9999f;

        public bool isFiltering { get { return !useTriggers || useLayerMask || useDepth || useNormalAngle; } }

        public ContactFilter2D NoFilter()
        {
            useTriggers = true;
            useLayerMask = false; layerMask = Physics2D.AllLayers;
            useDepth = false; useOutsideDepth = false; minDepth = float.NegativeInfinity; maxDepth = float.PositiveInfinity;
            useNormalAngle = false; useOutsideNormalAngle = false; minNormalAngle = 0f; maxNormalAngle = NormalAngleUpperLimit;
            return this;
        }
        public void SetLayerMask(LayerMask layerMask) { this.layerMask = layerMask; useLayerMask = true; }
        public void ClearLayerMask() { useLayerMask = false; }
        public void SetDepth(float minDepth, float maxDepth) { this.minDepth = minDepth; this.maxDepth = maxDepth; useDepth = true; }
        public void ClearDepth() { useDepth = false; }
        public void SetNormalAngle(float minNormalAngle, float maxNormalAngle) { this.minNormalAngle = minNormalAngle; this.maxNormalAngle = maxNormalAngle; useNormalAngle = true; }
        public void ClearNormalAngle() { useNormalAngle = false; }

        public bool IsFilteringTrigger(Collider2D collider) { return !useTriggers && collider.isTrigger; }
        public bool IsFilteringLayerMask(GameObject obj) { return useLayerMask && (layerMask.value & (1 << obj.layer)) == 0; }
        public bool IsFilteringDepth(GameObject obj)
        {
            if (!useDepth) return false;
            float lo = minDepth, hi = maxDepth;
            if (lo > hi) { float t = lo; lo = hi; hi = t; }
            float z = obj.transform.position.z;
            bool outside = z < lo || z > hi;
            return useOutsideDepth ? !outside : outside;
        }
        public bool IsFilteringNormalAngle(Vector2 normal)
        {
            if (!useNormalAngle) return false;
            float angle = Mathf.Atan2(normal.y, normal.x) * Mathf.Rad2Deg;
            if (angle < 0f) angle += 360f;
            float lo = minNormalAngle, hi = maxNormalAngle;
            bool inside = lo <= hi ? angle >= lo && angle <= hi : angle >= lo || angle <= hi;
            return useOutsideNormalAngle ? inside : !inside;
        }
        public bool IsFilteringNormalAngle(float angle)
        {
            return IsFilteringNormalAngle(new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)));
        }

        internal bool Accepts(Collider2D c)
        {
            return !IsFilteringTrigger(c) && !IsFilteringLayerMask(c.gameObject) && !IsFilteringDepth(c.gameObject);
        }
    }

    public struct RaycastHit2D
    {
        Vector2 m_Centroid, m_Point, m_Normal;
        float m_Distance, m_Fraction;
        Collider2D m_Collider;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction, Vector2 centroid)
        {
            m_Collider = collider; m_Point = point; m_Normal = normal; m_Distance = distance; m_Fraction = fraction; m_Centroid = centroid;
        }

        public Vector2 centroid { get { return m_Centroid; } set { m_Centroid = value; } }
        public Vector2 point { get { return m_Point; } set { m_Point = value; } }
        public Vector2 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public float fraction { get { return m_Fraction; } set { m_Fraction = value; } }
        public Collider2D collider { get { return m_Collider; } }
        public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get
            {
                Rigidbody2D rb = rigidbody;
                if (rb != null) return rb.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public struct ContactPoint2D
    {
        internal Vector2 m_Point, m_Normal, m_RelativeVelocity;
        internal float m_Separation, m_NormalImpulse, m_TangentImpulse;
        internal Collider2D m_Collider, m_OtherCollider;
        internal Rigidbody2D m_Rigidbody, m_OtherRigidbody;

        public Vector2 point { get { return m_Point; } }
        /// <summary>Points from the other collider (collider) towards the receiving one (otherCollider).</summary>
        public Vector2 normal { get { return m_Normal; } }
        public float separation { get { return m_Separation; } }
        public float normalImpulse { get { return m_NormalImpulse; } }
        public float tangentImpulse { get { return m_TangentImpulse; } }
        public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
        public Rigidbody2D rigidbody { get { return m_Rigidbody; } }
        public Rigidbody2D otherRigidbody { get { return m_OtherRigidbody; } }
        public bool enabled { get { return true; } }
    }

    /// <summary>What a collision message receives: collider/rigidbody/gameObject are the other side; otherCollider is the receiver's own.</summary>
    public class Collision2D
    {
        internal Collider2D m_Collider, m_OtherCollider;
        internal Rigidbody2D m_Rigidbody, m_OtherRigidbody;
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];
        internal Vector2 m_RelativeVelocity;
        internal bool m_Enabled = true;

        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
        public Rigidbody2D rigidbody { get { return m_Rigidbody; } }
        public Rigidbody2D otherRigidbody { get { return m_OtherRigidbody; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null; } }
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null; } }
        public ContactPoint2D[] contacts { get { return (ContactPoint2D[])m_Contacts.Clone(); } }
        public int contactCount { get { return m_Contacts.Length; } }
        public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
        public bool enabled { get { return m_Enabled; } }
        public ContactPoint2D GetContact(int index)
        {
            if (index < 0 || index >= m_Contacts.Length) throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
            return m_Contacts[index];
        }
        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = Math.Min(contacts.Length, m_Contacts.Length);
            Array.Copy(m_Contacts, contacts, n);
            return n;
        }
        public int GetContacts(List<ContactPoint2D> contacts)
        {
            contacts.Clear();
            contacts.AddRange(m_Contacts);
            return m_Contacts.Length;
        }
    }

    public enum SimulationMode2D { FixedUpdate = 0, Update = 1, Script = 2 }

    /// <summary>
    /// Stand-in 2D physics. Simulate(step): every awake, simulated Rigidbody2D on an active object moves its transform by
    /// velocity * step (dynamic bodies first get force, gravity * gravityScale and drag); then every pair of enabled colliders on
    /// active objects, at least one with a Rigidbody2D, on layers that collide, is tested: circles and oriented boxes (from the
    /// transform, offset and lossyScale). Touching pairs get OnCollisionEnter2D/Stay2D/Exit2D (OnTriggerEnter2D/Stay2D/Exit2D
    /// when either is a trigger), sent to each collider's GameObject and its rigidbody's GameObject if different. Bodies are not
    /// pushed apart. The touching pairs are kept between steps.
    /// </summary>
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public const float MaxPolygonShapeVertices = 8;

        /// <summary>Unity's default is (0, -9.81); the stand-in starts at zero, as a top-down space game sets it. Host may set it.</summary>
        public static Vector2 gravity = Vector2.zero;
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;
        public static bool callbacksOnDisable = true;
        public static bool autoSyncTransforms = true;
        public static bool reuseCollisionCallbacks;
        public static float defaultContactOffset = 0.01f;
        public static int velocityIterations = 8;
        public static int positionIterations = 3;
        public static SimulationMode2D simulationMode = SimulationMode2D.FixedUpdate;
        public static bool autoSimulation { get { return simulationMode != SimulationMode2D.Script; } set { simulationMode = value ? SimulationMode2D.FixedUpdate : SimulationMode2D.Script; } }

        static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        static readonly int[] s_LayerMasks = NewLayerMatrix();
        static readonly HashSet<long> s_IgnoredPairs = new HashSet<long>();
        static Dictionary<long, Contact> s_Touching = new Dictionary<long, Contact>();

        class Contact
        {
            public Collider2D a, b;
            public bool trigger;
        }

        static int[] NewLayerMatrix() { var m = new int[32]; for (int i = 0; i < 32; i++) m[i] = AllLayers; return m; }

        /// <summary>Stand-in: forgets colliders, bodies, touching pairs and settings (a fresh player, for tests).</summary>
        public static void ResetState()
        {
            s_Colliders.Clear(); s_Bodies.Clear(); s_IgnoredPairs.Clear(); s_Touching.Clear();
            for (int i = 0; i < 32; i++) s_LayerMasks[i] = AllLayers;
            gravity = Vector2.zero; queriesHitTriggers = true; queriesStartInColliders = true; callbacksOnDisable = true;
            simulationMode = SimulationMode2D.FixedUpdate;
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
        internal static bool IsLive(Collider2D c)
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

        // ---------------- layer matrix and ignored pairs ----------------

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31.");
            if (ignore) { s_LayerMasks[layer1] &= ~(1 << layer2); s_LayerMasks[layer2] &= ~(1 << layer1); }
            else { s_LayerMasks[layer1] |= 1 << layer2; s_LayerMasks[layer2] |= 1 << layer1; }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (s_LayerMasks[layer1] & (1 << layer2)) == 0; }
        public static int GetLayerCollisionMask(int layer) { return s_LayerMasks[layer]; }
        public static void SetLayerCollisionMask(int layer, int layerMask)
        {
            for (int other = 0; other < 32; other++) IgnoreLayerCollision(layer, other, (layerMask & (1 << other)) == 0);
        }

        static long PairKey(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) s_IgnoredPairs.Add(PairKey(collider1, collider2)); else s_IgnoredPairs.Remove(PairKey(collider1, collider2));
        }
        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return collider1 != null && collider2 != null && s_IgnoredPairs.Contains(PairKey(collider1, collider2));
        }

        // ---------------- simulation ----------------

        public static bool Simulate(float step) { return Simulate(step, AllLayers); }
        public static bool Simulate(float step, int simulationLayers)
        {
            if (step <= 0f) return false;
            Prune();
            foreach (Rigidbody2D rb in s_Bodies.ToArray())
            {
                if (IsGone(rb) || rb.m_GameObject == null || !rb.simulated || !rb.m_GameObject.activeInHierarchy) continue;
                if ((simulationLayers & (1 << rb.m_GameObject.layer)) == 0) continue;
                rb.Integrate(step, gravity);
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
            public Collider2D self, other;
            public string name;
            public object arg;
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
            var next = new Dictionary<long, Contact>();
            var messages = new List<Message>();
            float margin = Mathf.Max(defaultContactOffset, 0f);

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
                    if (s_IgnoredPairs.Count > 0 && s_IgnoredPairs.Contains(PairKey(a.c, b.c))) continue;

                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!CanInteract(a.rb, b.rb, trigger)) continue;

                    long key = PairKey(a.c, b.c);
                    Contact prev;
                    s_Touching.TryGetValue(key, out prev);
                    bool active = a.rb.IsActiveBody || (b.rb != null && b.rb.IsActiveBody);
                    if (!active)
                    {
                        // Both sides asleep (or static): the contact is kept as it was, with no messages.
                        if (prev != null) next[key] = prev;
                        continue;
                    }

                    float sep; Vector2 n, point;
                    Shape2D.Separation(a.shape, b.shape, out sep, out n, out point);
                    bool touching = trigger ? sep <= 0f : sep < margin;
                    if (!touching) continue;

                    var contact = new Contact { a = a.c, b = b.c, trigger = trigger };
                    next[key] = contact;
                    bool enter = prev == null || prev.trigger != trigger;
                    if (prev != null && prev.trigger != trigger) AddExit(messages, prev);
                    if (trigger)
                    {
                        string name = enter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        messages.Add(new Message { self = a.c, other = b.c, name = name, arg = b.c });
                        messages.Add(new Message { self = b.c, other = a.c, name = name, arg = a.c });
                    }
                    else
                    {
                        if (enter) { a.rb.WakeUp(); if (b.rb != null) b.rb.WakeUp(); }
                        string name = enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        messages.Add(new Message { self = a.c, other = b.c, name = name, arg = MakeCollision(a, b, -n, point, sep) });
                        messages.Add(new Message { self = b.c, other = a.c, name = name, arg = MakeCollision(b, a, n, point, sep) });
                    }
                }
            }
            foreach (var kv in s_Touching)
                if (!next.ContainsKey(kv.Key)) AddExit(messages, kv.Value);
            s_Touching = next;

            foreach (Message m in messages) Deliver(m.self, m.name, m.arg);
        }

        static bool CanInteract(Rigidbody2D a, Rigidbody2D b, bool trigger)
        {
            RigidbodyType2D ta = a.bodyType, tb = b != null ? b.bodyType : RigidbodyType2D.Static;
            if (trigger) return ta != RigidbodyType2D.Static || tb != RigidbodyType2D.Static;
            if (ta == RigidbodyType2D.Dynamic || tb == RigidbodyType2D.Dynamic) return true;
            if (ta == RigidbodyType2D.Kinematic && a.useFullKinematicContacts) return true;
            if (tb == RigidbodyType2D.Kinematic && b.useFullKinematicContacts) return true;
            return false;
        }

        static void AddExit(List<Message> messages, Contact c)
        {
            if (c.trigger)
            {
                messages.Add(new Message { self = c.a, other = c.b, name = "OnTriggerExit2D", arg = c.b });
                messages.Add(new Message { self = c.b, other = c.a, name = "OnTriggerExit2D", arg = c.a });
            }
            else
            {
                messages.Add(new Message { self = c.a, other = c.b, name = "OnCollisionExit2D", arg = ExitCollision(c.a, c.b) });
                messages.Add(new Message { self = c.b, other = c.a, name = "OnCollisionExit2D", arg = ExitCollision(c.b, c.a) });
            }
        }

        static Collision2D ExitCollision(Collider2D self, Collider2D other)
        {
            return new Collision2D
            {
                m_Collider = other,
                m_OtherCollider = self,
                m_Rigidbody = IsGone(other) ? null : other.attachedRigidbody,
                m_OtherRigidbody = IsGone(self) ? null : self.attachedRigidbody,
            };
        }

        // The collision as seen by self: normal points from other to self; impulses are those of a plain
        // inelastic hit (friction 0.4), since bodies are not pushed apart.
        static Collision2D MakeCollision(Entry self, Entry other, Vector2 normal, Vector2 point, float sep)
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
                m_RelativeVelocity = vo - vs,
                m_Separation = sep,
                m_NormalImpulse = normalImpulse,
                m_TangentImpulse = tangentImpulse,
                m_Collider = other.c,
                m_OtherCollider = self.c,
                m_Rigidbody = other.rb,
                m_OtherRigidbody = self.rb,
            };
            return new Collision2D
            {
                m_Collider = other.c,
                m_OtherCollider = self.c,
                m_Rigidbody = other.rb,
                m_OtherRigidbody = self.rb,
                m_Contacts = new[] { cp },
                m_RelativeVelocity = vo - vs,
            };
        }

        static void Deliver(Collider2D self, string name, object arg)
        {
            if (self == null || IsGone(self)) return;
            GameObject go = self.gameObject;
            if (go == null || !go.activeInHierarchy) return;
            go.SendMessage(name, arg);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && !IsGone(rb) && rb.gameObject != go && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(name, arg);
        }

        internal static bool AreTouching(Collider2D a, Collider2D b)
        {
            if (a == null || b == null) return false;
            return s_Touching.ContainsKey(PairKey(a, b)) && IsLive(a) && IsLive(b);
        }
        internal static bool IsTouchingFiltered(Collider2D self, ContactFilter2D filter)
        {
            foreach (Contact c in s_Touching.Values)
            {
                Collider2D other = c.a == self ? c.b : c.b == self ? c.a : null;
                if (other != null && IsLive(self) && IsLive(other) && filter.Accepts(other)) return true;
            }
            return false;
        }
        public static bool IsTouchingLayers(Collider2D self, int layerMask)
        {
            var f = new ContactFilter2D(); f.useTriggers = true; f.SetLayerMask(layerMask);
            return IsTouchingFiltered(self, f);
        }
        internal static bool BodyTouches(Rigidbody2D rb, Collider2D other, ContactFilter2D? filter)
        {
            foreach (Contact c in s_Touching.Values)
            {
                if (!IsLive(c.a) || !IsLive(c.b)) continue;
                Collider2D mine = null, theirs = null;
                if (c.a.attachedRigidbody == rb) { mine = c.a; theirs = c.b; }
                else if (c.b.attachedRigidbody == rb) { mine = c.b; theirs = c.a; }
                if (mine == null) continue;
                if (other != null && theirs != other) continue;
                if (filter.HasValue && !filter.Value.Accepts(theirs)) continue;
                return true;
            }
            return false;
        }

        // ---------------- filters ----------------

        static ContactFilter2D LegacyFilter(int layerMask, float minDepth, float maxDepth)
        {
            var f = new ContactFilter2D();
            f.useTriggers = queriesHitTriggers;
            f.SetLayerMask(layerMask);
            f.minDepth = minDepth; f.maxDepth = maxDepth;
            f.useDepth = !(float.IsNegativeInfinity(minDepth) && float.IsPositiveInfinity(maxDepth));
            return f;
        }

        internal static int CopyTo<T>(List<T> list, T[] results)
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
                if (!c.GetWorldShape().Raycast(origin, dir, distance, queriesStartInColliders, out t, out n)) continue;
                if (filter.IsFilteringNormalAngle(n)) continue;
                float fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : t / distance;
                Vector2 p = origin + dir * t;
                results.Add(new RaycastHit2D(c, p, n, t, fraction, p));
            }
            // Nearest first (stable for equal distances).
            var indexed = new List<KeyValuePair<int, RaycastHit2D>>();
            for (int i = 0; i < results.Count; i++) indexed.Add(new KeyValuePair<int, RaycastHit2D>(i, results[i]));
            indexed.Sort((x, y) => { int d = x.Value.distance.CompareTo(y.Value.distance); return d != 0 ? d : x.Key.CompareTo(y.Key); });
            results.Clear();
            foreach (var kv in indexed) results.Add(kv.Value);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Raycast(origin, direction, distance, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth) { return Raycast(origin, direction, distance, layerMask, minDepth, float.PositiveInfinity); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            var hits = new List<RaycastHit2D>();
            RaycastInto(origin, direction, distance, LegacyFilter(layerMask, minDepth, maxDepth), hits);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results) { return Raycast(origin, direction, contactFilter, results, Mathf.Infinity); }
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            var hits = new List<RaycastHit2D>();
            RaycastInto(origin, direction, distance, contactFilter, hits);
            return CopyTo(hits, results);
        }
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results) { return Raycast(origin, direction, contactFilter, results, Mathf.Infinity); }
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance)
        {
            RaycastInto(origin, direction, distance, contactFilter, results);
            return results.Count;
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) { return RaycastAll(origin, direction, distance, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            var hits = new List<RaycastHit2D>();
            RaycastInto(origin, direction, distance, LegacyFilter(layerMask, minDepth, maxDepth), hits);
            return hits.ToArray();
        }
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results) { return RaycastNonAlloc(origin, direction, results, Mathf.Infinity, DefaultRaycastLayers); }
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance) { return RaycastNonAlloc(origin, direction, results, distance, DefaultRaycastLayers); }
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            return CopyTo(new List<RaycastHit2D>(RaycastAll(origin, direction, distance, layerMask)), results);
        }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) { return Raycast(start, end - start, (end - start).magnitude, layerMask); }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return LinecastAll(start, end, DefaultRaycastLayers); }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) { return RaycastAll(start, end - start, (end - start).magnitude, layerMask); }
        public static int Linecast(Vector2 start, Vector2 end, ContactFilter2D contactFilter, List<RaycastHit2D> results) { return Raycast(start, end - start, contactFilter, results, (end - start).magnitude); }

        // ---------------- overlaps ----------------

        internal static void OverlapShape(Shape2D shape, ContactFilter2D filter, List<Collider2D> results, Collider2D exclude)
        {
            foreach (Collider2D c in LiveColliders())
            {
                if (c == exclude || !filter.Accepts(c)) continue;
                Shape2D s = c.GetWorldShape();
                float sep; Vector2 n, p;
                Shape2D.Separation(shape, s, out sep, out n, out p);
                if (sep <= 0f) results.Add(c);
            }
        }

        static List<Collider2D> Overlap(Shape2D shape, ContactFilter2D filter)
        {
            var list = new List<Collider2D>();
            OverlapShape(shape, filter, list, null);
            return list;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) { return OverlapCircle(point, radius, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask, float minDepth) { return OverlapCircle(point, radius, layerMask, minDepth, float.PositiveInfinity); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask, float minDepth, float maxDepth)
        {
            List<Collider2D> l = Overlap(Shape2D.Circle(point, radius), LegacyFilter(layerMask, minDepth, maxDepth));
            return l.Count > 0 ? l[0] : null;
        }
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return CopyTo(Overlap(Shape2D.Circle(point, radius), contactFilter), results);
        }
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            OverlapShape(Shape2D.Circle(point, radius), contactFilter, results, null);
            return results.Count;
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) { return OverlapCircleAll(point, radius, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask, float minDepth) { return OverlapCircleAll(point, radius, layerMask, minDepth, float.PositiveInfinity); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask, float minDepth, float maxDepth)
        {
            return Overlap(Shape2D.Circle(point, radius), LegacyFilter(layerMask, minDepth, maxDepth)).ToArray();
        }
        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results) { return OverlapCircleNonAlloc(point, radius, results, DefaultRaycastLayers); }
        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            return CopyTo(Overlap(Shape2D.Circle(point, radius), LegacyFilter(layerMask, float.NegativeInfinity, float.PositiveInfinity)), results);
        }

        static Shape2D BoxShape(Vector2 point, Vector2 size, float angle)
        {
            float r = angle * Mathf.Deg2Rad;
            return Shape2D.Box(point, new Vector2(Mathf.Cos(r), Mathf.Sin(r)), Mathf.Abs(size.x) * 0.5f, Mathf.Abs(size.y) * 0.5f);
        }
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle) { return OverlapBox(point, size, angle, DefaultRaycastLayers); }
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            List<Collider2D> l = Overlap(BoxShape(point, size, angle), LegacyFilter(layerMask, float.NegativeInfinity, float.PositiveInfinity));
            return l.Count > 0 ? l[0] : null;
        }
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            OverlapShape(BoxShape(point, size, angle), contactFilter, results, null);
            return results.Count;
        }
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter, Collider2D[] results)
        {
            return CopyTo(Overlap(BoxShape(point, size, angle), contactFilter), results);
        }
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) { return OverlapBoxAll(point, size, angle, DefaultRaycastLayers); }
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            return Overlap(BoxShape(point, size, angle), LegacyFilter(layerMask, float.NegativeInfinity, float.PositiveInfinity)).ToArray();
        }
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB) { return OverlapArea(pointA, pointB, DefaultRaycastLayers); }
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            Vector2 size = new Vector2(Mathf.Abs(pointB.x - pointA.x), Mathf.Abs(pointB.y - pointA.y));
            return OverlapBox((pointA + pointB) * 0.5f, size, 0f, layerMask);
        }
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB) { return OverlapAreaAll(pointA, pointB, DefaultRaycastLayers); }
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            Vector2 size = new Vector2(Mathf.Abs(pointB.x - pointA.x), Mathf.Abs(pointB.y - pointA.y));
            return OverlapBoxAll((pointA + pointB) * 0.5f, size, 0f, layerMask);
        }

        static List<Collider2D> PointOverlap(Vector2 point, ContactFilter2D filter)
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
                if (filter.Accepts(c) && c.GetWorldShape().Contains(point)) list.Add(c);
            return list;
        }
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapPoint(point, layerMask, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask, float minDepth, float maxDepth)
        {
            List<Collider2D> l = PointOverlap(point, LegacyFilter(layerMask, minDepth, maxDepth));
            return l.Count > 0 ? l[0] : null;
        }
        public static int OverlapPoint(Vector2 point, ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            results.AddRange(PointOverlap(point, contactFilter));
            return results.Count;
        }
        public static int OverlapPoint(Vector2 point, ContactFilter2D contactFilter, Collider2D[] results) { return CopyTo(PointOverlap(point, contactFilter), results); }
        public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, DefaultRaycastLayers); }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask) { return PointOverlap(point, LegacyFilter(layerMask, float.NegativeInfinity, float.PositiveInfinity)).ToArray(); }

        public static bool IsTouching(Collider2D collider1, Collider2D collider2) { return AreTouching(collider1, collider2); }
        public static bool IsTouchingLayers(Collider2D collider) { return IsTouchingLayers(collider, AllLayers); }
        public static void SyncTransforms() { }
    }
}
