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
	public float fadeValue = 1.0f;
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
	public float zCamOffset = -3;
	
	public bool autoRotate = true;
	public float rotateSpeed = 5;
	public float timeLeftInSecs = 10;
	public bool infiniteLoop;

}
[Serializable]
public class FMVObjectCreation {
	public GameObject createObject;
	public Transform createLocation;
	public string findGameObjectLocation;
}
