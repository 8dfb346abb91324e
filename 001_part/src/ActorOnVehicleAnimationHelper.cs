// Helps manage actor animations, positions and SFX whenever he is on a vehicle

using UnityEngine;

/// <summary>
/// One transform to which the override animation is limited, with or without its children.
/// </summary>
[System.Serializable]
public class MixingTransforms {
	public Transform mixTransform;
	public bool mixTransformRecursive = true;
}

/// <summary>
/// Maps vehicle speed to engine pitch: idlePitch at rest and maxPitch at maxVelocity or faster.
/// </summary>
[System.Serializable]
public class VehicleEngineAudioPitch {
	
	public float idlePitch = 0.5f;
	public float maxPitch = 1.0f;
	public float maxVelocity = 6;
	public float lerpSpeed = 0.15f;
}

[System.Serializable]
[RequireComponent(typeof(Animation))]
public class ActorOnVehicleAnimationHelper : MonoBehaviour {
	
	private Animation anim;
	public bool doAnimationOverrides = false;
	public string constantAnimationOverrideName = "Raider_BikeIdle";
	public int animLayer = 100;
	
	// Mixing Transforms
	public MixingTransforms[] mixingTransforms = new MixingTransforms[0];
	
	// Artificial Intelligence
	public AI_ActorController ai;
	
	// Positioning
	private Rigidbody rb;
	private float velocity = 0;
	public Transform vehicleParentOffset;
	public Transform vehicleTransform;
	
	// Colliders
	public Collider[] vehicleColliders = new Collider[0];
	
	// Wheels
	public Transform[] vehicleWheels;
	public Vector3 vehicleWheelRotationAngle = new Vector3(0,1,0);
	
	// Audio
	public AudioSource audiosource;
	public AudioClip audioLoop;
	public AudioClip audioCrash;
	public VehicleEngineAudioPitch pitchController = new VehicleEngineAudioPitch();
	public float vehicleEngineVolume = 0.666f;
	private float destinationPitch = 1;

	public virtual void Start ()
	{
		if(GetComponent(typeof(Animation)) != null)
		{
			anim = (Animation)GetComponent(typeof(Animation));
		}
		
		// The parent's rigidbody supplies the speed used for the wheels and the engine pitch.
		if(transform.parent.rigidbody != null)
		rb = transform.parent.rigidbody;
		
		
		if(anim != null && doAnimationOverrides)
		{
			// The override animation goes on its own layer and, when mixing transforms are given,
			// affects only those transforms.
			anim[constantAnimationOverrideName].layer = animLayer;
			
			if(mixingTransforms != null && mixingTransforms.Length > 0)
			{
				foreach(MixingTransforms mt in mixingTransforms)
				{
					if(mt != null && mt.mixTransform != null)
					anim[constantAnimationOverrideName].AddMixingTransform(mt.mixTransform, mt.mixTransformRecursive);
				}
			}

			anim.Play (constantAnimationOverrideName);
		}
	}
	
	public virtual void OnEnable ()
	{
		
		// While ridden, the vehicle is parented to the offset, its colliders are disabled and its
		// rigidbodies made kinematic, so it follows the actor without physics.
		if(vehicleTransform != null && vehicleParentOffset != null)
		vehicleTransform.parent = vehicleParentOffset;
		
		if(vehicleColliders != null && vehicleColliders.Length > 0)
		{
			foreach(Collider c in vehicleColliders)
			{
				if(c != null)
				c.enabled = false;
				
				if(c != null && c.gameObject.rigidbody != null)
				{
					c.gameObject.rigidbody.isKinematic = true;
					c.gameObject.rigidbody.useGravity = false;
				}
			}
		}
	
		if(vehicleTransform != null)
		{
			vehicleTransform.localPosition = Vector3.zero;
			vehicleTransform.localRotation =  Quaternion.identity;
		}
		
		if(audiosource != null && audioLoop != null)
		{
			audiosource.loop = true;
			audiosource.clip = audioLoop;
			audiosource.volume = vehicleEngineVolume;
			audiosource.Play ();
		}
		
		// Polls for death every 0.333 seconds; OnDisable cancels this.
		InvokeRepeating("CheckIfDead", 0.333f, 0.333f);
	}
	
	public virtual void OnDisable ()
	{
		CancelInvoke ();
	}
	
	public virtual void OnDestroy ()
	{
		// The vehicle object is destroyed along with this component, even after it has been
		// detached.
		if(vehicleTransform != null)
		Destroy (vehicleTransform.gameObject);
	}
	
	public virtual void CheckIfDead ()
	{
		// The parent check makes the crash run once: after detaching, the parent is null and later
		// polls do nothing.
		if(ai != null && ai.stats.health <= 0 && vehicleTransform != null && vehicleTransform.parent != null)
		{
			vehicleTransform.parent = null;
			
			if(vehicleColliders != null && vehicleColliders.Length > 0)
			{
				foreach(Collider c in vehicleColliders)
				{
					if(c != null)
					c.enabled = true;
					
					if(c != null && c.gameObject.rigidbody != null)
					{
						c.gameObject.rigidbody.isKinematic = false;
						c.gameObject.rigidbody.useGravity = true;
						// A small impulse starts the freed vehicle pieces moving.
						c.gameObject.rigidbody.AddForce(new Vector3(0.35f,0.35f,0.35f), ForceMode.Impulse);
					}
				}
			}
			
			if(audiosource != null && audioCrash != null)
			{
				audiosource.loop = false;
				audiosource.clip = audioCrash;
				audiosource.volume = 1;
				audiosource.Play ();
			}
		}
	}
	
	public virtual void FixedUpdate ()
	{
		
		if(rb != null)
		{
			velocity = rb.velocity.magnitude;
			
			if(rb.velocity.magnitude > 0)
			{
				if(vehicleWheels != null && vehicleWheels.Length > 0)
				{
					foreach(Transform vw in vehicleWheels)
					{
						// Each fixed step rotates the wheel by vehicleWheelRotationAngle times the
						// speed, in degrees.
						if(vw != null)
						vw.Rotate(vehicleWheelRotationAngle * velocity);
					}
				}
			}
			
			// Pitch is driven only while the engine loop plays; after the crash clip takes over,
			// the pitch stays at its last value.
			if(audiosource != null && audiosource.isPlaying && audiosource.clip == audioLoop)
			{
                // Example with the defaults: speed 3 gives 0.5 + 3 × (0.5 / 6) = 0.75, and speed
                // 10 is clamped to 6, giving 1.0. The lerp then closes 15% of the gap each fixed
                // step.
                destinationPitch = pitchController.idlePitch + Mathf.Clamp(velocity, 0, pitchController.maxVelocity) * ((pitchController.maxPitch - pitchController.idlePitch) / pitchController.maxVelocity);
                audiosource.pitch = Mathf.Lerp(audiosource.pitch, destinationPitch, pitchController.lerpSpeed);
			}
		}
	}
}
