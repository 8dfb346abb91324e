/*
 * Slides two doors apart while anything is inside this trigger and back once something leaves.
 * door1 moves 2 units toward -x and door2 moves 2 units toward +x from their starting positions.
 * Each frame, Update eases every door a fraction of the remaining gap toward its target.
 */
using UnityEngine;

[System.Serializable]

public class SlidingDoors : MonoBehaviour{
	
public GameObject door1;
public GameObject door2;
public int doorcontroller;

public float left;
public float right;
public float left2;
public float right2;


public void Start () {
	doorcontroller = 0;
	// The closed targets are the start positions, and the open targets are 2 units out in opposite
	// directions.
	left = door1.transform.position.x-2;
    right = door1.transform.position.x;
    left2 = door2.transform.position.x+2;
    right2 = door2.transform.position.x;
	}
	
	public void Update () {
		if(doorcontroller==1)
		{
            // Lerp by deltaTime*3 covers about 5% of the gap per frame at 60 fps, so doors slow as
            // they near the target and approach it without a hard stop.
            door1.transform.position = Vector3.Lerp(door1.transform.position, new Vector3(left, door1.transform.position.y, door1.transform.position.z), Time.deltaTime * 3);
		    door2.transform.position = Vector3.Lerp(door2.transform.position, new Vector3(left2, door2.transform.position.y, door2.transform.position.z), Time.deltaTime * 3);
		}
		if(doorcontroller==0)
		{
			door1.transform.position = Vector3.Lerp(door1.transform.position, new Vector3(right, door1.transform.position.y, door1.transform.position.z), Time.deltaTime * 3);
		    door2.transform.position = Vector3.Lerp(door2.transform.position, new Vector3(right2, door2.transform.position.y, door2.transform.position.z), Time.deltaTime * 3);
		}

}

	public void OnTriggerEnter (Collider other) {
		doorcontroller=1;

	}
	
	public void OnTriggerExit (Collider other) {
		doorcontroller=0;

	}
}
