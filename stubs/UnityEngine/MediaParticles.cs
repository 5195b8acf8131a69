// Stand-in for the Unity engine: legacy particles. Particles live for their energy in game time and move by their
// velocity; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position, velocity;
		public float energy, startEnergy, size;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true, oneShot, useWorldSpace = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3, maxEnergy = 5, minEmission = 50, maxEmission = 50;
		public Vector3 worldVelocity, localVelocity;
		List<Particle> list = new List<Particle>();
		object listOwner;
		float toEmit;
		bool burstDone;
		internal bool hadParticles;

		// This emitter's own particles (a clone starts with none)
		List<Particle> P { get { if (!ReferenceEquals(listOwner, this)) { list = new List<Particle>(); listOwner = this; hadParticles = false; } return list; } }
		public int particleCount { get { return P.Count; } }
		public Particle[] particles
		{
			get { return P.ToArray(); }
			set { P.Clear(); if (value != null) foreach (Particle p in value) if (p.energy > 0) list.Add(p); }
		}
		public void Emit() { Emit(Mathf.RoundToInt(Rnd(minEmission, maxEmission))); }
		public void Emit(int count) { for (int i = 0; i < count; i++) EmitOne(); }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
			Particle p = new Particle();
			p.position = pos; p.velocity = velocity; p.size = size; p.energy = p.startEnergy = energy; p.color = color;
			Add(p);
		}
		static float Rnd(float a, float b) { return a + (b - a) * (float)Random.fx.NextDouble(); }
		void EmitOne()
		{
			Vector3 vel = transform.TransformDirection(localVelocity) + worldVelocity;
			Particle p = new Particle();
			p.position = useWorldSpace ? transform.position : Vector3.zero;
			p.velocity = useWorldSpace ? vel : transform.InverseTransformDirection(vel);
			p.size = Rnd(minSize, maxSize);
			p.energy = p.startEnergy = Rnd(minEnergy, maxEnergy);
			ParticleAnimator a = (ParticleAnimator)GetComponent(typeof(ParticleAnimator));
			p.color = a != null && a.colorAnimation != null && a.colorAnimation.Length > 0 ? a.colorAnimation[0] : Color.white;
			Add(p);
		}
		void Add(Particle p) { if (p.energy > 0) { P.Add(p); hadParticles = true; } }

		// Ages and moves particles, then emits: a burst once per `emit` turning on when oneShot, else a stream
		void Update()
		{
			if (!enabled) return;
			float dt = Time.deltaTime;
			List<Particle> l = P;
			for (int i = l.Count - 1; i >= 0; i--)
			{
				Particle p = l[i];
				p.energy -= dt;
				if (p.energy <= 0) { l.RemoveAt(i); continue; }
				p.position += p.velocity * dt;
				l[i] = p;
			}
			if (!emit) { burstDone = false; toEmit = 0; return; }
			if (oneShot) { if (!burstDone) { burstDone = true; Emit(); } return; }
			toEmit += Rnd(minEmission, maxEmission) * dt;
			int n = (int)toEmit;
			toEmit -= n;
			Emit(n);
		}
	}

	// Colours particles over their life, applies force; with autodestruct removes its object once its
	// emitter has had particles and they are all gone
	public class ParticleAnimator : Component
	{
		public bool autodestruct;
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public Vector3 force;

		void LateUpdate()
		{
			ParticleEmitter e = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
			if (e == null) return;
			if (autodestruct && e.particleCount == 0 && e.hadParticles) { Object.Destroy(gameObject); return; }
			if (e.particleCount == 0) return;
			float dt = Time.deltaTime;
			Particle[] ps = e.particles;
			for (int i = 0; i < ps.Length; i++)
			{
				Particle p = ps[i];
				p.velocity += force * dt;
				if (colorAnimation != null && colorAnimation.Length > 0)
				{
					float life = p.startEnergy > 0 ? 1 - p.energy / p.startEnergy : 0;
					float f = Mathf.Clamp01(life) * (colorAnimation.Length - 1);
					int k = Mathf.Min((int)f, colorAnimation.Length - 2);
					p.color = colorAnimation.Length == 1 ? colorAnimation[0] : Color.Lerp(colorAnimation[k], colorAnimation[k + 1], f - k);
				}
				ps[i] = p;
			}
			e.particles = ps;
		}
	}

	public class ParticleRenderer : Renderer { }
}
