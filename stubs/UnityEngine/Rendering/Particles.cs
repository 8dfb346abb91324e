// Stand-in for the Unity engine: ParticleSystem and legacy ParticleEmitter (timing state only; nothing is drawn).
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public bool playOnAwake { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;

		bool playing;
		float started, deathAt = float.NegativeInfinity;   // play start; when the last particle already made dies
		float Now => Time.time;
		float EmitEnd => loop ? float.PositiveInfinity : started + startDelay + duration;

		internal override void OnAddedInternal() { if (playOnAwake) Play(false); }
		internal override void AfterClone(System.Collections.Generic.Dictionary<Object, Object> map) { playing = false; deathAt = float.NegativeInfinity; OnAddedInternal(); }
		public bool isPlaying => playing && Now < EmitEnd + startLifetime;
		public bool isStopped => !isPlaying;
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren)
		{
			if (isPlaying || Now < deathAt) return true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren(typeof(ParticleSystem))) if (p != this && p.IsAlive(false)) return true;
			return false;
		}
		void Each(bool withChildren, Action<ParticleSystem> a)
		{
			if (!withChildren) { a(this); return; }
			foreach (ParticleSystem p in GetComponentsInChildren(typeof(ParticleSystem))) a(p);
		}
		public void Play() => Play(true);
		public void Play(bool withChildren) => Each(withChildren, p => { if (!p.isPlaying) { p.playing = true; p.started = p.Now; } });
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) => Each(withChildren, p =>
		{
			if (p.playing && p.enableEmission && p.emissionRate > 0f) p.deathAt = Math.Max(p.deathAt, Math.Min(p.Now, p.EmitEnd) + p.startLifetime);
			p.playing = false;
		});
		public void Clear() => Clear(true);
		public void Clear(bool withChildren) => Each(withChildren, p => p.deathAt = float.NegativeInfinity);
		/// <summary>
		/// No particles are made: a positive count only keeps IsAlive true for one startLifetime,
		/// while Unity emits that many particles.
		/// </summary>
		public void Emit(int count) { if (count > 0) deathAt = Math.Max(deathAt, Now + startLifetime); }
	}

	public sealed class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
	}
}
