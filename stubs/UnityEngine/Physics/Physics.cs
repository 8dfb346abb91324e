// Stand-in for the Unity engine: Physics queries (rays against collider bounds) and the fixed-step world
// (wheels, rigidbodies, ground, trigger and collision messages).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(origin, direction, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var l = Cast(origin, direction, maxDistance, layerMask);
			hitInfo = l.Count > 0 ? l[0] : default;
			return l.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, direction, maxDistance, layerMask).ToArray();
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Linecast(start, end, out _, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
			=> Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

		// Hits nearest first; a collider the ray starts inside is not hit (as in Unity).
		static List<RaycastHit> Cast(Vector3 o, Vector3 dir, float max, int mask)
		{
			var r = new List<RaycastHit>();
			float len = dir.magnitude;
			if (len < 1e-6f) return r;
			var d = dir / len;
			foreach (var c in PhysicsWorld.colliders)
			{
				// Each collider counts as the axis-aligned box around its eight corners, so a
				// rotated box or a capsule is hit where that box is, possibly in empty space
				// beside the shape; Unity tests the collider's own shape.
				if (!c.Live || (mask & (1 << c.gameObject.layer)) == 0 || !c.WorldBox(out var mn, out var mx)) continue;
				float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity; int axis = -1; bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { miss = o[i] < mn[i] || o[i] > mx[i]; continue; }
					float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tIn) { tIn = t1; axis = i; }
					tOut = Math.Min(tOut, t2);
					miss = tIn > tOut;
				}
				if (miss || axis < 0 || tIn < 0f || tIn > max) continue;
				var n = Vector3.zero; n[axis] = d[axis] > 0 ? -1f : 1f;
				r.Add(new RaycastHit { point = o + d * tIn, normal = n, distance = tIn, collider = c });
			}
			r.Sort((a, b) => a.distance.CompareTo(b.distance));
			return r;
		}
	}

	internal static class PhysicsWorld
	{
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static Dictionary<long, (Collider a, Collider b)> triggers = new Dictionary<long, (Collider, Collider)>(), touching = new Dictionary<long, (Collider, Collider)>();

		[ModuleInitializer]
		internal static void Init()
		{
			EngineEvents.AfterFixedUpdate += Step;
			EngineEvents.Reset += () => { colliders.Clear(); bodies.Clear(); triggers.Clear(); touching.Clear(); Physics.gravity = new Vector3(0f, -9.81f, 0f); };
		}

		// True when a and b are the same object or one is above the other in the hierarchy.
		internal static bool Related(Transform a, Transform b)
		{
			for (var t = a; t != null; t = t.parent) if (t == b) return true;
			for (var t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		// Top of the highest solid collider under p (not related to self) that is no higher than fromY + step; else the
		// y=0 plane when coming from above it.
		internal static float Ground(Vector3 p, float fromY, Transform self)
		{
			// Anything starting at or above y=0 has that plane as a floor, which Unity does not
			// add; from below it, only a collider top can stop the fall.
			float g = fromY >= -1e-3f ? 0f : float.NegativeInfinity;
			foreach (var c in colliders)
			{
				if (!c.Live || c.isTrigger || !c.WorldBox(out var mn, out var mx) || Related(c.transform, self)) continue;
				if (p.x >= mn.x && p.x <= mx.x && p.z >= mn.z && p.z <= mx.z && mx.y <= fromY + 0.3f && mx.y > g) g = mx.y;
			}
			return g;
		}

		internal static bool Overlap(Vector3 amn, Vector3 amx, Vector3 bmn, Vector3 bmx)
			=> amn.x <= bmx.x && amx.x >= bmn.x && amn.y <= bmx.y && amx.y >= bmn.y && amn.z <= bmx.z && amx.z >= bmn.z;

		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var c in colliders.ToArray()) if (c is WheelCollider w && w.Live) w.Drive(dt);
			foreach (var b in bodies.ToArray()) if (b.Live) b.Integrate(dt);
			var live = new List<(Collider c, Vector3 mn, Vector3 mx, Rigidbody rb)>();
			foreach (var c in colliders) if (c.Live && c.WorldBox(out var mn, out var mx)) live.Add((c, mn, mx, c.attachedRigidbody));
			var nowT = new Dictionary<long, (Collider, Collider)>();
			var nowC = new Dictionary<long, (Collider, Collider)>();
			var enters = new List<(Collider, Collider, string)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					var (a, amn, amx, ra) = live[i];
					var (b, bmn, bmx, rb) = live[j];
					if (!Overlap(amn, amx, bmn, bmx) || (ra != null && ra == rb) || Related(a.transform, b.transform)) continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
						nowT[key] = (a, b);
						enters.Add((a, b, triggers.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter"));
					}
					else if ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))
					{
						nowC[key] = (a, b);
						// Only OnCollisionEnter is queued here; Unity also sends OnCollisionStay
						// and OnCollisionExit and pushes the bodies apart, while here they keep
						// moving through each other.
						if (!touching.ContainsKey(key)) enters.Add((a, b, "OnCollisionEnter"));
					}
				}
			var gone = new List<(Collider, Collider)>();
			foreach (var kv in triggers) if (!nowT.ContainsKey(kv.Key)) gone.Add(kv.Value);
			triggers = nowT; touching = nowC;
			foreach (var (a, b, m) in enters)
				if (m == "OnCollisionEnter") { Send(a, m, Hit(a, b)); Send(b, m, Hit(b, a)); }
				else { Send(a, m, b); Send(b, m, a); }
			foreach (var (a, b) in gone) if (!a.destroyed && !b.destroyed) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
		}

		static void Send(Collider self, string message, object arg)
		{
			if (self.destroyed) return;
			var g = self.gameObject;
			g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != g) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static Vector3 Velocity(Collider c) => c.attachedRigidbody is Rigidbody r ? r.velocity : c is CharacterController cc ? cc.velocity : Vector3.zero;

		static Collision Hit(Collider self, Collider other)
		{
			self.WorldBox(out var amn, out var amx); other.WorldBox(out var bmn, out var bmx);
			var mn = Vector3.Max(amn, bmn); var mx = Vector3.Min(amx, bmx);
			var n = ((amn + amx) - (bmn + bmx)) * 0.5f;
			var size = mx - mn; int axis = size.x <= size.y && size.x <= size.z ? 0 : size.y <= size.z ? 1 : 2;
			var normal = Vector3.zero; normal[axis] = n[axis] >= 0 ? 1f : -1f;
			return new Collision
			{
				collider = other,
				relativeVelocity = Velocity(other) - Velocity(self),
				contacts = new[] { new ContactPoint { point = (mn + mx) * 0.5f, normal = normal, thisCollider = self, otherCollider = other } }
			};
		}
	}
}
