/*
 * Moves a rigidbody actor by velocity change on the XZ plane, with rotation frozen and a random
 * mass between 2 and 3. Each call to Move runs StuckDetection and then GroundFixer, and it applies
 * the requested velocity only when neither of them took over that call; StepOffset then pushes the
 * body up over low obstacles.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody), typeof(CapsuleCollider))]
public class ActorCharacterController : MonoBehaviour {

	[Header ("Movement")]

	private float gravity = 10.0f;
	private float maxVelocityChange = 10.0f;

	[Header ("Step Offset")]
	public float stepOffset = 0.4f;
	public float stepRay = 1;
	public int stepForce = 30;
	public LayerMask stepOffsetMask;
	
	[Header ("Ground Fixer")]
	public float groundFixerOffset = 0.01f;
	public bool grounded;
	public RaycastHit hit;
	
	[Header ("Stuck Detection")] 
	public Vector3 lastPosition;
	public float timeStuck = 0;
	public float stuckDetectionTime = 4;
	
	
	public virtual void Start ()
	{
		if(rigidbody != null)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			rigidbody.useGravity = true;
			rigidbody.mass = 2 + Random.Range(0.0f,100.0f) / 100;
		}
		
		grounded = false;
		// This overrides any stepOffsetMask value set in the inspector.
		stepOffsetMask = 459264;
		lastPosition = transform.position;
	}
	
	public virtual void StepOffset ()
	{
		// Pushes up only when a ray just above the feet hits something within stepRay and a ray at
		// stepOffset height does not, so the obstacle is lower than stepOffset.
		if(collider && collider.enabled && Physics.Raycast(transform.position + new Vector3(0,0.01f,0), transform.TransformDirection(Vector3.forward), stepRay, stepOffsetMask) && !Physics.Raycast(transform.position + new Vector3(0,stepOffset,0), transform.TransformDirection(Vector3.forward), stepRay, stepOffsetMask))
		{
			rigidbody.AddForce(Vector3.up * stepForce);
		}
	}
	
	public virtual void Move (Vector3 dir)
	{
		if(!StuckDetection () && !GroundFixer ())
		{
			grounded = true;
			Vector3 velocity = rigidbody.velocity;
			// Example: dir (5,0,0) with velocity (-8,0,0) gives 13 on x, clamped to 10; y is
			// zeroed so that gravity alone drives vertical motion.
			Vector3 velocityChange = (dir - velocity);
			velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
			velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);

			velocityChange.y = 0;

			rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
			StepOffset();
		}
	}
	
	public virtual bool StuckDetection ()
	{
		// Less than 0.02 units of movement since the last call counts as stuck; after
		// stuckDetectionTime the body is lifted 0.05 and Move is skipped.
		if(Vector3.Distance(lastPosition, transform.position) < 0.02f)
		timeStuck += Time.deltaTime;
		else
		timeStuck = 0;
		
		lastPosition = transform.position;
		
		if(timeStuck >= stuckDetectionTime)
		{
			float tpos = transform.position.y + 0.05f;
			Vector3 girl = transform.position;
			girl.y = tpos;
			transform.position = girl;
			timeStuck = 0;
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public virtual bool GroundFixer ()
	{
		if(collider && collider.enabled && Physics.Linecast (transform.position + new Vector3(0,groundFixerOffset,0), transform.position + new Vector3(0,groundFixerOffset,0)  + new Vector3(0,-1000,0), out hit, stepOffsetMask))
		{
			// Ground farther below than stepOffset means the actor is airborne, so it is pulled
			// down and pushed backward, and Move is skipped.
			if(hit.distance > stepOffset)
			{
				grounded = false;
				rigidbody.MovePosition (rigidbody.position + new Vector3(0,-hit.distance,0) * Time.deltaTime);
				rigidbody.AddForce(-transform.forward * rigidbody.mass);
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	public virtual void Stop ()
	{
		if(!rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
