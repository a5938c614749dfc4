// Stand-in for UnityEngine.ParticleSystem: keeps its colour-over-lifetime setting; no particles are simulated or drawn.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [Serializable]
        internal class ColorData
        {
            public MinMaxGradient color;
        }

        [SerializeField] internal ColorData m_ColorOverLifetime = new ColorData();

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public struct MinMaxGradient
        {
            public Gradient gradient;

            public MinMaxGradient(Gradient gradient) { this.gradient = gradient; }
        }

        /// <summary>Like Unity's modules: a handle whose setters change the particle system it came from.</summary>
        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_Owner;
            internal ColorOverLifetimeModule(ParticleSystem owner) { m_Owner = owner; }
            public MinMaxGradient color { get { return m_Owner.m_ColorOverLifetime.color; } set { m_Owner.m_ColorOverLifetime.color = value; } }
        }
    }
}
