/*
 * Turns the object smoothly toward a new random orientation chosen every rotateEverySecond
 * seconds.
 */
using UnityEngine;

public class randomRotate : MonoBehaviour {
	private Quaternion rotTarget;
	public float rotateEverySecond=1;

	//Use this for initialization
	void Start () {
		randomRot();
		InvokeRepeating("randomRot", 0, rotateEverySecond);
	}
	
	//Update is called once per frame
	void Update () {
		// The blend factor grows with play time: at 10 s with a 0.02 s frame it is 0.2, so turning
		// speeds up the longer the scene runs.
		transform.rotation = Quaternion.Lerp(transform.rotation, rotTarget, Time.time * Time.deltaTime);
	}
	
	void randomRot () {
		rotTarget = Random.rotation;		
	}
}
