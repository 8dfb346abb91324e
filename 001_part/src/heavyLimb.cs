/*
 * Makes the listed limbs lag behind their animation so they swing as if heavy.
 */
using UnityEngine;

public class heavyLimb : MonoBehaviour {
	public Transform[] limbs;
	private Quaternion[] rotations;
	private Quaternion[] animationRotations;
	public float heavyness = 1;

	// Use this for initialization
	void Start() {
		// The arrays are sized once, so the limbs array must not change length after Start.
		rotations = new Quaternion[limbs.Length];
		animationRotations = new Quaternion[limbs.Length];
		for(int i=0; i < limbs.Length; i++) {
			rotations[i] = limbs[i].localRotation;
			animationRotations[i] = limbs[i].localRotation;
		}
	}

	// Update is called once per frame
	void Update() {
		//Only update rotaions when seen
		if (renderer.enabled) {
			heavyness = Mathf.Max(heavyness, 0.01f); //division crashes with 0!
			for(int i=0; i < limbs.Length; i++) {
				// Puts back the animated pose saved in LateUpdate and eases the lagging rotation
				// toward it. With heavyness 0.5 and 0.02 s frames, each frame closes 4% of the
				// gap.
				limbs[i].localRotation = animationRotations[i];
				rotations[i] = Quaternion.Slerp(rotations[i], limbs[i].localRotation, Time.deltaTime / heavyness);
			}
		}
	}

	// LateUpdate is called once per frame after update
	void LateUpdate() {
		//Only update rotaions when seen
		if (renderer.enabled) {
			for(int i=0; i < limbs.Length; i++) {
				// Runs after animation: saves the fresh animated pose, then shows the lagged
				// rotation instead.
				animationRotations[i] = limbs[i].localRotation;
				limbs[i].localRotation = rotations[i];
			}
		}
	}
}
