/*
 * Each frame adds scroll-wheel input and the change in two-finger spread to CamMode.com.distance,
 * clamped to minDistance..maxDistance.
 */
using UnityEngine;
using System;

// Zooms the player camera (CamMode.distance) with the mouse wheel or a two-finger pinch.
[Serializable]
public class ZoomCamera : MonoBehaviour {
	[NonSerialized]
	public static ZoomCamera com;
	public float minDistance = 3;
	public float maxDistance = 10;
	public float wheelSpeed = 5;
	public float pinchSpeed = 0.02f;
	private float lastPinch;

	public virtual void Awake () {
		com = this;
	}

	public virtual void Update () {
		if (CamMode.com == null) return;
		float zoom = -Input.GetAxis("Mouse ScrollWheel") * wheelSpeed;
		if (Joystick.ApplyingZoom && Input.touchCount >= 2) {
			float pinch = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			// lastPinch 0 marks a pinch's first frame, so it causes no jump; spreading 100 pixels
			// with pinchSpeed 0.02 lowers distance by 2.
			if (lastPinch > 0) zoom -= (pinch - lastPinch) * pinchSpeed;
			lastPinch = pinch;
		} else lastPinch = 0;
		CamMode.com.distance = Mathf.Clamp(CamMode.com.distance + zoom, minDistance, maxDistance);
	}
}
