/*
 * Holds the inspector settings for an FMV camera prefab together with the controller that plays
 * them. Start applies the pause and UI settings, waits, spawns the start objects, switches cameras
 * and resolves the target through FMV_CamPoints. Update then moves the camera and advances
 * cameraFades.step through 0 (fading in), 1 (visible) and 2 (fading out), which ends in End. End
 * either hands control to a chained FMV or restores the main camera and the listener.
 */
using System;
using UnityEngine;

[Serializable]
public class fmvRefs {
	public PlayerController thePlayer;
	public Camera mainCamera;
	public Camera fmvCamera;
    public Animation fmvCamAnim;
	public GUITexture theBlack;
	public Transform newTarget;
    public FMV_Controller newFmvToTakeControl;
	public AudioListenerManager listener;
}
[Serializable]
public class fmvSetup {
	
	public float waitToStartInSeconds = 1;
	public bool pauseEngine = true;
	public bool unpauseOnEnd;
	public bool hideControlsUI;
	public bool unhideControlsUiOnEnd;
	public bool endOnBlack;
	public bool ForceEndNow;
	public bool destroyOnEnd = true;
	public bool bindAudioListener;
	public FMVObjectCreation[] createObjectsAtStart;
	public FMVObjectCreation[] createObjectsAtEnd;	
}

[Serializable]
public class fmvCameraFades {

    public bool startWithBlackFade;
	public float fadeDurationInSeconds = 3;
	/// <summary>
	/// Alpha of theBlack, from 0 (clear) to 1 (black).
	/// </summary>
	public float fadeValue = 1.0f;
	/// <summary>
	/// Fade phase: 0 fades toward clear, 1 holds, and 2 fades to black and then ends; FMV.Stop sets
	/// it to 2 directly.
	/// </summary>
	public int step;
	public bool activateNewCamera;
	
}

[Serializable]
public class fmvCameraMotion {
	public bool start;
	public bool finished;
	public bool useAnimation = true;
	public fmvCameraAnimationSetup setupAnimation;
	public bool useTarget;
	public fmvCameraTargetSetup setupTarget;
}

[Serializable]
public class fmvCameraAnimationSetup {
    public WrapMode playMode;
	public float speed = 1;
	/// <summary>
	/// When set, the clip loops whatever playMode says, and Move never marks the motion finished
	/// from the animation.
	/// </summary>
	public bool infinateLoop;
}

[Serializable]
public class fmvCameraTargetSetup {
	
	public string findTarget;
	public Transform target;
	public FMV_TARGET targetSetup;
	
	public float xTargetOffset;
	public float yTargetOffset = 1;
	public float zTargetOffset;
	
	public float xCamOffset;
	public float yCamOffset = -0.8f;
	/// <summary>
	/// With the default offsets the camera orbits 3 units from a point 1 above the target, sitting
	/// 0.8 below that point.
	/// </summary>
	public float zCamOffset = -3;
	
	public bool autoRotate = true;
	public float rotateSpeed = 5;
	/// <summary>
	/// Counts down in Move only while useTarget is set and infiniteLoop is off; reaching zero
	/// finishes the motion.
	/// </summary>
	public float timeLeftInSecs = 10;
	public bool infiniteLoop;

}
[Serializable]
public class FMVObjectCreation {
	public GameObject createObject;
	public Transform createLocation;
	/// <summary>
	/// Used only when createLocation is empty; with neither, the object spawns at the prefab's own
	/// position and rotation.
	/// </summary>
	public string findGameObjectLocation;
}

// An in-engine cut-scene camera (the "FMV" prefabs). After waitToStartInSeconds it fades in from black,
// runs its camera animation or circles its target, then fades to black and ends (FMV.Stop sets step 2).
// While it runs FMV.playing is set and, with bindAudioListener, the audio listener follows its camera.
[Serializable]
public class FMV_Controller : MonoBehaviour {
	public fmvRefs refs;
	public fmvSetup setup;
	public fmvCameraFades cameraFades;
	public fmvCameraMotion motion;
	public bool endAsap;
	private float angle;
	private bool ended;

