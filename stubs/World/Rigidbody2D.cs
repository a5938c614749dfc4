// Stand-in for UnityEngine.Rigidbody2D: a body that Physics2D.Simulate moves by its velocity (no collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }
    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }
    public enum RigidbodySleepMode2D { NeverSleep = 0, StartAwake = 1, StartAsleep = 2 }

    public sealed class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_LinearDrag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] RigidbodyConstraints2D m_Constraints;
        [SerializeField] bool m_Simulated = true;
        [SerializeField] bool m_UseAutoMass;
        [SerializeField] bool m_UseFullKinematicContacts;
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] float m_AngularVelocity;
        [SerializeField] RigidbodyInterpolation2D m_Interpolate;
        [SerializeField] CollisionDetectionMode2D m_CollisionDetection;
        [SerializeField] RigidbodySleepMode2D m_SleepingMode = RigidbodySleepMode2D.StartAwake;
        [SerializeField] Vector2 m_CenterOfMass;

        [NonSerialized] bool m_Sleeping;
        [NonSerialized] bool m_SleepInitDone;
        [NonSerialized] Vector2 m_Force;
        [NonSerialized] float m_Torque;
        [NonSerialized] float m_Inertia = -1f;
        [NonSerialized] Vector2? m_MovePosition;
        [NonSerialized] float? m_MoveRotation;

        public Rigidbody2D() { Physics2D.Register(this); }

        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; if (value == RigidbodyType2D.Static) { m_Velocity = Vector2.zero; m_AngularVelocity = 0f; } } }
        public bool isKinematic { get { return m_BodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 0.0001f); m_Inertia = -1f; } }
        public bool useAutoMass { get { return m_UseAutoMass; } set { m_UseAutoMass = value; } }
        public float drag { get { return m_LinearDrag; } set { m_LinearDrag = Mathf.Max(0f, value); } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = Mathf.Max(0f, value); } }
        public float linearDamping { get { return drag; } set { drag = value; } }
        public float angularDamping { get { return angularDrag; } set { angularDrag = value; } }
        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public RigidbodyConstraints2D constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { m_Constraints = value ? m_Constraints | RigidbodyConstraints2D.FreezeRotation : m_Constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }
        public bool simulated { get { return m_Simulated; } set { m_Simulated = value; } }
        public bool useFullKinematicContacts { get { return m_UseFullKinematicContacts; } set { m_UseFullKinematicContacts = value; } }
        public RigidbodyInterpolation2D interpolation { get { return m_Interpolate; } set { m_Interpolate = value; } }
        public CollisionDetectionMode2D collisionDetectionMode { get { return m_CollisionDetection; } set { m_CollisionDetection = value; } }
        public RigidbodySleepMode2D sleepMode { get { return m_SleepingMode; } set { m_SleepingMode = value; } }

        /// <summary>Setting a non-zero velocity wakes the body (as Box2D does).</summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { if (m_BodyType == RigidbodyType2D.Static) return; m_Velocity = value; if (value != Vector2.zero) WakeUp(); }
        }
        public Vector2 linearVelocity { get { return velocity; } set { velocity = value; } }
        public float linearVelocityX { get { return m_Velocity.x; } set { velocity = new Vector2(value, m_Velocity.y); } }
        public float linearVelocityY { get { return m_Velocity.y; } set { velocity = new Vector2(m_Velocity.x, value); } }
        /// <summary>Degrees per second around z.</summary>
        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set { if (m_BodyType == RigidbodyType2D.Static) return; m_AngularVelocity = value; if (value != 0f) WakeUp(); }
        }

        public Vector2 position
        {
            get { return transform != null ? (Vector2)transform.position : Vector2.zero; }
            set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
        }
        /// <summary>Degrees around z.</summary>
        public float rotation
        {
            get { return transform != null ? transform.eulerAngles.z : 0f; }
            set { Vector3 e = transform.eulerAngles; transform.rotation = Quaternion.Euler(e.x, e.y, value); }
        }
        public Vector2 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }
        public Vector2 worldCenterOfMass { get { return transform != null ? (Vector2)transform.TransformPoint(m_CenterOfMass) : m_CenterOfMass; } }

        /// <summary>Rotational inertia: from the attached circle/box colliders unless set.</summary>
        public float inertia
        {
            get
            {
                if (m_Inertia > 0f) return m_Inertia;
                float sum = 0f;
                if (gameObject != null)
                    foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true))
                    {
                        if (c.attachedRigidbody != this) continue;
                        Shape2D s = c.GetWorldShape();
                        sum += s.isCircle ? 0.5f * s.radius * s.radius : (4f * s.hx * s.hx + 4f * s.hy * s.hy) / 12f;
                    }
                return Mathf.Max(sum * m_Mass, 0.0001f);
            }
            set { m_Inertia = value; }
        }

        public int attachedColliderCount
        {
            get
            {
                int n = 0;
                if (gameObject != null)
                    foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true)) if (c.attachedRigidbody == this) n++;
                return n;
            }
        }

        public bool IsSleeping() { return m_Sleeping; }
        public bool IsAwake() { return !m_Sleeping; }
        /// <summary>Puts the body to sleep: it stops moving and its velocity is cleared (Box2D behaviour).</summary>
        public void Sleep()
        {
            if (m_BodyType == RigidbodyType2D.Static) return;
            m_Sleeping = true; m_SleepInitDone = true;
            m_Velocity = Vector2.zero; m_AngularVelocity = 0f; m_Force = Vector2.zero; m_Torque = 0f;
        }
        public void WakeUp() { m_Sleeping = false; m_SleepInitDone = true; }
        public bool IsTouching(Collider2D collider) { return Physics2D.BodyTouches(this, collider, null); }
        public bool IsTouching(ContactFilter2D filter) { return Physics2D.BodyTouches(this, null, filter); }
        public bool IsTouchingLayers() { return IsTouchingLayers(Physics2D.AllLayers); }
        public bool IsTouchingLayers(int layerMask)
        {
            var f = new ContactFilter2D(); f.SetLayerMask(layerMask); f.useTriggers = true;
            return Physics2D.BodyTouches(this, null, f);
        }
        public bool OverlapPoint(Vector2 point)
        {
            if (gameObject == null) return false;
            foreach (Collider2D c in GetComponentsInChildren<Collider2D>()) if (c.attachedRigidbody == this && c.OverlapPoint(point)) return true;
            return false;
        }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) m_Velocity += force / m_Mass;
            else m_Force += force;
            WakeUp();
        }
        public void AddRelativeForce(Vector2 relativeForce) { AddRelativeForce(relativeForce, ForceMode2D.Force); }
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode) { AddForce(transform.TransformDirection(relativeForce), mode); }
        public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForceAtPosition(force, position, ForceMode2D.Force); }
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
        {
            AddForce(force, mode);
            Vector2 r = position - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }
        /// <summary>Torque in Unity's units: Force adds torque/inertia*step (radians) at the next step, Impulse adds torque/inertia at once.</summary>
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) m_AngularVelocity += torque / inertia * Mathf.Rad2Deg;
            else m_Torque += torque;
            WakeUp();
        }
        /// <summary>Moves the body to the position during the next Physics2D.Simulate step.</summary>
        public void MovePosition(Vector2 position) { m_MovePosition = position; WakeUp(); }
        public void MoveRotation(float angle) { m_MoveRotation = angle; WakeUp(); }
        public void MoveRotation(Quaternion rotation) { MoveRotation(rotation.eulerAngles.z); }

        public Vector2 GetPoint(Vector2 point) { return transform.InverseTransformPoint(point); }
        public Vector2 GetRelativePoint(Vector2 relativePoint) { return transform.TransformPoint(relativePoint); }
        public Vector2 GetVector(Vector2 vector) { return transform.InverseTransformDirection(vector); }
        public Vector2 GetRelativeVector(Vector2 relativeVector) { return transform.TransformDirection(relativeVector); }
        public Vector2 GetPointVelocity(Vector2 point)
        {
            Vector2 r = point - worldCenterOfMass;
            float w = m_AngularVelocity * Mathf.Deg2Rad;
            return m_Velocity + new Vector2(-w * r.y, w * r.x);
        }

        internal bool IsStaticBody { get { return m_BodyType == RigidbodyType2D.Static; } }
        /// <summary>Awake and able to move: what lets a contact be updated.</summary>
        internal bool IsActiveBody
        {
            get
            {
                if (!m_SleepInitDone) { m_SleepInitDone = true; m_Sleeping = m_SleepingMode == RigidbodySleepMode2D.StartAsleep; }
                return !m_Sleeping && m_BodyType != RigidbodyType2D.Static;
            }
        }
        internal float InverseMass { get { return m_BodyType == RigidbodyType2D.Dynamic ? 1f / m_Mass : 0f; } }

        /// <summary>One step: forces, gravity and drag on dynamic bodies, then the transform moves by velocity * step.</summary>
        internal void Integrate(float step, Vector2 gravity)
        {
            if (!IsActiveBody) { m_Force = Vector2.zero; m_Torque = 0f; m_MovePosition = null; m_MoveRotation = null; return; }
            if (m_BodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += (gravity * m_GravityScale + m_Force / m_Mass) * step;
                m_Velocity *= 1f / (1f + m_LinearDrag * step);
                m_AngularVelocity += m_Torque / inertia * step * Mathf.Rad2Deg;
                m_AngularVelocity *= 1f / (1f + m_AngularDrag * step);
            }
            m_Force = Vector2.zero; m_Torque = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0) m_Velocity.x = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0) m_Velocity.y = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0) m_AngularVelocity = 0f;

            Transform t = transform;
            Vector3 p = t.position;
            if (m_MovePosition.HasValue)
            {
                t.position = new Vector3(m_MovePosition.Value.x, m_MovePosition.Value.y, p.z);
                m_MovePosition = null;
            }
            else if (m_Velocity != Vector2.zero)
                t.position = new Vector3(p.x + m_Velocity.x * step, p.y + m_Velocity.y * step, p.z);
            if (m_MoveRotation.HasValue)
            {
                rotation = m_MoveRotation.Value;
                m_MoveRotation = null;
            }
            else if (m_AngularVelocity != 0f)
                t.rotation = Quaternion.AngleAxis(m_AngularVelocity * step, Vector3.forward) * t.rotation;
        }
    }
}
