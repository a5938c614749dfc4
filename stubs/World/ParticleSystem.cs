// Stand-in for UnityEngine.ParticleSystem: keeps its module settings and a play state; no particles are simulated or drawn.
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public sealed class ParticleSystem : Component
    {
        [Serializable]
        internal class MainData
        {
            public float duration = 5f;
            public bool loop = true;
            public bool prewarm;
            public MinMaxCurve startDelay = 0f;
            public MinMaxCurve startLifetime = 5f;
            public MinMaxCurve startSpeed = 5f;
            public MinMaxCurve startSize = 1f;
            public MinMaxCurve startRotation = 0f;
            public MinMaxGradient startColor = Color.white;
            public MinMaxCurve gravityModifier = 0f;
            public ParticleSystemSimulationSpace simulationSpace;
            public float simulationSpeed = 1f;
            public bool playOnAwake = true;
            public int maxParticles = 1000;
        }
        [Serializable]
        internal class EmissionData
        {
            public bool enabled = true;
            public MinMaxCurve rateOverTime = 10f;
            public MinMaxCurve rateOverDistance = 0f;
        }
        [Serializable]
        internal class ColorData
        {
            public bool enabled;
            public MinMaxGradient color = Color.white;
        }

        [SerializeField] internal MainData m_Main = new MainData();
        [SerializeField] internal EmissionData m_Emission = new EmissionData();
        [SerializeField] internal ColorData m_ColorOverLifetime = new ColorData();

        enum State { Untouched, Playing, Paused, Stopped }
        [NonSerialized] State m_State = State.Untouched;
        [NonSerialized] float m_PlayStart;
        [NonSerialized] float m_PausedAt;
        [NonSerialized] readonly float m_Created = Time.time;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        float Elapsed
        {
            get
            {
                switch (m_State)
                {
                    case State.Playing: return Time.time - m_PlayStart;
                    case State.Paused: return m_PausedAt;
                    case State.Untouched: return m_Main.playOnAwake ? Time.time - m_Created : 0f;
                    default: return 0f;
                }
            }
        }
        bool Running
        {
            get
            {
                if (gameObject == null || !gameObject.activeInHierarchy) return false;
                if (m_State == State.Playing || (m_State == State.Untouched && m_Main.playOnAwake))
                    return m_Main.loop || Elapsed < m_Main.duration + m_Main.startLifetime.MaxValue;
                return false;
            }
        }

        /// <summary>Playing: after Play (or from creation with playOnAwake) until Stop, or until duration + lifetime ends when not looping.</summary>
        public bool isPlaying { get { return Running; } }
        public bool isEmitting { get { return Running && (m_Main.loop || Elapsed < m_Main.duration); } }
        public bool isPaused { get { return m_State == State.Paused; } }
        public bool isStopped { get { return !Running && m_State != State.Paused; } }
        public int particleCount { get { return 0; } }
        public float time
        {
            get { float e = Elapsed; return m_Main.loop && m_Main.duration > 0f ? e % m_Main.duration : Mathf.Min(e, m_Main.duration); }
            set { if (m_State == State.Paused) m_PausedAt = value; else { m_PlayStart = Time.time - value; } }
        }
        public bool IsAlive() { return Running; }
        public bool IsAlive(bool withChildren) { return Running; }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (p.m_State == State.Paused) p.m_PlayStart = Time.time - p.m_PausedAt;
                else if (!p.Running) p.m_PlayStart = Time.time;
                else if (p.m_State == State.Untouched) p.m_PlayStart = p.m_Created;
                p.m_State = State.Playing;
            }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem p in Targets(withChildren)) p.m_State = State.Stopped;
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
                if (p.Running) { p.m_PausedAt = p.Elapsed; p.m_State = State.Paused; }
        }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin;
            public float constantMax;
            public float curveMultiplier;

            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constant; constantMax = constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }

            public float constant { get { return constantMax; } set { constantMax = value; constantMin = value; } }
            public float Evaluate(float time) { return constantMax; }
            public float Evaluate(float time, float lerpFactor) { return mode == ParticleSystemCurveMode.TwoConstants ? Mathf.Lerp(constantMin, constantMax, lerpFactor) : constantMax; }
            internal float MaxValue { get { return Mathf.Max(constantMin, constantMax); } }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color colorMin;
            public Color colorMax;
            public Gradient gradientMin;
            public Gradient gradientMax;

            public MinMaxGradient(Color color) { mode = ParticleSystemGradientMode.Color; colorMin = color; colorMax = color; gradientMin = null; gradientMax = null; }
            public MinMaxGradient(Gradient gradient) { mode = ParticleSystemGradientMode.Gradient; colorMin = Color.white; colorMax = Color.white; gradientMin = null; gradientMax = gradient; }
            public MinMaxGradient(Color min, Color max) { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; gradientMin = null; gradientMax = null; }
            public MinMaxGradient(Gradient min, Gradient max) { mode = ParticleSystemGradientMode.TwoGradients; colorMin = Color.white; colorMax = Color.white; gradientMin = min; gradientMax = max; }

            public Color color { get { return colorMax; } set { colorMax = value; } }
            public Gradient gradient { get { return gradientMax; } set { gradientMax = value; } }
            public Color Evaluate(float time) { return Evaluate(time, 1f); }
            public Color Evaluate(float time, float lerpFactor)
            {
                switch (mode)
                {
                    case ParticleSystemGradientMode.Gradient: return gradientMax != null ? gradientMax.Evaluate(time) : Color.white;
                    case ParticleSystemGradientMode.TwoColors: return Color.Lerp(colorMin, colorMax, lerpFactor);
                    case ParticleSystemGradientMode.TwoGradients:
                        return Color.Lerp(gradientMin != null ? gradientMin.Evaluate(time) : Color.white, gradientMax != null ? gradientMax.Evaluate(time) : Color.white, lerpFactor);
                    default: return colorMax;
                }
            }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
        }

        /// <summary>Like Unity's modules: a handle whose setters change the particle system it came from.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_Owner;
            internal MainModule(ParticleSystem owner) { m_Owner = owner; }
            MainData D { get { return m_Owner.m_Main; } }
            public float duration { get { return D.duration; } set { D.duration = value; } }
            public bool loop { get { return D.loop; } set { D.loop = value; } }
            public bool prewarm { get { return D.prewarm; } set { D.prewarm = value; } }
            public MinMaxCurve startDelay { get { return D.startDelay; } set { D.startDelay = value; } }
            public MinMaxCurve startLifetime { get { return D.startLifetime; } set { D.startLifetime = value; } }
            public float startLifetimeMultiplier { get { return D.startLifetime.constant; } set { D.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return D.startSpeed; } set { D.startSpeed = value; } }
            public float startSpeedMultiplier { get { return D.startSpeed.constant; } set { D.startSpeed = value; } }
            public MinMaxCurve startSize { get { return D.startSize; } set { D.startSize = value; } }
            public float startSizeMultiplier { get { return D.startSize.constant; } set { D.startSize = value; } }
            public MinMaxCurve startRotation { get { return D.startRotation; } set { D.startRotation = value; } }
            public MinMaxGradient startColor { get { return D.startColor; } set { D.startColor = value; } }
            public MinMaxCurve gravityModifier { get { return D.gravityModifier; } set { D.gravityModifier = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return D.simulationSpace; } set { D.simulationSpace = value; } }
            public float simulationSpeed { get { return D.simulationSpeed; } set { D.simulationSpeed = value; } }
            public bool playOnAwake { get { return D.playOnAwake; } set { D.playOnAwake = value; } }
            public int maxParticles { get { return D.maxParticles; } set { D.maxParticles = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_Owner;
            internal EmissionModule(ParticleSystem owner) { m_Owner = owner; }
            EmissionData D { get { return m_Owner.m_Emission; } }
            public bool enabled { get { return D.enabled; } set { D.enabled = value; } }
            public MinMaxCurve rateOverTime { get { return D.rateOverTime; } set { D.rateOverTime = value; } }
            public float rateOverTimeMultiplier { get { return D.rateOverTime.constant; } set { D.rateOverTime = value; } }
            public MinMaxCurve rateOverDistance { get { return D.rateOverDistance; } set { D.rateOverDistance = value; } }
            public int burstCount { get { return 0; } set { } }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_Owner;
            internal ColorOverLifetimeModule(ParticleSystem owner) { m_Owner = owner; }
            ColorData D { get { return m_Owner.m_ColorOverLifetime; } }
            public bool enabled { get { return D.enabled; } set { D.enabled = value; } }
            public MinMaxGradient color { get { return D.color; } set { D.color = value; } }
        }
    }

    public class ParticleSystemRenderer : Renderer { }
}