	public virtual System.Collections.IEnumerator Start () {
		FMV.playing = true;
		if (refs.mainCamera == null) refs.mainCamera = Camera.main;
		if (refs.listener == null) refs.listener = AudioListenerManager.com;
		if (setup.bindAudioListener && refs.listener != null && refs.fmvCamera != null) refs.listener.theTarget = refs.fmvCamera.transform;
		if (setup.pauseEngine) Engine.pauseGame = true;
		if (setup.hideControlsUI && JoysticksAndButtons.com != null) JoysticksAndButtons.com.gameObject.SetActive(false);
		// Without a black start the fade begins fully clear, so step 0 moves to 1 on the first
		// Update after motion starts.
		if (!cameraFades.startWithBlackFade) cameraFades.fadeValue = 0;
		SetBlack();
		// endAsap skips the wait so that a stopped FMV ends at once.
		if (!endAsap) yield return new WaitForSeconds(setup.waitToStartInSeconds);
		// End may have run during the wait, and in that case nothing further starts.
		if (ended) yield break;
		Create(setup.createObjectsAtStart);
		if (cameraFades.activateNewCamera) UseFmvCamera(true);
		fmvCameraTargetSetup t = motion.setupTarget;
		if (t.target == null && t.findTarget != string.Empty && GameObject.Find(t.findTarget) != null) t.target = GameObject.Find(t.findTarget).transform;
		if (t.target != null) {
			t.target = CamPoint(t.target, t.targetSetup);
			// The orbit begins at the target's facing, so with a negative zCamOffset the camera
			// starts behind the aim point.
			angle = t.target.eulerAngles.y;
		}
		if (motion.useAnimation && refs.fmvCamAnim != null && refs.fmvCamAnim.clip != null) {
			AnimationState state = refs.fmvCamAnim[refs.fmvCamAnim.clip.name];
			state.wrapMode = motion.setupAnimation.infinateLoop ? WrapMode.Loop : motion.setupAnimation.playMode;
			state.speed = motion.setupAnimation.speed;
			refs.fmvCamAnim.Play();
		}
		// Both Move and the fade-in wait for this flag, so neither runs during the start delay.
		motion.start = true;
	}

	public virtual void Update () {
		if (ended) return;
		if (setup.ForceEndNow) endAsap = true;
		if (endAsap) cameraFades.step = 2;
		// Camera movement stops once fading out has begun.
		if (motion.start && cameraFades.step < 2) Move();
		// Each frame's fade step is deltaTime divided by the duration, with the duration floored
		// at 0.01 s; at 3 s and 60 fps each frame moves 1/180.
		float fade = Time.deltaTime / Mathf.Max(cameraFades.fadeDurationInSeconds, 0.01f);
		if (cameraFades.step == 0 && motion.start) {
			cameraFades.fadeValue = Mathf.MoveTowards(cameraFades.fadeValue, 0, fade);
			if (cameraFades.fadeValue <= 0) cameraFades.step = 1;
		} else if (cameraFades.step == 2) {
			// A forced end snaps straight to black instead of fading.
			cameraFades.fadeValue = endAsap ? 1 : Mathf.MoveTowards(cameraFades.fadeValue, 1, fade);
			if (cameraFades.fadeValue >= 1) End();
		}
		SetBlack();
	}

