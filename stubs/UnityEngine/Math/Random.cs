// Stand-in for the Unity engine: Random (seedable xorshift128; a fresh driver run starts from a fixed seed).
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// Unity starts from a different random state on each launch, but here every run, and every
		/// EngineEvents.Reset, replays the same sequence from this seed.
		/// </summary>
		const int DefaultSeed = 12345;
		static uint s0, s1, s2, s3;
		static int lastSeed;
		static Random() { InitState(DefaultSeed); }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineEvents.Reset += ResetState; }
		internal static void ResetState() { InitState(DefaultSeed); }

		public static void InitState(int seed)
		{
			lastSeed = seed;
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}
		public static int seed { get => lastSeed; set => InitState(value); }

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}
		// Uniform in [0, 1], both ends included.
		public static float value => (Next() & 0x7FFFFFu) / 8388607f;
		public static float Range(float min, float max) => min + (max - min) * value;
		// max is excluded; if max < min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + (long)(Next() % (uint)((long)max - min)));
			if (max < min) return (int)(min - (long)(Next() % (uint)((long)min - max)));
			return min;
		}
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1E-06f);
				return v.normalized;
			}
		}
		// Uniform over all rotations (Shoemake).
		public static Quaternion rotation
		{
			get
			{
				double u1 = value, u2 = value * 2 * Math.PI, u3 = value * 2 * Math.PI;
				double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}
		public static Quaternion rotationUniform => rotation;
	}
}
