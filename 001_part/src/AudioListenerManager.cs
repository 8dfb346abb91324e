using UnityEngine;

//This script keeps the audioListener on the vehicle Camera or the player

public class AudioListenerManager : MonoBehaviour {

	private Transform thePlayer;  //this will be attached to the Audiolistener After finding it in awake
	public Transform theTarget;	//if you call otherTransform.GetComponent(AudioListenerManager).theTarget = yourTransform,
								//then the audiolistener will switch to this object
	
	public static AudioListenerManager com;

	//audio listener references
	public AudioListener listener;
	
	public static Transform currentlyFollowing;
	
	public void Awake(){
		com = this;
		
		if(GetComponent(typeof(AudioListener)) != null)
			listener = (AudioListener)GetComponent(typeof(AudioListener));
			
		if(GameObject.Find("Player") != null){
			thePlayer = GameObject.Find("Player").transform;
			currentlyFollowing = thePlayer;
		}
	}	

	public void FixedUpdate () {
		
		if(thePlayer == null && GameObject.Find("Player") != null){
			thePlayer = GameObject.Find("Player").transform;
			currentlyFollowing = thePlayer;
		}
			
			
		if(theTarget != null){
			transform.position = theTarget.transform.position;
			transform.rotation = theTarget.transform.rotation;
			currentlyFollowing = theTarget;
		}		
		else if(thePlayer != null){
			transform.position = thePlayer.transform.position;	
			
			if(Camera.main != null)
				transform.rotation = Camera.main.transform.rotation;
			else
				transform.rotation = thePlayer.transform.rotation;
				
			currentlyFollowing = thePlayer;
		}
			
	}
}
