// Stand-in for the Unity engine: Rigidbody (integrated each fixed step), joints, Collision and ContactPoint.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyConstraints constraints { get; set; }
		public bool detectCollisions { get; set; } = true;
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		bool sleeping;
		internal bool Live => !destroyed && gameObject.activeCached;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			sleeping = false;
			float m = Mathf.Max(mass, 1e-7f), dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? force * (dt / m) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / m : force;
		}
		/// <summary>
		/// The position is ignored, so the body gains no spin; Unity also adds torque from the
		/// position's offset to the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force, ForceMode.Force);
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
			=> AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
		// Pushes away from the explosion point (lowered by upwardsModifier), weaker with distance, none beyond the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			var p = position; var d = p - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
			float dist = Vector3.Distance(p, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce(d.normalized * (explosionForce * k), mode);
		}
		/// <summary>
		/// Moves the transform at once; Unity moves the body there during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => this.position = position;
		public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() => sleeping = false;

		// One fixed step: gravity, drag, constraints, move; then stand on the ground below (see PhysicsWorld.Ground).
		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping) return;
			var v = velocity;
			if (useGravity) v += Physics.gravity * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			var c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			var w = angularVelocity * Mathf.Clamp01(1f - angularDrag * dt);
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			var t = transform;
			var step = v * dt;
			bool solid = false; Vector3 mn = default, mx = default;
			foreach (var comp in gameObject.comps)
				if (comp is Collider col && col.Live && !col.isTrigger && col.WorldBox(out var a, out var b))
				{
					mn = solid ? Vector3.Min(mn, a) : a; mx = solid ? Vector3.Max(mx, b) : b; solid = true;
				}
			if (solid)
			{
				float ground = PhysicsWorld.Ground((mn + mx) * 0.5f + step, mn.y, t);
				if (mn.y + step.y < ground) { step.y = ground - mn.y; if (v.y < 0f) v.y = 0f; }
			}
			velocity = v; angularVelocity = w;
			t.position += step;
			if (w.sqrMagnitude > 0f) t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * t.rotation;
		}
		internal override void OnAddedInternal() => PhysicsWorld.bodies.Add(this);
		internal override void OnDestroyInternal() => PhysicsWorld.bodies.Remove(this);
	}

	public struct SoftJointLimit
	{
		public float limit { get; set; }
	}

	/// <summary>
	/// Only holds settings: nothing here ties the body to connectedBody or keeps the limits, as a
	/// Unity joint does.
	/// </summary>
	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 swingAxis { get; set; } = Vector3.forward;
		public Vector3 connectedAnchor { get; set; }
		public bool autoConfigureConnectedAnchor { get; set; } = true;
		public SoftJointLimit lowTwistLimit { get; set; }
		public SoftJointLimit highTwistLimit { get; set; }
		public SoftJointLimit swing1Limit { get; set; }
		public SoftJointLimit swing2Limit { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}
}
