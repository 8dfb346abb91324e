/*
 * Drives a wheeled vehicle toward one target transform per physics step, then brakes once it is
 * within proximity and the target is cleared. PB_VehicleSetup holds the rig references and tuning,
 * and PB_VehicleMovement holds the current target, so assigning a new moveTo sets it driving
 * again. FixedUpdate also blends engine audio, spins visual wheel meshes, freezes the body near
 * the player and destroys the vehicle after a long fall. OnCollisionEnter damages tagged actors on
 * hard impacts.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class PB_VehicleSetup
{
	public Rigidbody body;
	public Transform rotHelper;
	public WheelCollider flWheel;
	public WheelCollider frWheel;
	public WheelCollider blWheel;
	public WheelCollider brWheel;
	public Transform[] wheels = new Transform[0];
	public float wheelTorque = 5;
	public float turnSpeed = 0.333f;
	public Vector3 physicalWheelRotation = new Vector3(1, 0, 0);
	public bool playEngineAudio = true;
	public Transform vehiclePaths;
	public float relativeVelocityToKill = 3;
	public string dontRunOverAnyoneNamed = "SNPC - (WaitingForEvac)";
	public bool destroyVehicleIfItDropsBelowOneHundred = true;
	public AudioSource hitAudio;
	/// <summary>
	/// Zero or below disables the player-proximity stop, since FixedUpdate only checks positive
	/// values.
	/// </summary>
	public float stopWhenPlayerIsWithinProximity = -1;
}

[Serializable]
public class PB_VehicleMovement
{
	public Transform moveTo;
	/// <summary>
	/// World distance at which the target counts as reached and moveTo is cleared.
	/// </summary>
	public float proximity = 2;
}

[Serializable]
public class VehicleController : MonoBehaviour
{
	public PB_VehicleSetup setup = new PB_VehicleSetup();
	public PB_VehicleMovement movement = new PB_VehicleMovement();

	Transform cachedPlayer;

	public virtual void Start()
	{
		if (setup.vehiclePaths != null)
		{
			// Detaching the paths keeps their waypoints fixed in the world instead of moving with
			// the vehicle.
			setup.vehiclePaths.parent = null;
		}
		// The player is looked up once, so if no object named "Player" exists at start, the
		// proximity stop never runs.
		if (GameObject.Find("Player") != null)
		{
			cachedPlayer = GameObject.Find("Player").transform;
		}
	}

	public virtual void FixedUpdate()
	{
		if (setup.playEngineAudio && audio != null)
		{
			// Back-left motor torque stands for the engine state, and audio idles toward 0.25
			// volume and 0.5 pitch, with volume changing 0.5 per second.
			if (setup.blWheel.motorTorque > 0)
			{
				audio.volume = Mathf.MoveTowards(audio.volume, 1, Time.deltaTime * 0.5f);
				audio.pitch = Mathf.MoveTowards(audio.pitch, 1, Time.deltaTime * 0.25f);
			}
			else
			{
				audio.volume = Mathf.MoveTowards(audio.volume, 0.25f, Time.deltaTime * 0.5f);
				audio.pitch = Mathf.MoveTowards(audio.pitch, 0.5f, Time.deltaTime * 0.25f);
			}
		}
		if (movement.moveTo != null)
		{
			if (setup.rotHelper != null)
			{
				setup.rotHelper.LookAt(movement.moveTo.position);
				Quaternion localRotation = setup.rotHelper.localRotation;
				// Zeroing x and z strips most pitch and roll, so the body mainly turns about its
				// vertical axis.
				localRotation.x = 0;
				setup.rotHelper.localRotation = localRotation;
				Quaternion localRotation2 = setup.rotHelper.localRotation;
				localRotation2.z = 0;
				setup.rotHelper.localRotation = localRotation2;
				// At a 0.02 s step and a turnSpeed of 0.333, each step closes about 0.67% of the
				// remaining angle.
				transform.rotation = Quaternion.Lerp(transform.rotation, setup.rotHelper.rotation, Time.deltaTime * setup.turnSpeed);
			}
			if (Vector3.Distance(transform.position, movement.moveTo.position) <= movement.proximity)
			{
				movement.moveTo = null;
			}
			else
			{
				setup.blWheel.brakeTorque = 0;
				setup.brWheel.brakeTorque = 0;
				// Only the rear wheels are driven, easing toward wheelTorque.
				setup.blWheel.motorTorque = Mathf.Lerp(setup.blWheel.motorTorque, setup.wheelTorque, Time.deltaTime);
				setup.brWheel.motorTorque = Mathf.Lerp(setup.brWheel.motorTorque, setup.wheelTorque, Time.deltaTime);
			}
		}
		else
		{
			// Without a target, rear brake torque eases toward 75.
			setup.blWheel.brakeTorque = Mathf.Lerp(setup.blWheel.brakeTorque, 75, Time.deltaTime);
			setup.brWheel.brakeTorque = Mathf.Lerp(setup.brWheel.brakeTorque, 75, Time.deltaTime);
		}
		if (Extensions.get_length(setup.wheels) > 0)
		{
			int num2 = 0;
			Transform[] array = setup.wheels;
			int num3 = array.Length;
			while (num2 < num3)
			{
				Transform wheel;
				wheel = array[num2];
				// Rpm times deltaTime is applied as degrees, so 60 rpm at 0.02 s turns each mesh
				// 1.2 degrees per step.
				wheel.Rotate(setup.physicalWheelRotation * (setup.blWheel.rpm * Time.deltaTime));
				num2++;
			}
		}
		if (cachedPlayer != null && setup.stopWhenPlayerIsWithinProximity > 0)
		{
			// The body is unfrozen each step so that leaving the radius resumes physics, and
			// within 4 more units its velocity is cut to 80% per step.
			setup.body.isKinematic = false;
			if (Vector3.Distance(transform.position, cachedPlayer.position) <= setup.stopWhenPlayerIsWithinProximity)
			{
				setup.body.isKinematic = true;
			}
			else if (Vector3.Distance(transform.position, cachedPlayer.position) <= setup.stopWhenPlayerIsWithinProximity + 4)
			{
				setup.body.velocity = setup.body.velocity * 0.8f;
			}
		}
		if (setup.destroyVehicleIfItDropsBelowOneHundred)
		{
			if (transform.position.y <= -100)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Each contact is checked separately, so one collision can hit the same actor several
		// times.
		if (collision.relativeVelocity.magnitude > setup.relativeVelocityToKill)
		{
			ContactPoint[] array = collision.contacts;
			int num = 0;
			int num2 = array.Length;
			while (num < num2)
			{
				ContactPoint contactPoint;
				contactPoint = array[num];
				Debug.Log(RuntimeServices.op_Addition("Vehicle Hit: ", contactPoint.otherCollider.gameObject.name));
				// A target needs a name other than the excluded one, the "Actors" tag and a
				// Damager component.
				if (contactPoint.otherCollider.gameObject.name != setup.dontRunOverAnyoneNamed && contactPoint.otherCollider.gameObject.tag == "Actors" && (contactPoint.otherCollider.gameObject.GetComponent(typeof(Damager)) as Damager))
				{
					if (setup.hitAudio != null)
					{
						setup.hitAudio.Play();
					}
					Damager damager;
					damager = contactPoint.otherCollider.gameObject.GetComponent(typeof(Damager)) as Damager;
					damager.Hit(1000, transform, true, 100, 5, true, true, HIT_STYLE.DEFAULT, false, transform, false, 0);
				}
				num++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