	public virtual void Move () {
		fmvCameraTargetSetup t = motion.setupTarget;
		// A finished non-looping animation ends the scene even if the target timer still has time
		// left.
		if (motion.useAnimation && refs.fmvCamAnim != null && !motion.setupAnimation.infinateLoop && !refs.fmvCamAnim.isPlaying) motion.finished = true;
		if (motion.useTarget && t.target != null && refs.fmvCamera != null) {
			if (t.autoRotate) angle += t.rotateSpeed * Time.deltaTime;
			Vector3 look = t.target.position + new Vector3(t.xTargetOffset, t.yTargetOffset, t.zTargetOffset);
			// The camera offset is rotated about the vertical axis by angle and added to the look
			// point, which makes the camera circle the target as angle grows.
			refs.fmvCamera.transform.position = look + Quaternion.Euler(0, angle, 0) * new Vector3(t.xCamOffset, t.yCamOffset, t.zCamOffset);
			refs.fmvCamera.transform.LookAt(look);
		}
		if (motion.useTarget && !t.infiniteLoop) {
			t.timeLeftInSecs -= Time.deltaTime;
			if (t.timeLeftInSecs <= 0) motion.finished = true;
		}
		if (motion.finished) cameraFades.step = 2;
	}

	public virtual void End () {
		ended = true;
		motion.finished = true;
		Create(setup.createObjectsAtEnd);
		// When chaining, the cameras, the listener and FMV.playing are left as they are for the
		// next FMV, whose activation runs its Start.
		if (refs.newFmvToTakeControl != null) {
			if (refs.fmvCamera != null) refs.fmvCamera.enabled = false;
			if (refs.newTarget != null) refs.newFmvToTakeControl.motion.setupTarget.target = refs.newTarget;
			refs.newFmvToTakeControl.gameObject.SetActive(true);
		} else {
			if (cameraFades.activateNewCamera) UseFmvCamera(false);
			if (setup.bindAudioListener && refs.listener != null) refs.listener.theTarget = null;
			FMV.playing = false;
		}
		if (setup.unpauseOnEnd) Engine.pauseGame = false;
		if (setup.unhideControlsUiOnEnd && JoysticksAndButtons.com != null) JoysticksAndButtons.com.gameObject.SetActive(true);
		// Unless endOnBlack is set, the overlay is cleared here so gameplay resumes visible.
		if (!setup.endOnBlack) {
			cameraFades.fadeValue = 0;
			SetBlack();
		}
		if (setup.destroyOnEnd) Destroy(gameObject);
	}

	private void UseFmvCamera (bool on) {
		if (refs.fmvCamera != null) refs.fmvCamera.enabled = on;
		if (refs.mainCamera != null) refs.mainCamera.enabled = !on;
	}

	private void SetBlack () {
		if (refs.theBlack == null) return;
		Color c = refs.theBlack.color;
		c.a = cameraFades.fadeValue;
		refs.theBlack.color = c;
		// The overlay is disabled at zero alpha, so a fully clear overlay is not drawn.
		refs.theBlack.enabled = cameraFades.fadeValue > 0;
	}

	private Transform CamPoint (Transform target, FMV_TARGET point) {
		FMV_CamPoints cp = (FMV_CamPoints)target.GetComponent(typeof(FMV_CamPoints));
		if (cp == null) return target;
		Transform t = null;
		if (point == FMV_TARGET.FACE) t = cp.face;
		else if (point == FMV_TARGET.HIP) t = cp.hip;
		else if (point == FMV_TARGET.SHOULDER) t = cp.shoulder;
		else if (point == FMV_TARGET.SPECIAL1) t = cp.special1;
		else if (point == FMV_TARGET.SPECIAL2) t = cp.special2;
		else if (point == FMV_TARGET.SPECIAL3) t = cp.special3;
		// Falls back to the target itself when it has no FMV_CamPoints or the chosen point is
		// unassigned.
		return (t != null) ? t : target;
	}

	private void Create (FMVObjectCreation[] list) {
		// Each entry is spawned once per call, and entries without an object are skipped.
		foreach (FMVObjectCreation c in list) {
			if (c.createObject == null) continue;
			Transform at = c.createLocation;
			if (at == null && c.findGameObjectLocation != string.Empty && GameObject.Find(c.findGameObjectLocation) != null) at = GameObject.Find(c.findGameObjectLocation).transform;
			if (at != null) Instantiate(c.createObject, at.position, at.rotation);
			else Instantiate(c.createObject);
		}
	}
}
