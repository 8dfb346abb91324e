/*
 * Moves the object at speed units per second along direction, taken in the object's own axes but
 * ignoring its roll.
 */
using UnityEngine;

public class constantMovement : MonoBehaviour {
	public float speed = 1;
	public Vector3 direction;

	void Update() {
		// Undo our Z rotation
		float z = transform.localRotation.eulerAngles.z;
		Quaternion rot = transform.localRotation;
		Vector3 euler = rot.eulerAngles;
		euler.z = 0;
		rot.eulerAngles = euler;
		transform.localRotation = rot;

		transform.position = transform.position + transform.TransformDirection(direction) * speed * Time.deltaTime;

		rot = transform.localRotation;
		euler = rot.eulerAngles;
		euler.z = z;
		rot.eulerAngles = euler;
		transform.localRotation = rot;
	}
}
