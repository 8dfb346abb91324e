/*
 * Gives the object a random starting rotation scaled per axis by rotation, then moves it along its
 * local axis at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour {

	public Vector3 rotation = Vector3.forward;

	public Vector3 axis = Vector3.forward;
	public float speed = 30.0f;

	public bool gravity = false;
	private Vector3 dir;

	void Start ()
	{
		dir = new Vector3(Random.Range(0.0F, 360.0F), Random.Range(0.0F, 360.0F), Random.Range(0.0F, 360.0F));
	 	dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	void Update () {

		transform.Translate(axis* speed * Time.deltaTime,Space.Self);

	}
}
