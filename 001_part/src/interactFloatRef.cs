/*
 * Wraps a single float in a class, so it can be shared by reference.
 */
using UnityEngine;

[System.Serializable]
public class interactFloatRef {

	public float value;
	
}
