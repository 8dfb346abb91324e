// Stand-in for the Unity engine: Collider and its kinds (box, capsule, character controller, wheel) as world boxes;
// a wheel pushes and brakes its body.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal bool Live => enabled && !destroyed && gameObject.activeCached;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) if (t.gameObject.GetComponent(typeof(Rigidbody)) is Rigidbody r) return r; return null; }
		}
		public Bounds bounds { get { var b = new Bounds(); if (WorldBox(out var mn, out var mx)) b.SetMinMax(mn, mx); return b; } }

		// The collider's local box (center, size); false for a collider that is no box.
		internal virtual bool LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; return true; }
		internal bool WorldBox(out Vector3 mn, out Vector3 mx)
		{
			mn = mx = Vector3.zero;
			if (!LocalBox(out var c, out var s)) return false;
			var t = transform; var h = s * 0.5f;
			mn = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); mx = -mn;
			for (int i = 0; i < 8; i++)
			{
				var p = t.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				mn = Vector3.Min(mn, p); mx = Vector3.Max(mx, p);
			}
			return true;
		}
		internal override void OnAddedInternal() => PhysicsWorld.colliders.Add(this);
		internal override void OnDestroyInternal() => PhysicsWorld.colliders.Remove(this);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override bool LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center; s = Vector3.one * (2f * radius);
			s[direction] = Mathf.Max(height, 2f * radius);
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float radius { get; set; } = 0.5f;
		// Turns with the body it is attached to: forward speed over the wheel's circumference, per minute.
		public float rpm { get { var r = attachedRigidbody; return r == null ? 0f : Vector3.Dot(r.velocity, transform.forward) / (2f * Mathf.PI * radius) * 60f; } }
		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = s = Vector3.zero; return false; }

		// Each fixed step: motorTorque pushes the body along the wheel's forward (force = torque / radius); brakeTorque
		// slows its speed along it, to no less than zero. No suspension, friction or steering.
		internal void Drive(float dt)
		{
			var r = attachedRigidbody;
			if (r == null || r.isKinematic) return;
			var f = transform.forward;
			r.AddForce(f * (motorTorque / radius));
			float s = Vector3.Dot(r.velocity, f), b = brakeTorque / radius / Mathf.Max(r.mass, 1e-7f) * dt;
			r.velocity -= f * Mathf.Clamp(s, -b, b);
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public GameObject gameObject => collider.gameObject;
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		float fall;
		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius); return true; }

		// Moves by motion and stands on the ground below (a collider's top or the y=0 plane); sends OnControllerColliderHit
		// for each solid collider it then touches.
		public CollisionFlags Move(Vector3 motion)
		{
			var t = transform; var before = t.position;
			WorldBox(out var mn, out var mx);
			var p = before + motion;
			float bottom = mn.y + motion.y, ground = PhysicsWorld.Ground(((mn + mx) * 0.5f) + motion, mn.y, t);
			isGrounded = bottom <= ground + 1e-3f;
			if (isGrounded) p.y += ground - bottom;
			t.position = p;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? (p - before) / dt : Vector3.zero;
			WorldBox(out mn, out mx);
			foreach (var c in PhysicsWorld.colliders.ToArray())
			{
				if (!c.Live || c.isTrigger || !c.WorldBox(out var cmn, out var cmx) || !PhysicsWorld.Overlap(mn, mx, cmn, cmx) || PhysicsWorld.Related(c.transform, t)) continue;
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = c, point = Vector3.Min(Vector3.Max(p, cmn), cmx) }, SendMessageOptions.DontRequireReceiver);
			}
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			fall = (isGrounded ? 0f : fall) + Physics.gravity.y * dt;
			Move(new Vector3(speed.x, fall, speed.z) * dt);
			return isGrounded;
		}
	}
}
