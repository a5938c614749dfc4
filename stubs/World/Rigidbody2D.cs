// Stand-in for UnityEngine.Rigidbody2D: a body that Physics2D.Simulate moves by its velocity (no collision response).
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum CollisionDetectionMode2D { Continuous = 1 }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_LinearDrag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] bool m_FreezeRotation;
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] CollisionDetectionMode2D m_CollisionDetection;

        [NonSerialized] bool m_Sleeping;

        public Rigidbody2D() { Physics2D.Register(this); }

        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; if (value == RigidbodyType2D.Static) m_Velocity = Vector2.zero; } }
        public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 0.0001f); } }
        public float drag { get { return m_LinearDrag; } set { m_LinearDrag = Mathf.Max(0f, value); } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = Mathf.Max(0f, value); } }
        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public bool freezeRotation { get { return m_FreezeRotation; } set { m_FreezeRotation = value; } }
        public CollisionDetectionMode2D collisionDetectionMode { get { return m_CollisionDetection; } set { m_CollisionDetection = value; } }

        /// <summary>Setting a non-zero velocity wakes the body (as Box2D does).</summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { if (m_BodyType == RigidbodyType2D.Static) return; m_Velocity = value; if (value != Vector2.zero) WakeUp(); }
        }

        /// <summary>Puts the body to sleep: it stops moving and its velocity is cleared (Box2D behaviour).</summary>
        public void Sleep()
        {
            if (m_BodyType == RigidbodyType2D.Static) return;
            m_Sleeping = true;
            m_Velocity = Vector2.zero;
        }
        public void WakeUp() { m_Sleeping = false; }

        /// <summary>Awake and able to move: what lets a contact be updated.</summary>
        internal bool IsActiveBody { get { return !m_Sleeping && m_BodyType != RigidbodyType2D.Static; } }
        internal float InverseMass { get { return m_BodyType == RigidbodyType2D.Dynamic ? 1f / m_Mass : 0f; } }

        /// <summary>One step: drag on dynamic bodies, then the transform moves by velocity * step.</summary>
        internal void Integrate(float step)
        {
            if (!IsActiveBody) return;
            if (m_BodyType == RigidbodyType2D.Dynamic)
                m_Velocity *= 1f / (1f + m_LinearDrag * step);

            Transform t = transform;
            Vector3 p = t.position;
            if (m_Velocity != Vector2.zero)
                t.position = new Vector3(p.x + m_Velocity.x * step, p.y + m_Velocity.y * step, p.z);
        }
    }
}
