/*
 * Turns the turret toward the target and fires while it is within attackRange and nothing blocks
 * the line to it. With no target assigned, Start uses the object tagged Player, and Update stays
 * idle without one.
 */
using UnityEngine;

[System.Serializable]

public class SentryGunBehaviour : MonoBehaviour {
	public float 
		attackRange = 10.0f,
		shootAngleDistance = 30.0f;
		
	public Transform 
		target;
	
	public void Start () {
		if (!target && GameObject.FindWithTag ("Player"))
			target = GameObject.FindWithTag ("Player").transform;
		}
		
	public void Update () {
		if (!target)
			return;
		
		if (!CanSeeTarget())
			return;
		// Rotate towards the target
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (new Vector3(target.position.x - transform.position.x , 0, target.position.z  - transform.position.z)), Time.deltaTime * 2.0f);
		Vector3 targetDir = target.position - transform.position;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Fires while the 3D angle between the barrel and the target, height included, is under
		// shootAngleDistance, not only once fully aligned.
		if(Vector3.Angle(forward, targetDir) < shootAngleDistance)
		   fire();	
		}
		
	public bool CanSeeTarget () {
		if (Vector3.Distance (transform.position, target.position) > attackRange)
			return false;
			
		RaycastHit hit = new RaycastHit ();
		
		// Visible only if the first collider hit along the line belongs to the target itself. Any
		// other collider in between blocks it.
		if (Physics.Linecast(transform.position, target.position, out hit))
			return (hit.transform == target);
			
		return false;
		}
		
		
	public void fire()
	{
	print("bang");
	}
}
