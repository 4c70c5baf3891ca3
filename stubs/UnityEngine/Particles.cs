// Stand-in of the Unity engine API (not Unity): ParticleSystem and the legacy particle components (state only).
using System;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position { get; set; }
		public Color color { get; set; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
		}

		Particle[] m_Particles = new Particle[0];
		bool m_Playing = true;
		public float emissionRate = 10f;
		public bool enableEmission = true;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, m_Particles.Length);
			Array.Copy(m_Particles, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			m_Particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
			Array.Copy(particles, m_Particles, m_Particles.Length);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		UnityEngine.Particle[] m_Particles = new UnityEngine.Particle[0];
		public UnityEngine.Particle[] particles
		{
			get { return (UnityEngine.Particle[])m_Particles.Clone(); }
			set { m_Particles = value == null ? new UnityEngine.Particle[0] : (UnityEngine.Particle[])value.Clone(); }
		}
		public void Emit() { }
	}

	public class ParticleAnimator : Component
	{
		public float sizeGrow;
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale = 2f;
	}
}
