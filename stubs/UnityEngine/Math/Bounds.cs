// Stand-in for the Unity engine: Bounds (axis-aligned box), Ray.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the box as a centre and a half-size (extents), from which min, max and size are
	/// derived; setting min or max goes through SetMinMax, and the ray test clips the ray against
	/// each axis's slab in turn.
	/// </summary>
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 c, e;
		public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }
		public Vector3 center { get => c; set => c = value; }
		public Vector3 extents { get => e; set => e = value; }
		public Vector3 size { get => e * 2f; set => e = value * 0.5f; }
		public Vector3 min { get => c - e; set => SetMinMax(value, max); }
		public Vector3 max { get => c + e; set => SetMinMax(min, value); }
		public void SetMinMax(Vector3 mn, Vector3 mx) { e = (mx - mn) * 0.5f; c = mn + e; }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
		public void Encapsulate(Bounds b) { Encapsulate(b.c - b.e); Encapsulate(b.c + b.e); }
		public void Expand(float amount) { e += Vector3.one * (amount * 0.5f); }
		public void Expand(Vector3 amount) { e += amount * 0.5f; }
		public bool Intersects(Bounds b)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}
		public Vector3 ClosestPoint(Vector3 p) => Vector3.Min(Vector3.Max(p, min), max);
		public float SqrDistance(Vector3 p) => (ClosestPoint(p) - p).sqrMagnitude;
		public bool IntersectRay(Ray ray) => IntersectRay(ray, out float d);
		// Slab test. distance is where the ray enters the box (negative when the origin is inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-12f) { if (o[i] < a[i] || o[i] > b[i]) return false; continue; }
				float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0f) return false;
			distance = tmin;
			return true;
		}

		public static bool operator ==(Bounds a, Bounds b) => a.c == b.c && a.e == b.e;
		public static bool operator !=(Bounds a, Bounds b) => !(a == b);
		public bool Equals(Bounds o) => c.Equals(o.c) && e.Equals(o.e);
		public override bool Equals(object o) => o is Bounds b && Equals(b);
		public override int GetHashCode() => HashCode.Combine(c, e);
		public override string ToString() => string.Format("Center: {0}, Extents: {1}", c, e);
	}

	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get => o; set => o = value; }
		public Vector3 direction { get => d; set => d = value.normalized; }
		public Vector3 GetPoint(float distance) => o + d * distance;
		public override string ToString() => string.Format("Origin: {0}, Dir: {1}", o, d);
	}
}
