/*
 * Raises door1 by 3 units or lowers it back to its start height each time ToggleDoor is called.
 * Update eases the door toward whichever height the state selects, and a sound plays if a clip is
 * assigned. The optional prefab and dialog fire only on the first toggle. MakeSureDoorIsOpen and
 * MakeSureDoorIsClosed set the state directly, without the clips, prefab or dialog.
 */
using UnityEngine;

[System.Serializable]

public class DoorControl : MonoBehaviour{
	
	public GameObject door1;
	public int doorcontroller;
	public float up;
	public float down;
	public float speed = 3;

	public AudioClip openClip, closeClip;

	public GameObject createGameObjectOnFirstTrigger;
	public DialogController playDialogOnFirstTrigger;
	
	public void Start () {
		doorcontroller = 0;
		// Open height is 3 above the start, and closed height is the start.
		up = door1.transform.position.y+3;
	    down = door1.transform.position.y;
		}
	
	public void ToggleDoor () {
		// 0 means closed and 1 means open. Each call flips the state, and Update moves the door.
		if (doorcontroller == 0) {
			doorcontroller = 1;
			
			if (openClip) {
				audio.clip = openClip;
				audio.Play ();
				}
				
			} else {
			doorcontroller = 0;
			
			if (closeClip) {
				audio.clip = closeClip;
				audio.Play ();
				}
			}
		
		if (createGameObjectOnFirstTrigger) {
			Instantiate (createGameObjectOnFirstTrigger);
			// Clearing the field makes this a one-time spawn. Later toggles find it empty.
			createGameObjectOnFirstTrigger = null;
			}
		
		if (playDialogOnFirstTrigger) {
			playDialogOnFirstTrigger.Play ();
			playDialogOnFirstTrigger = null;
			}
		}

	public void MakeSureDoorIsClosed () {
		doorcontroller = 0;
		}

	public void MakeSureDoorIsOpen () {
		doorcontroller = 1;
		}
		
	public void Update () {
		if(doorcontroller==1)
		{
		    // Easing by deltaTime*speed moves the door a fraction of the remaining gap each frame,
		    // so it slows near up or down.
		    door1.transform.position = Vector3.Lerp(door1.transform.position, new Vector3(door1.transform.position.x, up, door1.transform.position.z), Time.deltaTime * speed);
		}
		if(doorcontroller==0)
		{
		    door1.transform.position = Vector3.Lerp(door1.transform.position, new Vector3(door1.transform.position.x, down, door1.transform.position.z), Time.deltaTime * speed);
		}
	}
}
