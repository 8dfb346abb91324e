using UnityEngine;
using System;

// The player's aim: it takes the main camera's pitch and yaw, so the gun pose (its eulerAngles.x) and
// the bullets (they look at playerBulletTarget, a point ahead of it) follow the crosshair.
[Serializable]
public class AnimationAimHelper : MonoBehaviour {
	[NonSerialized]
	public static AnimationAimHelper com;
	public Transform playerBulletTarget;

	public virtual void Awake () {
		com = this;
	}

	public virtual void LateUpdate () {
		if (Camera.main != null) transform.rotation = Camera.main.transform.rotation;
	}
}
