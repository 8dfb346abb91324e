/*
 * Drops or raises the barrier to destinationY at speed units per second after CloseBarrier is
 * called, playing clip if both an AudioSource and clip are present. The object then destroys
 * itself once it reaches that height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class BarrierControl : MonoBehaviour {
	public float
		speed = 1;
	
	public AudioClip 
		clip;
	
	private float
		originalY;
		
	public float
		destinationY;
	
	public void Awake () {
		originalY = transform.position.y;
	}
	
	public void CloseBarrier () {
		Debug.Log ("BARRIER CONTROL - Toggle Door Triggered!");
		
		if (audio && clip) {
			audio.clip = clip;
			audio.Play ();
		}
		
		StartCoroutine ("CloseBarrierRoutine");
		}
		
	public IEnumerator CloseBarrierRoutine () {
		
		// The exact comparison ends the loop because MoveTowards lands exactly on the target. For
		// example, y 5 → 0 at speed 1 takes about 5 s.
		while (transform.position.y != destinationY) {
			Vector3 position = transform.position;
			position.y = Mathf.MoveTowards (transform.position.y, destinationY, Time.deltaTime * speed);
			transform.position = position;
			yield return null;
			}
		
		Destroy (gameObject);
		}
	}
