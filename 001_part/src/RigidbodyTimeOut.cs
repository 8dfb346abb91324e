/*
 * Once isActive, waits timeOut seconds, then zeroes the motion of each non-kinematic child
 * rigidbody. On the next physics step it makes all child rigidbodies kinematic, turns off their
 * collisions and colliders, and removes itself.
 */
using UnityEngine;

//Use this script to all Rigidbodies on a prefab and their iteration.

public class RigidbodyTimeOut : MonoBehaviour {

	public bool isActive;
	public float timeOut;
	public Transform[] children;
	
	private bool cleanUp;
	
	public void FixedUpdate(){
		if (isActive && !cleanUp){
			if (timeOut > 0){
				// Counts down by the physics step; for example 2 with a 0.02 step fires after 100
				// steps.
				timeOut -= Time.deltaTime;
			}
			else{
				for (int i = 0; i < children.Length; i++){
					//if not destroyed
					if (children[i].GetComponent(typeof(Rigidbody)) != null)
							
							if(!children[i].rigidbody.isKinematic){
								children[i].rigidbody.velocity = Vector3.zero;
								children[i].rigidbody.angularVelocity = Vector3.zero;
							}
				}
				cleanUp = true;
			}			
		}		
		else if(cleanUp){
			for (int i = 0; i < children.Length; i++){
				//if not destroyed
				if (children[i].GetComponent(typeof(Rigidbody)) != null){
							children[i].rigidbody.velocity = Vector3.zero;
							children[i].rigidbody.angularVelocity = Vector3.zero;
							children[i].rigidbody.isKinematic = true;
							children[i].rigidbody.detectCollisions = false;
				}
				if (children[i].GetComponent(typeof(Collider)) != null)
							children[i].collider.enabled = false;
				
			}
			Destroy(this);
		}
	}
}
