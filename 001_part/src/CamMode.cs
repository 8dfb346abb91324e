using UnityEngine;
using System;

// The player camera rig (on "CameraPivot", mainCamera its child). It keeps the rig on the player and the
// camera `distance` behind it; THIRDPERSON is turned by CameraRelativeControl, FOLLOW by AutoFollowCam,
// ISO looks down from a fixed corner and FPS looks from the head. Entering ISO hides what IsoCamScene
// lists, leaving it shows them again. It starts in the saved CAMERA_CONTROL_MODE and saves each change.
[Serializable]
public class CamMode : MonoBehaviour {
	[NonSerialized]
	public static CamMode com;
	public PB_CAM_STYLE current = PB_CAM_STYLE.THIRDPERSON;
	public Transform mainCamera;
	public float height = 1.5f;
	public float distance = 6;
	public Vector3 isoAngles = new Vector3(50, 225, 0);
	private Transform target;
	private bool styleSet;
	private PB_CAM_STYLE style;

	public virtual void Awake () {
		com = this;
		if (PlayerPrefs.HasKey("CAMERA_CONTROL_MODE")) current = (PB_CAM_STYLE)PlayerPrefs.GetInt("CAMERA_CONTROL_MODE");
	}

	public virtual void LateUpdate () {
		if (!styleSet || style != current) SetStyle();
		if (target == null) {
			if (GameObject.Find("Player") == null) return;
			target = GameObject.Find("Player").transform;
		}
		transform.position = target.position + new Vector3(0, height, 0);
		if (current == PB_CAM_STYLE.ISO) transform.rotation = Quaternion.Euler(isoAngles);
		else if (current == PB_CAM_STYLE.FPS) transform.rotation = target.rotation;
		if (mainCamera != null && mainCamera.parent == transform) {
			mainCamera.localPosition = new Vector3(0, 0, (current == PB_CAM_STYLE.FPS) ? 0 : -distance);
			mainCamera.localRotation = Quaternion.identity;
		}
	}

	public virtual void SetStyle () {
		if (IsoCamScene.com != null) {
			if (current == PB_CAM_STYLE.ISO && (!styleSet || style != PB_CAM_STYLE.ISO)) IsoCamScene.com.StartCoroutine(IsoCamScene.com.Hide());
			else if (styleSet && style == PB_CAM_STYLE.ISO && current != PB_CAM_STYLE.ISO) IsoCamScene.com.StartCoroutine(IsoCamScene.com.Show());
		}
		styleSet = true;
		style = current;
		PlayerPrefs.SetInt("CAMERA_CONTROL_MODE", (int)current);
	}
}
