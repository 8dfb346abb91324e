/*
 * Walks the object along the waypoint transforms. Each physics step it turns toward the current
 * waypoint on the horizontal plane and moves toward it, switching to the next within
 * waypointProximity, then looping or stopping at the end. Move resumes walking and activates the
 * listed objects. An attached AudioSource fades out while stopped or while a dialog is open.
 */
using UnityEngine;

//Use this script to make enemies walk around a level along a set path
public class WaypointMovement : MonoBehaviour {
	
	[Header("Waypoints")]
	public Transform[] waypoints;
	public int index;
	public float waypointProximity = 1;

	[Header("Movement")]
	public bool move = true;
	public float speed = 2;
	public float rotateSpeed = 180;
	public bool loopAtEnd = true;
	private Transform rotHelper;
	
	[Header("Audio")]
	public bool fadeOutAudioOnDialogs = true;
	
	private AudioSource au;
	public float volume = 0.333f;
	
	[Header("Events")]
	public GameObject[] activateTheseGameObjectsOnMoveFunction = new GameObject[0];
	
	public void Move(){
		move = true;
		if(activateTheseGameObjectsOnMoveFunction !=null && activateTheseGameObjectsOnMoveFunction.Length > 0){
			foreach(GameObject go1 in activateTheseGameObjectsOnMoveFunction){
				if(go1 != null)
					go1.SetActive(true);
			}
		}
	}
	
	public void Start(){
		
		//create helper empty to help rotate
		GameObject helperObj = new GameObject("Rotation Helper");
		// The child helper only computes the facing toward the waypoint, so the object itself can
		// turn gradually.
		helperObj.transform.parent = transform;
		helperObj.transform.rotation = transform.rotation;
		helperObj.transform.position = transform.position;
		rotHelper = helperObj.transform;
		
		// Moves the object holding waypoints[0]'s parent under the scene's WayPoints group, or to
		// the scene root when that group is absent; waypoints[0] must have a parent.
		if(waypoints != null && waypoints.Length > 0 && waypoints[0] != null && GameObject.Find("Engine/Core Systems/Actors/WayPoints") != null)
			waypoints[0].parent.parent = GameObject.Find("Engine/Core Systems/Actors/WayPoints").transform;
		else if(waypoints != null && waypoints.Length > 0 && waypoints[0] != null)
			waypoints[0].parent.parent = null;
		
		if(gameObject.audio != null)
			au = gameObject.audio;
		
	}
	
	public void FixedUpdate () {
		if (waypoints != null && waypoints.Length > 0 && rotHelper != null && move == true){
		//make helper m look at next waypoint
			rotHelper.LookAt(waypoints[index]);
			// Zeroing local x and z leaves only yaw relative to this object, so the walker turns
			// but does not tilt toward higher or lower waypoints.
			Vector3 helperAngles = rotHelper.localEulerAngles;
			helperAngles.x = 0;
			rotHelper.localEulerAngles = helperAngles;
			helperAngles = rotHelper.localEulerAngles;
			helperAngles.z = 0;
			rotHelper.localEulerAngles = helperAngles;
			
			//rotate towards it and move towards it at specified speed set in editor;
		    transform.rotation = Quaternion.RotateTowards( transform.rotation, rotHelper.rotation, rotateSpeed * Time.deltaTime);
		    transform.position = Vector3.MoveTowards(transform.position, waypoints[index].position, speed * Time.deltaTime);
		    
		    //when we get proximity change waypoint goals
		    
		    if( (Vector3.Distance( transform.position, waypoints[index].position )) < waypointProximity){
		    	
		    	// With four waypoints, reaching index 3 wraps to 0 if loopAtEnd; otherwise
		    	// movement stops.
		    	if (index < waypoints.Length - 1)
			    	index++;
			    else if(loopAtEnd == true)
			    	index = 0;
			    else
			    	move = false;
		    }
		}		
		
		if(fadeOutAudioOnDialogs && au != null && au.isPlaying == true){
			// Volume moves by 1 per second toward 0.0001 when stopped or in a dialog, otherwise
			// back toward volume; the clip keeps playing either way.
			if(!move || !DialogUI.ended)
				 au.volume = Mathf.MoveTowards(au.volume, 0.0001f, Time.deltaTime);
			else if(move == true)
			
			au.volume = Mathf.MoveTowards(au.volume, volume, Time.deltaTime);
			
		}
	}
}
