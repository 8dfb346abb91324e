using UnityEngine;
using System;

// The FOLLOW camera (on the CamMode rig): it swings round behind the player. While the camera is being
// turned (touch stick or look axis) it stays put and the player turns to it (CameraRelativeControl).
[Serializable]
public class AutoFollowCam : MonoBehaviour {
	[NonSerialized]
	public static AutoFollowCam com;
	[NonSerialized]
	public static bool on;
	[NonSerialized]
	public static float movingCameraCounter;
	[NonSerialized]
	public float usedLookCamTimer;
	public float followSpeed = 90;
	public float lookSpeed = 120;
	public float holdTime = 0.5f;

	public virtual void Awake () {
		com = this;
		on = false;
		movingCameraCounter = 0;
	}

	public virtual void OnDisable () {
		on = false;
	}

	public virtual void LateUpdate () {
		on = CamMode.com != null && CamMode.com.current == PB_CAM_STYLE.FOLLOW;
		if (!on) return;
		if (Joystick.movingCamera) movingCameraCounter = holdTime;
		else if (movingCameraCounter > 0) movingCameraCounter -= Time.deltaTime;
		float look = cInput.GetAxis("Mouse Look X") + cInput.GetAxis("Joystick Look X");
		if (look != 0) {
			transform.Rotate(0, look * lookSpeed * Time.deltaTime, 0, Space.World);
			usedLookCamTimer = holdTime;
		} else if (usedLookCamTimer > 0) usedLookCamTimer -= Time.deltaTime;
		if (movingCameraCounter <= 0 && usedLookCamTimer <= 0 && PlayerController.pc != null) {
			Vector3 angles = transform.eulerAngles;
			angles.y = Mathf.MoveTowardsAngle(angles.y, PlayerController.pc.transform.eulerAngles.y, followSpeed * Time.deltaTime);
			transform.eulerAngles = angles;
		}
	}
}
