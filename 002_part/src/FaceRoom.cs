/*
 * Runs a staged character-creation screen driven by the integer stage: OnGUI reads it on every
 * pass to draw the current panel and buttons, and Update reads it to move the camera, the light,
 * the body animation and the portrait and actor render cameras. Choosing to capture starts a
 * WebCamTexture on the head material. A capture is copied, contrast-adjusted, greyscaled,
 * optionally turned into a normal map and written as PNGs to the save slot. Later stages change
 * the head taper, skin colour, hair mesh and hair texture on the renderers' materials. Both exits,
 * default face and Finish, save two render-texture snapshots one after another through a shared
 * flag, write or delete the FACEROOM keys, release the cameras, turn mobile screens to landscape
 * and load ChooseProfile. Every button goes through one static timeout, so one press cannot fire
 * several buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class FaceRoom : MonoBehaviour
{
	private float 			originalWidth								= 640f;
	private float 			originalHeight								= 960f;

    private Vector3 		scale;
    private Matrix4x4 		svMat;
    /// <summary>
    /// Head object that shows the live webcam feed and then the captured greyscale still. Its
    /// sharedMaterial and its materials[0] and [1] are all written here, and Start uses it without
    /// a null check.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Greyscaled still built by Greyscale and written to ActorCustomTexture.png by GrabCapture. It
    /// is set back to null when the player rejects a capture in stage 4.
    /// </summary>
    private Texture2D capturedTexture;
    /// <summary>
    /// Normal map made from capturedTexture when createNormalMapsOnCapture is set, and written to
    /// ActorCustomBump.png. It is cleared together with the capture on rejection.
    /// </summary>
    private Texture2D normalMap;
    /// <summary>
    /// Resources path of the hair-colour texture on baseModel.materials[2]. Start sets the black
    /// template, each stage 8 swatch replaces it, and Finish saves it as
    /// FACEROOM_CUSTOM_BASE_TEXTURE.
    /// </summary>
    private string basePath;
    /// <summary>
    /// Resources path of the last hairstyle mesh tapped in stage 7. Nothing else assigns it, so it
    /// stays null when no style was tapped, and it is saved as FACEROOM_CUSTOM_BASE_HAIR.
    /// </summary>
    private string hairPath;
    /// <summary>
    /// Last skin colour chosen, starting at the third stage 6 swatch. Finish saves its r, g and b
    /// as separate floats.
    /// </summary>
    private Color skinColor;
    /// <summary>
    /// Head taper amount. It starts at 0, the stage 5 slider keeps it in -0.2 to 0.6, and it is
    /// saved as FACEROOM_CUSTOM_HEAD_SHAPE.
    /// </summary>
    private float megaTaperValue;
    public float scaleX = 0.7f;

    /// <summary>
    /// Only StartWebCam (at its end) and a rejected capture set this true. Stage 3 draws its panel
    /// only while it is true, so Back and Capture cannot show before the camera has been started.
    /// </summary>
    private bool capturing;

    /// <summary>
    /// Body renderer. materials[1] carries the skin colour, materials[2] the hair-colour texture,
    /// and sharedMesh the hairstyle, so Start's indexing needs at least three materials.
    /// </summary>
    public SkinnedMeshRenderer baseModel;
    /// <summary>
    /// Live camera texture. StartWebCam creates a new one each time capture is chosen; stage 3's
    /// Back and a capture pause it, and both exits stop it.
    /// </summary>
    private WebCamTexture webcamTexture;

    /// <summary>
    /// Taper deformer on the head. Start finds it on the object named Unity_Head when none is
    /// assigned, and stage 5 writes its amount on every GUI pass.
    /// </summary>
    public MegaTaper megataper;
    /// <summary>
    /// Body animation; it needs a clip named idle, which Update blends or cross-fades every frame.
    /// </summary>
    public Animation bodyAnimation;

    /// <summary>
    /// Layout rectangles. Update rebuilds them every frame from Screen.width and Screen.height, so
    /// OnGUI always draws against the current orientation and size.
    /// </summary>
    private Rect titleBar;
    private Rect buttonBar;
    private Rect leftButton;
    private Rect middleButton;
    private Rect rightButton;
    private Rect detailsRect;
    private Rect sliderRect;

    [Header("Camera Setup")]
    public Transform cam;

    /// <summary>
    /// Target height of the details panel. Each stage sets it, and Update eases detailsRect.height
    /// toward it instead of jumping.
    /// </summary>
    private int detailsHeight = 120;

    /// <summary>
    /// Screen state: 1 welcome, 2 confirm default face, 3 live webcam, 4 confirm capture, 5 head
    /// shape, 6 skin tone, 7 hairstyle, 8 hair colour, 9 finish, -100 saving and leaving. No other
    /// values are ever set.
    /// </summary>
    private int stage = 1;

    public Texture2D black;

    public GUISkin faceRoomSkin;
    public GUIStyle detailsStyle;

    /// <summary>
    /// Images for the five stage 7 hairstyle buttons, in the order short, crewcut, afro, punk,
    /// long, matching the Resources meshes each button loads.
    /// </summary>
    [Header("Hair Textures")]
    public Texture2D hairShort;
    public Texture2D hairCrewcut;
    public Texture2D hairAfro;
    public Texture2D hairPunk;
    public Texture2D hairLong;

    /// <summary>
    /// Skin swapped in while the swatch rows are drawn, so that GUI.color tints the swatch buttons.
    /// faceRoomSkin is restored before the Back and Next buttons.
    /// </summary>
    public GUISkin colorButtons;

    /// <summary>
    /// Real time between OnGUI passes, read from realtimeSinceStartup, so the button timeout still
    /// counts down when Time.timeScale is zero.
    /// </summary>
    private float lastTime;
    private float guiDeltaTime;

    public bool copyAlphaChannel;

    /// <summary>
    /// Switches for the two passes in AutoContrast; each pass is skipped when its flag is off.
    /// </summary>
    public bool applyAutoBrighten;
    public bool applyDarkerBlacks = true;

    /// <summary>
    /// When set, GrabCapture builds a normal map from the capture and saves it next to the captured
    /// texture.
    /// </summary>
    public bool createNormalMapsOnCapture 						= true;

    /// <summary>
    /// Update enables these two cameras only in stages 2 and 8. Their target textures are what the
    /// exits save as Portrait.png and Actor.png.
    /// </summary>
    public Camera portraitRenderCamera;
    public Camera actorRenderCamera;

    /// <summary>
    /// Camera targets for z and y. Update eases the camera toward them every frame, and each stage
    /// picks a zoomed-in or zoomed-out pair.
    /// </summary>
    public float camZoomZ 										= 3.0f;
    public float camZoomY 										= 1.7f;

    public float camYSpeed 										= 2.5f;
    public float camZSpeed 										= 2.0f;

    /// <summary>
    /// Stages 1, 6, 7, 8 and 9 use the zoomed-in pair and stages 3 and 5 the zoomed-out pair. The
    /// X-named values feed camZoomZ, not x.
    /// </summary>
    public float zoomedInX 										= 3.5f;
    public float zoomedOutX 									= 2.0f;
    public float zoomedInY 										= 1.6f;
    public float zoomedOutY 									= 1.7f;

    /// <summary>
    /// Start copies these over zoomedInX and zoomedOutX on every platform, so these two fields
    /// decide the z zoom.
    /// </summary>
    public float androidZoomInX 								= 3.5f;
    public float androidZoomedOutX 								= 2.0f;

    /// <summary>
    /// Start reads the light's rotation into mainLightOriginalRotation and overwrites both stored
    /// rotations, so values set in the inspector for them are replaced.
    /// </summary>
    public Transform mainLight;
    public Quaternion mainLightAwayRototation;
    public Quaternion mainLightOriginalRotation;

    public AudioClip click;

	/// <summary>
	/// Set by the first press of either exit button, so a second press cannot start a second
	/// save-and-leave coroutine.
	/// </summary>
	private bool endOnce;

	/// <summary>
	/// Handshake flag: a caller sets it, starts SaveRenderTextureToPNG, and polls every frame until
	/// that coroutine clears it. Only one snapshot may be in flight at a time.
	/// </summary>
	private bool waitForRenderTextureToBeSavedToPNG				= false;

	/// <summary>
	/// Static, so all instances share it. It stays true from an Interact press until LateUpdate
	/// sees the button released, which stops a held button from pressing more buttons.
	/// </summary>
	private static bool joystickButtonPressed = false;

	/// <summary>
	/// Start applies this bias to the main textures of baseModel materials 1 and 2. A negative bias
	/// makes the GPU sample higher-resolution mip levels, so the textures look sharper.
	/// </summary>
	[Header("Texture Mipmap")]
	public float mipmap 										= -0.5f;

    /// <summary>
    /// Plays the click through this object's AudioSource; nothing plays when click is unset.
    /// </summary>
    private void PlayAudio()
    {
        if (click != null)
        {
            audio.clip = click;
            audio.Play();
        }
    }

	/// <summary>
	/// Filled in Start and again when the webcam starts. Stage 1 offers capture only when it has at
	/// least one entry, and shows the no-camera message otherwise.
	/// </summary>
	public WebCamDevice[] 											webcamDevices;
    /// <summary>
    /// Locks mobile screens to portrait for this room. It waits one frame, then half a second,
    /// before turning off every autorotation flag and forcing Portrait; desktops are left alone.
    /// </summary>
    private IEnumerator SetScreenToPortrait()
    {
		yield return 0;
        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
			yield return new WaitForSeconds(0.5f);
			Screen.autorotateToPortrait 							= false;
			Screen.autorotateToPortraitUpsideDown 					= false;
			Screen.autorotateToLandscapeLeft 						= false;
			Screen.autorotateToLandscapeRight 						= false;
			Screen.orientation 										= ScreenOrientation.Portrait;
        }
    }

    /// <summary>
    /// Returns mobile screens to landscape before the next scene. Callers wait 2 s and then 1 s
    /// more, which covers this coroutine's own 2 s wait; coroutines stop when the level changes, so
    /// the AutoRotation switch must happen before LoadLevel.
    /// </summary>
    private IEnumerator SetScreenToHorizontal()
    {
		yield return 0;

        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
			// Not great way but this works:
			Screen.autorotateToPortrait 							= false;
			Screen.autorotateToPortraitUpsideDown 					= false;
			Screen.autorotateToLandscapeLeft 						= false;
			Screen.autorotateToLandscapeRight 						= false;

			// Forcing LandscapeLeft turns the device right away. After 2 s orientation becomes
			// AutoRotation with only the two landscape sides allowed, so the device can flip
			// between them but not go back to portrait.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
	        yield return new WaitForSeconds(2f);

			Screen.autorotateToPortrait 							= false;
			Screen.autorotateToPortraitUpsideDown 					= false;
			Screen.autorotateToLandscapeLeft 						= true;
			Screen.autorotateToLandscapeRight 						= true;
			Screen.orientation 										= ScreenOrientation.AutoRotation;
        }
    }

    private void SetupGUIMatrix()
    {
    }

    private void EndGUIMatrix()
    {
    }

    /// <summary>
    /// Prepares the head, body, light and screen for stage 1. It assumes target, baseModel and
    /// mainLight are assigned, because several lines use them without a null check.
    /// </summary>
    private void Start()
    {
		// Both zoom fields are replaced here whatever the platform, so the androidZoom values take
		// effect everywhere.
		zoomedInX = androidZoomInX;
		zoomedOutX = androidZoomedOutX;

		if(baseModel != null)
		{
			baseModel.materials[1].mainTexture.mipMapBias 			= mipmap;
			baseModel.materials[2].mainTexture.mipMapBias 			= mipmap;
		}

        if (target != null) { scaleX = target.transform.localScale.x; }

        webcamDevices = WebCamTexture.devices;

		if(Application.isEditor) // this only shows up while editiing the scene, and doesn't override on-device textures
		{

			if(target.renderer.sharedMaterial.mainTexture == null)
			{
				target.renderer.sharedMaterial.mainTexture 			= Resources.Load("3D/Actors/FaceRoom/Clubbing Time") as Texture2D;
			}
		}

        // GrabCapture puts a generated normal map on this shared material. Clearing it here keeps
        // one left by an earlier capture from showing on the fresh head.
        if (target != null && target.renderer.sharedMaterial != null)
        {
            // Remvove Normal-map if there is one:
            target.renderer.sharedMaterial.SetTexture("_BumpMap", null);
        }

        Debug.Log("FACEROOM: Resetting basePath");
		// The default hair texture is the black template, the same one the first stage 8 swatch
		// loads, so leaving without a tap saves the black path.
		basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Black";
        baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;
        // Frees whatever texture the assignment above replaced on materials[2].
        Resources.UnloadUnusedAssets();

        // The lookup by name runs only when no taper was assigned. If neither exists, megataper
        // stays null and stage 5 will fail when it writes the amount.
        if (megataper == null)
        {
            if(GameObject.Find("Unity_Head") != null)
            {
                megataper = GameObject.Find("Unity_Head").GetComponent<MegaTaper>();
            }
        }
        // megaTaperValue is still 0 here, so the head starts untapered.
        if (megataper != null) { megataper.amount = megaTaperValue; }

        // Default skin is (1, 0.64, 0.56), the same colour as the third stage 6 swatch. It is
        // applied to the body and to both head materials.
        skinColor = new Color(1f, 0.64f, 0.56f);

        baseModel.materials[1].color = new Color(1f, 0.64f, 0.56f);
        target.renderer.materials[0].color = new Color(1f, 0.64f, 0.56f);

        if(target.renderer.materials[1] != null)
        {
            target.renderer.materials[1].color = new Color(1f, 0.64f, 0.56f);
        }

        stage = 1;

        Debug.Log("FACEROOM: Start Function Complete");

        // Clears these two Engine keys on entry and saves PlayerPrefs straight away.
        Engine.DeleteKey("FACEROOM_SETUP_NOW");

        Engine.DeleteKey("WELLENEX_RESTORED");
        PlayerPrefs.Save();

        // Stores the current light rotation, then turns the light 180° about y and stores that as
        // the away rotation. Update holds it there during stage 1 and turns it back later.
        mainLightOriginalRotation = mainLight.rotation;
        mainLight.rotation = Quaternion.Euler(mainLight.localEulerAngles.x, mainLight.localEulerAngles.y - 180f, mainLight.localEulerAngles.z);
        mainLightAwayRototation = mainLight.rotation;

        // Started last, after the scene has been set up; the coroutine itself waits a frame before
        // acting.
        StartCoroutine(SetScreenToPortrait());
    }

    /// <summary>
    /// Exit for the default face: snapshots the render cameras, removes the custom-actor keys,
    /// shuts down cameras and webcam, restores landscape and loads ChooseProfile. The caller has
    /// already set stage to -100, so the Setting Up panel shows throughout.
    /// </summary>
    private IEnumerator UseDefaultFace()
    {
        yield return new WaitForSeconds(2.5f);

        Debug.Log("Use Default Face and load next level!");

		// The flag is set before StartCoroutine so the loop below cannot see a stale false. The
		// loop then yields one frame at a time until the save coroutine clears it.
		waitForRenderTextureToBeSavedToPNG = true;
		// The render cameras were disabled once stage left 2, so this saves the image they last
		// drew in stage 2.
		StartCoroutine(SaveRenderTextureToPNG(portraitRenderCamera.targetTexture, "Portrait.png"));
		while(waitForRenderTextureToBeSavedToPNG == true) {yield return 0;}

		waitForRenderTextureToBeSavedToPNG = true;
		StartCoroutine(SaveRenderTextureToPNG(actorRenderCamera.targetTexture, "Actor.png"));
		while(waitForRenderTextureToBeSavedToPNG == true) {yield return 0;}

        // Removes the custom-actor flag and the skin-tone keys left by an earlier Finish. The head
        // shape, base texture and hair keys are not touched here.
        Engine.DeleteKey("FACEROOM_CUSTOM_ACTOR");
        Engine.DeleteKey("FACEROOM_SKIN_TONE_R");
        Engine.DeleteKey("FACEROOM_SKIN_TONE_G");
        Engine.DeleteKey("FACEROOM_SKIN_TONE_B");

        PlayerPrefs.Save();

		yield return 0;

	    Debug.Log("Turning Off RenderCameras ...");
	    // Cameras are turned off before their textures are released, so nothing draws into a
	    // released target.
	    if(portraitRenderCamera != null) {portraitRenderCamera.gameObject.SetActive(false);}
	    if(actorRenderCamera != null) {actorRenderCamera.gameObject.SetActive(false);}

	    Debug.Log("Releasing Target Textures ...");
	    if(portraitRenderCamera != null && portraitRenderCamera.targetTexture != null) {portraitRenderCamera.targetTexture.Release();}
	    if(actorRenderCamera != null && actorRenderCamera.targetTexture != null) {actorRenderCamera.targetTexture.Release();}

		// The webcam is stopped whenever it exists, playing or paused, with one frame given after Stop.
		if(webcamTexture != null)
		{
			webcamTexture.Stop();
			yield return 0;
		}

        // On mobile, the 2 s wait here plus the 1 s below covers SetScreenToHorizontal's own 2 s
        // wait before the level changes.
        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
            StartCoroutine(SetScreenToHorizontal());
            yield return new WaitForSeconds(2f);
        }

        yield return new WaitForSeconds(1f);

        // Loading the level ends this object's coroutines, so anything still pending in them stops
        // here.
        Application.LoadLevel("ChooseProfile");
    }

    /// <summary>
    /// Used when the player backs out of stage 2: stage 1 shows again, and the head reappears 2 s
    /// later.
    /// </summary>
    private IEnumerator ShowHeadAfterDelay()
    {
        yield return new WaitForSeconds(2f);
        if (target.gameObject != null) { target.gameObject.SetActive(true); }
    }

    /// <summary>
    /// Draws the panel for the current stage. Each stage is a separate if, so when a button moves
    /// to a higher stage, that stage's block also runs in the same pass. The 0.333 s timeout set by
    /// the press keeps its buttons from firing in that pass.
    /// </summary>
    void OnGUI()
    {
        // Unity can call OnGUI several times per frame. Measuring real time between calls makes
        // the timeout count down by elapsed time, not by the number of calls.
        guiDeltaTime = (Time.realtimeSinceStartup - lastTime);
        lastTime = Time.realtimeSinceStartup;

        // Counts down the shared button timeout. Buttons only fire once it is at or below zero.
        if (getButtonTimeOut > 0) { getButtonTimeOut -= guiDeltaTime; }

        GUI.skin = faceRoomSkin;

        // The title bar and the empty bottom bar are drawn in every stage, behind the stage panel.
        GUI.Box(titleBar, FaceRoomLabel());
        GUI.Box(buttonBar, string.Empty);

        if (stage == 1)
        {
            detailsHeight = 120;

			camZoomZ = zoomedInX;
			camZoomY = zoomedInY;

            // Capture is offered only when at least one camera was reported. Otherwise the only
            // way forward is Next to the default-face question.
            if (webcamDevices.Length > 0)
            {
                GUI.Box(detailsRect, WelcomeToFaceRoom() + "\n\n" + WouldYouLikeToCaptureYourFace(), detailsStyle);

                if (MenuGUIButton(leftButton, No()))
                {
                    stage = 2;
                    PlayAudio();
                    // Replaces the 0.333 s set by the press, so the next panel's buttons stay
                    // inactive for a full second.
                    getButtonTimeOut = 1f;
                }
                if (MenuGUIButton(rightButton, Yes()))
                {
                    // A 3 s lockout while the webcam starts; stage 3 also draws nothing until
                    // StartWebCam sets capturing.
                    getButtonTimeOut = 3f;
                    // Shows the head again in case stage 2 had hidden it.
                    if (target.gameObject != null) { target.gameObject.SetActive(true); }
                    PlayAudio();
                    StartCoroutine(StartWebCam());
                    stage = 3;
                }
            }
            else
            {
                GUI.Box(detailsRect, WelcomeToFaceRoom() + "\n\n" + NoWebcam(), detailsStyle);
                if (MenuGUIButton(rightButton, Next()))
                {
                    stage = 2;
                    PlayAudio();
                    getButtonTimeOut = 1f;
                }
            }
        }

        // Stage 2 hides the head on every pass, so the render cameras enabled by Update see the
        // body without the head mesh.
        if (stage == 2)
        {
            if (target.gameObject != null) { target.gameObject.SetActive(false); }
            detailsHeight = 80;
            GUI.Box(detailsRect, UseDefaultFaceLabel(), detailsStyle);

            if (MenuGUIButton(leftButton, No()))
            {
                stage = 1;
                // The head is shown 2 s later instead of at once.
                StartCoroutine(ShowHeadAfterDelay());
                PlayAudio();
            }
            // endOnce is tested after the button, so the button still draws but a repeat press
            // does nothing.
            if (MenuGUIButton(rightButton, Yes()) && !endOnce)
            {
                endOnce = true;
                StopMusic();
                // -100 matches no button stage, so from here only the Setting Up panel is drawn.
                stage = -100;
                PlayAudio();
                StartCoroutine(UseDefaultFace());
            }
		}

        if (stage == -100)
        {
            detailsHeight = 80;
            GUI.Box(detailsRect, SettingUpCharacter(), detailsStyle);
        }

        // Stage 3 needs capturing as well, so nothing but the bars shows while the webcam
        // coroutine is still starting.
        if (stage == 3 && capturing)
        {
			camZoomZ = zoomedOutX;
			camZoomY = zoomedOutY;

            detailsHeight = 80;
            GUI.Box(detailsRect, PositionYourFace(), detailsStyle);

            if (MenuGUIButton(leftButton, Back()))
            {
                // Back only pauses the feed. Choosing Yes in stage 1 again runs StartWebCam, which
                // creates a new WebCamTexture.
                if (webcamTexture != null) { webcamTexture.Pause(); }
                stage = 1;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Capture()))
            {
                // GrabCapture reads the current webcam frame, so it runs before the feed is
                // paused.
                GrabCapture();
                stage = 4;
                if (webcamTexture != null) { webcamTexture.Pause(); }
                PlayAudio();
            }
        }

        if (stage == 4)
        {
            detailsHeight = 58;
            GUI.Box(detailsRect, AreYouHappyWithThisCapture(), detailsStyle);

            if (MenuGUIButton(leftButton, No()))
            {
                // Resumes the paused feed with a 1 s lockout, drops the still and its normal map,
                // removes the bump map and puts the live feed back on the head before returning to
                // stage 3.
                if (webcamTexture != null) { webcamTexture.Play(); getButtonTimeOut = 1f; }
                capturedTexture = null;
                normalMap = null;
                target.renderer.sharedMaterial.SetTexture("_BumpMap", null);
                target.renderer.materials[0].mainTexture = webcamTexture;
                // Lets the rejected still and normal map be freed now that nothing refers to them.
                Resources.UnloadUnusedAssets();
                capturing = true;
                stage = 3;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Yes()))
            {
                stage = 5;
                PlayAudio();
            }
        }

        if (stage == 5)
        {
			camZoomZ = zoomedOutX;
			camZoomY = zoomedOutY;
            detailsHeight = 140;

            // Everything inside the group, including sliderRect, is placed relative to
            // detailsRect's top-left corner.
            GUI.BeginGroup(detailsRect, MoveTheSliderToAdjustFaceShape(), detailsStyle);

            // The slider is redrawn every pass from megaTaperValue and the taper follows at once.
            // For example, dragging to 0.6 sets megataper.amount to 0.6 on that pass.
            megaTaperValue = GUI.HorizontalSlider(sliderRect, megaTaperValue, -0.2f, 0.6f);

            megataper.amount = megaTaperValue;
            GUI.EndGroup();

            if (MenuGUIButton(leftButton, Back()))
            {
                stage = 4;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Next()))
            {
                stage = 6;
                PlayAudio();
            }
        }

        if (stage == 6)
        {
			camZoomZ = zoomedInX;
			camZoomY = zoomedInY;
			detailsHeight = 170;

            GUI.BeginGroup(detailsRect, TapOnAColourSkin(), detailsStyle);
            GUI.skin = colorButtons;


            // This inner group uses local coordinates. detailsRect starts at x = 0 and spans the
            // screen, so swatch x values equal screen x values.
            Rect colorRect = new Rect(0, 0, detailsRect.width, detailsRect.height);
            GUI.BeginGroup(colorRect);

            // Five swatches are centred on the screen: on a 640-wide screen they start at 128,
            // 208, 288, 368 and 448, and the last ends at 512, which is 192 right of the centre.
            Rect firstSwatch = new Rect(50, 80, 64, 64);
            firstSwatch.x = Screen.width / 2 - 192;

            // BorderBox resets GUI.color to white for the frame, so the swatch tint must be set
            // after it and before the button.
            BorderBox(firstSwatch);
            GUI.color = Color.white;
            // Each skin swatch sets skinColor and paints the same colour on the body's
            // materials[1] and both head materials, so the saved value always matches what is
            // shown.
            if (MenuGUIButton(firstSwatch, string.Empty))
            {
                skinColor = new Color(1f, 1f, 1f);
                baseModel.materials[1].color = Color.white;
                target.renderer.materials[0].color = Color.white;
                target.renderer.materials[1].color = Color.white;
                PlayAudio();
            }

            Rect secondSwatch = firstSwatch;
            // 80 px step is the 64 px swatch plus a 16 px gap, which leaves room for the 4 px
            // frames on each side.
            secondSwatch.x += 80;
            BorderBox(secondSwatch);
            GUI.color = new Color(0.92f, 0.75f, 0.57f, 1f);
            if (MenuGUIButton(secondSwatch, string.Empty))
            {
                skinColor = new Color(0.92f, 0.75f, 0.57f);
                baseModel.materials[1].color = new Color(0.92f, 0.75f, 0.57f);
                target.renderer.materials[0].color = new Color(0.92f, 0.75f, 0.57f);
                target.renderer.materials[1].color = new Color(0.92f, 0.75f, 0.57f);
                PlayAudio();
            }

            Rect thirdSwatch = secondSwatch;
            thirdSwatch.x += 80;
            BorderBox(thirdSwatch);
            // This swatch is the default colour set in Start.
            GUI.color = new Color(1f, 0.64f, 0.56f, 1f);
            if (MenuGUIButton(thirdSwatch, string.Empty))
            {
                skinColor = new Color(1f, 0.64f, 0.56f);
                baseModel.materials[1].color = new Color(1f, 0.64f, 0.56f);
                target.renderer.materials[0].color = new Color(1f, 0.64f, 0.56f);
                target.renderer.materials[1].color = new Color(1f, 0.64f, 0.56f);
                PlayAudio();
            }

            Rect fourthSwatch = thirdSwatch;
            fourthSwatch.x += 80;
            BorderBox(fourthSwatch);
            GUI.color = new Color(0.69f, 0.46f, 0.36f, 1f);
            if (MenuGUIButton(fourthSwatch, string.Empty))
            {
                skinColor = new Color(0.69f, 0.46f, 0.36f);
                baseModel.materials[1].color = new Color(0.69f, 0.46f, 0.36f);
                target.renderer.materials[0].color = new Color(0.69f, 0.46f, 0.36f);
                target.renderer.materials[1].color = new Color(0.69f, 0.46f, 0.36f);
                PlayAudio();
            }

            Rect fifthSwatch = fourthSwatch;
            fifthSwatch.x += 80;
            BorderBox(fifthSwatch);
            GUI.color = new Color(0.37f, 0.24f, 0.2f, 1f);
            if (MenuGUIButton(fifthSwatch, string.Empty))
            {
                skinColor = new Color(0.37f, 0.24f, 0.2f);
                baseModel.materials[1].color = new Color(0.37f, 0.24f, 0.2f);
                target.renderer.materials[0].color = new Color(0.37f, 0.24f, 0.2f);
                target.renderer.materials[1].color = new Color(0.37f, 0.24f, 0.2f);
                PlayAudio();
            }

            // The groups are closed in reverse order, then the skin and colour are restored before
            // the Back and Next buttons.
            GUI.EndGroup();

            GUI.skin = faceRoomSkin;

            GUI.color = Color.white;
            GUI.EndGroup();

            if (MenuGUIButton(leftButton, Back()))
            {
                stage = 5;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Next()))
            {
                stage = 7;
                PlayAudio();
            }
        }

        if (stage == 7)
        {
			camZoomZ = zoomedInX;
			camZoomY = zoomedInY;
            detailsHeight = 170;

            GUI.BeginGroup(detailsRect, TapOnAHair(), detailsStyle);

            GUI.skin = colorButtons;


            Rect hairRect = new Rect(0, 0, detailsRect.width, detailsRect.height);
            GUI.BeginGroup(hairRect);

            // Same five-across layout as the skin row, using the hairstyle images as button
            // content.
            Rect primarySwatch = new Rect(50, 80, 64, 64);
            primarySwatch.x = Screen.width / 2 - 192;
            BorderBox(primarySwatch);
            // A hairstyle swatch loads a prefab from Resources and copies the mesh of its
            // SkinnedMeshRenderer onto baseModel. If the prefab or its renderer is missing, only a
            // log line is written and the current mesh stays.
            if (MenuGUIButton(primarySwatch, hairShort))
            {
                hairPath = "3D/Actors/FaceRoom/3D/01_Short";
                GameObject loadedHair = Resources.Load(hairPath) as GameObject;
                if (loadedHair != null && loadedHair.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    // Only the mesh is swapped; baseModel keeps its own bones and materials, so
                    // the hair colour texture and skin colour carry over.
                    baseModel.sharedMesh = loadedHair.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                }
                else { Debug.Log("FACEROOM: Hair could not be loaded!"); }
                // The prefab is no longer referenced, so it can be unloaded; the mesh now in use
                // on baseModel is kept.
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect secondarySwatch = primarySwatch;
            secondarySwatch.x += 80;
            BorderBox(secondarySwatch);
            if (MenuGUIButton(secondarySwatch, hairCrewcut))
            {
                // hairPath changes before the load is checked, so it is saved even when this load
                // fails.
                hairPath = "3D/Actors/FaceRoom/3D/02_Crewcut";
                GameObject loadedHair = Resources.Load(hairPath) as GameObject;
                if (loadedHair != null && loadedHair.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    baseModel.sharedMesh = loadedHair.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                }
                else { Debug.Log("FACEROOM: Hair could not be loaded!"); }
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect thirdSwatch = secondarySwatch;
            thirdSwatch.x += 80;
            BorderBox(thirdSwatch);
            if (MenuGUIButton(thirdSwatch, hairAfro))
            {
                hairPath = "3D/Actors/FaceRoom/3D/03_Afro";
                GameObject loadedHair = Resources.Load(hairPath) as GameObject;
                if (loadedHair != null && loadedHair.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    baseModel.sharedMesh = loadedHair.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                }
                else { Debug.Log("FACEROOM: Hair could not be loaded!"); }
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fourthSwatch = thirdSwatch;
            fourthSwatch.x += 80;
            BorderBox(fourthSwatch);
            if (MenuGUIButton(fourthSwatch, hairPunk))
            {
                hairPath = "3D/Actors/FaceRoom/3D/04_Punk";
                GameObject loadedHair = Resources.Load(hairPath) as GameObject;
                if (loadedHair != null && loadedHair.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    baseModel.sharedMesh = loadedHair.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                }
                else { Debug.Log("FACEROOM: Hair could not be loaded!"); }
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fifthSwatch = fourthSwatch;
            fifthSwatch.x += 80;
            BorderBox(fifthSwatch);
            if (MenuGUIButton(fifthSwatch, hairLong))
            {
                hairPath = "3D/Actors/FaceRoom/3D/05_Long";
                GameObject loadedHair = Resources.Load(hairPath) as GameObject;
                if (loadedHair != null && loadedHair.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    baseModel.sharedMesh = loadedHair.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                }
                else { Debug.Log("FACEROOM: Hair could not be loaded!"); }
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }
            GUI.EndGroup();

            GUI.skin = faceRoomSkin;
            GUI.color = Color.white;
            GUI.EndGroup();

            if (MenuGUIButton(leftButton, Back()))
            {
                stage = 6;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Next()))
            {
                stage = 8;
                PlayAudio();
            }
        }

        if (stage == 8)
        {
            // 300 px tall so both swatch rows fit: the rows start at y 80 and 160, and the second
            // row's frame ends at 228.
            detailsHeight = 300;
			camZoomZ = zoomedInX;
			camZoomY = zoomedInY;

            GUI.BeginGroup(detailsRect, TapOnAColourHair(), detailsStyle);

            GUI.skin = colorButtons;


            Rect topRect = new Rect(0, 0, detailsRect.width, detailsRect.height);
            GUI.BeginGroup(topRect);

            Rect firstPrimarySwatch = new Rect(50, 80, 64, 64);
            firstPrimarySwatch.x = Screen.width / 2 - 192;
            BorderBox(firstPrimarySwatch);
            // Every hair-colour swatch replaces the whole texture on baseModel.materials[2] with a
            // named template and records its path in basePath for saving.
            GUI.color = Color.black;
            if (MenuGUIButton(firstPrimarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Black";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;
                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect secondPrimarySwatch = firstPrimarySwatch;
            secondPrimarySwatch.x += 80;
            BorderBox(secondPrimarySwatch);
            GUI.color = new Color(0.7f, 0f, 0f, 1f);
            if (MenuGUIButton(secondPrimarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Red";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect thirdPrimarySwatch = secondPrimarySwatch;
            thirdPrimarySwatch.x += 80;

            BorderBox(thirdPrimarySwatch);
            // RGBtoColor turns byte values into Unity's 0–1 range: (109, 74, 40) becomes about
            // (0.427, 0.290, 0.157).
            GUI.color = RGBtoColor(109, 74, 40);
            if (MenuGUIButton(thirdPrimarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Brown";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fourthPrimarySwatch = thirdPrimarySwatch;
            fourthPrimarySwatch.x += 80;

            BorderBox(fourthPrimarySwatch);
            GUI.color = RGBtoColor(213, 218, 74);
            if (MenuGUIButton(fourthPrimarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Blonde";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fifthPrimarySwatch = fourthPrimarySwatch;
            fifthPrimarySwatch.x += 80;

            BorderBox(fifthPrimarySwatch);
            GUI.color = RGBtoColor(128, 128, 128);
            if (MenuGUIButton(fifthPrimarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Grey";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }


            // Second row: the same x positions as the first row, 80 px lower.
            Rect primarySwatch = firstPrimarySwatch;
            primarySwatch.y += 80;
            BorderBox(primarySwatch);
            GUI.color = RGBtoColor(0, 0, 128);
            if (MenuGUIButton(primarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Blue";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect secondarySwatch = primarySwatch;
            secondarySwatch.x += 80;
            BorderBox(secondarySwatch);
            GUI.color = RGBtoColor(128, 0, 128);
            if (MenuGUIButton(secondarySwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Purple";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect thirdSwatch = secondarySwatch;
            thirdSwatch.x += 80;
            BorderBox(thirdSwatch);
            GUI.color = RGBtoColor(0, 128, 0);
            if (MenuGUIButton(thirdSwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Green";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fourthSwatch = thirdSwatch;
            fourthSwatch.x += 80;
            BorderBox(fourthSwatch);
            GUI.color = RGBtoColor(233, 122, 17);
            if (MenuGUIButton(fourthSwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Orange";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            Rect fifthSwatch = fourthSwatch;
            fifthSwatch.x += 80;
            BorderBox(fifthSwatch);
            // White tint leaves the swatch in its plain skin colour.
            GUI.color = Color.white;
            if (MenuGUIButton(fifthSwatch, string.Empty))
            {
                basePath = "3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - White";
                baseModel.materials[2].mainTexture = Resources.Load(basePath) as Texture2D;

                Resources.UnloadUnusedAssets();
                PlayAudio();
            }

            GUI.EndGroup();

            GUI.skin = faceRoomSkin;

            GUI.color = Color.white;
            GUI.EndGroup();

            // Back and Next are drawn after the groups close, so they use screen coordinates and
            // faceRoomSkin.
            if (MenuGUIButton(leftButton, Back()))
            {
                stage = 7;
                PlayAudio();
            }
            if (MenuGUIButton(rightButton, Next()))
            {
                stage = 9;
                PlayAudio();
            }
        }

        if (stage == 9)
        {
			camZoomZ = zoomedInX;
			camZoomY = zoomedInY;
            detailsHeight = 80;
            // Two lines of text joined with one newline in the final panel.
            GUI.Box(detailsRect, YoureDone1() + "\n" + YoureDone2(), detailsStyle);

            if (MenuGUIButton(leftButton, Back()))
            {
                stage = 8;
                PlayAudio();
            }
            // endOnce keeps a second Finish press from starting another save coroutine.
            if (MenuGUIButton(rightButton, Finish()) && !endOnce)
            {
				endOnce = true;
				StopMusic();
                stage = -100;
                PlayAudio();
                StartCoroutine(SaveAndEndFaceRoom());
            }
        }
    }

    /// <summary>
    /// Exit after customising: snapshots the cameras, writes every choice to the Engine keys, saves
    /// PlayerPrefs, shuts down webcam and cameras, restores landscape on mobile and loads
    /// ChooseProfile.
    /// </summary>
    IEnumerator SaveAndEndFaceRoom()
    {
        // The caller has already set the stage and played the click; both are done again here.
        stage = -100;
        PlayAudio();
        yield return new WaitForSeconds(1f);

		waitForRenderTextureToBeSavedToPNG = true;
		// The render cameras stopped drawing when stage left 8, so Portrait.png and Actor.png show
		// the body as last drawn in stage 8.
		StartCoroutine(SaveRenderTextureToPNG(portraitRenderCamera.targetTexture, "Portrait.png"));
		while(waitForRenderTextureToBeSavedToPNG == true) {yield return 0;}

		// A 1 s pause between the two snapshots; the flag loop already makes sure the first has
		// finished.
		yield return new WaitForSeconds(1f);

		waitForRenderTextureToBeSavedToPNG = true;
		StartCoroutine(SaveRenderTextureToPNG(actorRenderCamera.targetTexture, "Actor.png"));
		while(waitForRenderTextureToBeSavedToPNG == true) {yield return 0;}

        // The custom-actor flag is written as the string "true", next to the texture path, hair
        // path, taper value and skin tone.
        Engine.SetString("FACEROOM_CUSTOM_ACTOR", "true");

        Engine.SetString("FACEROOM_CUSTOM_BASE_TEXTURE", basePath);
        // hairPath is null when no hairstyle was tapped.
        Engine.SetString("FACEROOM_CUSTOM_BASE_HAIR", hairPath);
        Engine.SetFloat("FACEROOM_CUSTOM_HEAD_SHAPE", megaTaperValue);

        Engine.SetFloat("FACEROOM_SKIN_TONE_R", skinColor.r);
        Engine.SetFloat("FACEROOM_SKIN_TONE_G", skinColor.g);
        Engine.SetFloat("FACEROOM_SKIN_TONE_B", skinColor.b);

        PlayerPrefs.Save();

        yield return 0;

		// Stops the webcam whether or not it is playing, then yields a frame before releasing the
		// render targets.
		if(webcamTexture != null) {Debug.Log("Stopping Webcam ..."); webcamTexture.Stop();}

		// Release Renders:
		yield return 0;

	    Debug.Log("Turning Off RenderCameras ...");
	    if(portraitRenderCamera != null) {portraitRenderCamera.gameObject.SetActive(false);}
	    if(actorRenderCamera != null) {actorRenderCamera.gameObject.SetActive(false);}

	    Debug.Log("Releasing Target Textures ...");
	    if(portraitRenderCamera != null && portraitRenderCamera.targetTexture != null) {portraitRenderCamera.targetTexture.Release();}
	    if(actorRenderCamera != null && actorRenderCamera.targetTexture != null) {actorRenderCamera.targetTexture.Release();}

	    // Same timing as the default-face exit: on mobile, 2 s plus 1 s covers
	    // SetScreenToHorizontal's wait; desktops load after 1 s.
	    Debug.Log("Setting Up Screen Rotation ...");
        if (SystemInfo.deviceType != DeviceType.Desktop)
        {
            StartCoroutine(SetScreenToHorizontal());
            yield return new WaitForSeconds(2f);
        }

        yield return new WaitForSeconds(1f);

        Application.LoadLevel("ChooseProfile");
    }

	/// <summary>
	/// Writes one RenderTexture to a PNG in the save-slot folder and clears the handshake flag when
	/// done. A null texture writes nothing and clears the flag at once.
	/// </summary>
	private IEnumerator SaveRenderTextureToPNG(RenderTexture rt, string filename)
	{
		waitForRenderTextureToBeSavedToPNG 						= true;
		if(rt != null)
		{
			// ReadPixels reads the active render target, so the read waits until the frame has
			// finished rendering.
			yield return new WaitForEndOfFrame();
			RenderTexture.active = rt;
			// The temporary texture is the same size as the render texture and has no mip chain.
			// ReadPixels copies into it, and Apply uploads it before encoding.
			Texture2D tex = new Texture2D(rt.width, rt.height, TextureFormat.ARGB32, false);
			tex.ReadPixels(new Rect(0,0, rt.width, rt.height), 0, 0);
			tex.Apply();
			byte[] bytes = tex.EncodeToPNG();
			// Only the PNG bytes are kept, so the temporary texture is destroyed at once.
			GameObject.Destroy(tex);
			Debug.Log("Saving RenderTexture to: " + Application.persistentDataPath + Engine.saveSlot + "/" + filename);
			// The folder is persistentDataPath with Engine.saveSlot appended directly, with no
			// separator added. File.WriteAllBytes throws if that folder does not exist, and an
			// exception ends the coroutine before the flag below is cleared.
			File.WriteAllBytes(Application.persistentDataPath + Engine.saveSlot + "/" + filename, bytes);
		}
		// Clearing the flag lets the caller's polling loop continue.
		waitForRenderTextureToBeSavedToPNG 							= false;
	}

    /// <summary>
    /// Converts 0–255 channel values to Unity's 0–1 colour with full alpha; for example, 128
    /// becomes about 0.502.
    /// </summary>
    private Color RGBtoColor(float r, float g, float b)
    {
        float normalisedR = r / 255;
        float normalisedG = g / 255;
        float normalisedB = b / 255;
        float a = 1.0f;

        return new Color(normalisedR, normalisedG, normalisedB, a);
    }

    /// <summary>
    /// Same conversion with alpha scaled too, so an alpha of 255 gives 1.
    /// </summary>
    private Color RGBtoColor(float r, float g, float b, float a)
    {
        float normalisedR = r / 255;
        float normalisedG = g / 255;
        float normalisedB = b / 255;
        float normalisedA = a / 255;

        return new Color(normalisedR, normalisedG, normalisedB, normalisedA);
    }

    /// <summary>
    /// Draws a white box 4 px larger on every side behind a swatch. A 64×64 swatch at (128, 80)
    /// gets a 72×72 frame at (124, 76). It also leaves GUI.color white.
    /// </summary>
    private void BorderBox(Rect theRect)
    {
        Rect borderRect = theRect;
        int borderWidth = 4;

        borderRect.x = borderRect.x - borderWidth;
        borderRect.width += borderWidth * 2;
        borderRect.y = borderRect.y - borderWidth;
        borderRect.height += borderWidth * 2;

        GUI.color = Color.white;
        GUI.Box(borderRect, string.Empty);
    }

    /// <summary>
    /// Same frame as the other overload, with a texture drawn inside the box.
    /// </summary>
    private void BorderBox(Rect theRect, Texture2D tex)
    {
        Rect borderRect = theRect;
        int borderWidth = 4;

        borderRect.x = borderRect.x - borderWidth;
        borderRect.width += borderWidth * 2;
        borderRect.y = borderRect.y - borderWidth;
        borderRect.height += borderWidth * 2;

        GUI.color = Color.white;
        GUI.Box(borderRect, tex);
    }

    /// <summary>
    /// Runs every frame: eases the camera and details panel, rebuilds the layout, switches the
    /// render cameras and animation by stage, and turns the light.
    /// </summary>
    void Update()
    {
        // Lerp with deltaTime × speed closes a fraction of the gap each frame. At y 1.6, target
        // 1.7, dt 0.02 and speed 2.5, t is 0.05 and y becomes 1.605. Camera x is left unchanged.
        if (cam != null) { cam.position = new Vector3(cam.position.x, Mathf.Lerp(cam.position.y, camZoomY, Time.deltaTime * camYSpeed), Mathf.Lerp(cam.position.z, camZoomZ, Time.deltaTime * camZSpeed)); }

        // A 64 px title bar at the top and a 96 px button bar at the bottom, full screen width.
        titleBar = new Rect(0, 0, Screen.width, 64);
        buttonBar = new Rect(0, Screen.height - 96, Screen.width, 96);

        // Three 200×64 buttons 16 px above the bottom edge. On a 640×960 screen the left one is at
        // (16, 880), the middle at (220, 880) and the right at (424, 880).
        leftButton.width = 200;
        leftButton.height = 64;
        leftButton.x = 16;
        leftButton.y = Screen.height - leftButton.height - 16;

        middleButton.width = 200;
        middleButton.height = 64;
        middleButton.x = (Screen.width / 2) - middleButton.width / 2;
        middleButton.y = Screen.height - middleButton.height - 16;

        rightButton.width = 200;
        rightButton.height = 64;
        rightButton.x = Screen.width - rightButton.width - 16;
        rightButton.y = Screen.height - leftButton.height - 16;

        detailsRect.width = Screen.width;
        // Eases the panel height toward detailsHeight. From 80 toward 140 with dt 0.02, t is 0.08
        // and the height becomes 84.8.
        detailsRect.height = Mathf.Lerp(detailsRect.height, detailsHeight, Time.deltaTime * 4f);

        detailsRect.x = 0;
        // The panel's bottom edge sits on the button bar. With a 960 px screen and a 120 px panel,
        // y = 960 − 96 − 120 = 744.
        detailsRect.y = Screen.height - buttonBar.height - detailsRect.height;

        // Slider rectangle in the stage 5 group's coordinates, 50 px in from each side.
        sliderRect = new Rect(50, 75, Screen.width - 100, 100);

        // The render cameras draw only in stages 2 and 8. In every other stage, including -100,
        // they are off, so their textures keep the last image drawn in those two stages.
        if(stage == 8 || stage == 2)
		{
			if(portraitRenderCamera != null)
			{
				portraitRenderCamera.enabled = true;
				actorRenderCamera.enabled = true;
			}
		}
		else
		{
			if(portraitRenderCamera != null) {portraitRenderCamera.enabled = false;}
			if(actorRenderCamera != null) {actorRenderCamera.enabled = false;}
		}
        // During live capture the idle clip's weight fades toward zero so the body stops its idle
        // motion. In every other stage idle is cross-faded back in.
        if (stage == 3)
        {
            bodyAnimation.Blend("idle", 0f);
        }
        else
        {
            bodyAnimation.CrossFade("idle");
        }


        // The light turns toward the away rotation only in stage 1 and back toward the original in
        // all other stages. Lerping by deltaTime gives a gradual turn.
        if (stage != 1)
        {
            mainLight.rotation = Quaternion.Lerp(mainLight.rotation, mainLightOriginalRotation, Time.deltaTime);
        }
        else
        {
            mainLight.rotation = Quaternion.Lerp(mainLight.rotation, mainLightAwayRototation, Time.deltaTime);
        }
    }

    /// <summary>
    /// Creates and starts a WebCamTexture for the platform, shows it on the head's shared material,
    /// and sets capturing so stage 3 can draw. Editor platforms match none of the branches, so
    /// capturing is set with no new texture, and the capture steps then skip work if webcamTexture
    /// is null.
    /// </summary>
    IEnumerator StartWebCam()
    {
		webcamDevices = WebCamTexture.devices;
		if(webcamTexture != null) { webcamTexture.Stop(); }

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Debug.Log("Starting WebCam (iOS)");
			// Mobile asks for 720×540 at 15 fps. The camera may deliver a different size, which
			// the log after Play reports.
			webcamTexture = new WebCamTexture(720, 540, 15);
			target.renderer.sharedMaterial.mainTexture = webcamTexture;
			// The loop does not break, so when several cameras face the front, the last one listed
			// is used. With none, the default device stays.
			for(int i=0; i < WebCamTexture.devices.Length; i++)
			{
				if(WebCamTexture.devices[i].isFrontFacing)
				{
					Debug.Log("Found FrontFacing Camera: " + WebCamTexture.devices[i]);
					webcamTexture.deviceName 						= WebCamTexture.devices[i].name;
				}
			}
			webcamTexture.requestedWidth 							= 720;
			webcamTexture.requestedHeight 							= 540;
			webcamTexture.requestedFPS 								= 15;

			// One frame passes between setting up the texture and calling Play.
			yield return 0;

			webcamTexture.Play();
			Debug.Log("iOS Webcam Capturing At: " + webcamTexture.width + " x " + webcamTexture.height);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			// Android follows the same steps and values as iOS.
			Debug.Log("Starting WebCam (Android)");
			webcamTexture = new WebCamTexture(720, 540, 15);
			target.renderer.sharedMaterial.mainTexture = webcamTexture;
			for(int i=0; i < WebCamTexture.devices.Length; i++)
			{
				if(WebCamTexture.devices[i].isFrontFacing)
				{
					Debug.Log("Found FrontFacing Camera: " + WebCamTexture.devices[i]);
					webcamTexture.deviceName = WebCamTexture.devices[i].name;
				}
			}
			webcamTexture.requestedWidth 							= 720;
			webcamTexture.requestedHeight 							= 540;
			webcamTexture.requestedFPS 								= 15;

			yield return 0;

			webcamTexture.Play();
			Debug.Log("ANDROID Webcam Capturing At: " + webcamTexture.width + " x " + webcamTexture.height);
		}
		else if(Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.WindowsPlayer
				|| Application.platform == RuntimePlatform.LinuxPlayer)
		{
			Debug.Log("Starting WebCam (Desktop)");
	        // Desktop uses the first listed device whose name is not null and asks for a smaller
	        // 480×360 frame. If no device qualifies, no new texture is made in this branch.
	        for (int i = 0; i < WebCamTexture.devices.Length; i++)
	        {
				if(WebCamTexture.devices[i].name != null)
				{
					Debug.Log("Found WebCam: " + WebCamTexture.devices[i].name);
					webcamTexture = new WebCamTexture(WebCamTexture.devices[i].name);
					target.renderer.sharedMaterial.mainTexture = webcamTexture;
					break;
				}
			}
			webcamTexture.requestedWidth 							= 480;
			webcamTexture.requestedHeight 							= 360;
			webcamTexture.requestedFPS 								= 15;

			yield return 0;

			webcamTexture.Play();
			Debug.Log("MAC OS X Webcam Capturing At: " + webcamTexture.width + " x " + webcamTexture.height);
			// WebCamTexture reports a very small size until frames arrive. If the width is still
			// under 100, the size is logged again after one second; nothing else changes.
			if(webcamTexture.width < 100)
			{
				yield return new WaitForSeconds(1f);
				Debug.Log("(After 1 Second) ... MAC OS X Webcam Capturing At: " + webcamTexture.width + " x " + webcamTexture.height);
			}
		}

		capturing = true;
        // Locks the buttons for one more second once the feed is running.
        getButtonTimeOut = 1f;
    }

    /// <summary>
    /// Turns the current webcam frame into a greyscale still, optionally builds a normal map from
    /// it, and writes both as PNGs to the save-slot folder. If Greyscale made nothing, nothing is
    /// written.
    /// </summary>
    private void GrabCapture()
    {
        Debug.Log("Grab Capture!");
        Greyscale();

        // A normal map is built only when a still exists and the flag is set.
        if (createNormalMapsOnCapture && capturedTexture != null)
        {
            if (capturedTexture != null) { normalMap = CreateNormalMap(capturedTexture); }
            // In the editor the normal map is still built and saved but not put on the material.
            if (normalMap != null && !Application.isEditor)
            {
                // Set New Normal-map:
                target.renderer.sharedMaterial.SetTexture("_BumpMap", normalMap);
            }
        }

        // The normal map is written only alongside the texture, never alone.
        if(capturedTexture != null)
		{
			byte[] bytes = capturedTexture.EncodeToPNG();
			Debug.Log("Saving Actor RenderTexture To: " + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomTexture.png");
			File.WriteAllBytes(Application.persistentDataPath + Engine.saveSlot + "/ActorCustomTexture.png", bytes);
			if(normalMap != null)
			{
				bytes = normalMap.EncodeToPNG();
				Debug.Log("Saving Normal Map To: " + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomBump.png");
				File.WriteAllBytes(Application.persistentDataPath + Engine.saveSlot + "/ActorCustomBump.png", bytes);
			}
		}
    }

    /// <summary>
    /// Waits a frame, then unloads unreferenced assets and forces a garbage collection.
    /// </summary>
    private IEnumerator CleanUpCapture()
    {
        yield return 0;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private Texture2D FlipHorizontal(Texture2D original)
    {
        if (original != null)
        {
            Debug.Log("Flipping Image...");
            Texture2D tex = new Texture2D(original.width, original.height);
            for (int y = 0; y < original.width; y++)
            {
                for (int x = 0; x < original.height; x++)
                {
                    tex.SetPixel(y, original.height - x - 1, original.GetPixel(y, x));
                }
            }
            tex.Apply();
            return tex;
        }
        else
        {
            return original;
        }
    }

    /// <summary>
    /// Copies the webcam frame into a new texture, runs AutoContrast on it, then sets each pixel's
    /// r, g and b to its grey value. The result becomes capturedTexture and the head's main
    /// texture. Nothing happens when webcamTexture is null.
    /// </summary>
    private void Greyscale()
    {
        Debug.Log("Converting Texture To Greyscale ...");
        if (webcamTexture != null)
        {
            Texture2D tex = null;

            if (webcamTexture != null)
            {
                Debug.Log("Creating New Texture - Sized At: " + webcamTexture.width + " x " + webcamTexture.height);
                // ARGB32 with no mip chain, the same size as the camera frame.
                tex = new Texture2D(webcamTexture.width, webcamTexture.height, TextureFormat.ARGB32, false);
                Debug.Log("Copying Pixels From Webcam texture To tex Variable .. ");
                Color[] webcamPixels = webcamTexture.GetPixels(0, 0, webcamTexture.width, webcamTexture.height);
                tex.SetPixels(webcamPixels);
                Debug.Log("Testing Pixel At 128x128: " + tex.GetPixel(128, 128));
            }

            // Contrast is adjusted on the colour pixels before the grey conversion.
            if (tex != null) { AutoContrast(tex); }

            if (tex != null)
            {
                Debug.Log("Format of Texture2D is: " + tex.format);
                Debug.Log("Applying Greyscale Filter .. (" + tex.width + " / " + tex.height + ")");
                // Color.grayscale gives one brightness value per pixel. Copying it into r, g and b
                // turns the pixel grey and keeps its alpha.
                for (int y = 0; y < tex.height; y++)
                {
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color col = tex.GetPixel(x, y);
                        col.r = tex.GetPixel(x, y).grayscale;
                        col.g = tex.GetPixel(x, y).grayscale;
                        col.b = tex.GetPixel(x, y).grayscale;

                        tex.SetPixel(x, y, col);
                    }
                }
                Debug.Log("Applying Changes to Texture");
                // Uploads all the SetPixel changes to the GPU once, after the loop.
                tex.Apply(true);
                Debug.Log("FINAL Format of Texture2D is: " + tex.format);
                Debug.Log("FINAL SIZE OF Texture2D is .. (" + tex.width + " / " + tex.height + ")");

                Debug.Log("Re-assigning Texture to mesh");
                capturedTexture = tex;
                // The still replaces the live feed on the shared material, so the head shows the
                // frozen frame from here on.
                target.renderer.sharedMaterial.mainTexture = tex;
            }
        }
    }

    /// <summary>
    /// Builds a tangent-space style normal map from the brightness differences of neighbouring
    /// pixels. Returns null for a null source.
    /// </summary>
    private Texture2D CreateNormalMap(Texture2D bumpSource)
    {
        Debug.Log("Creating Normal Map ...");

        if (bumpSource != null)
        {
            Texture2D bumpTexture = new Texture2D(bumpSource.width, bumpSource.height, TextureFormat.ARGB32, false);
            Debug.Log("Applying Bump Filter .. (" + bumpTexture.width + " / " + bumpTexture.height + ")");
            for (int y = 0; y < bumpTexture.height; y++)
            {
                for (int x = 0; x < bumpTexture.width; x++)
                {
                    // For border pixels these reads fall outside the texture; GetPixel resolves
                    // them through the source texture's wrap mode.
                    float greyLeft = bumpSource.GetPixel(x - 1, y).grayscale;
                    float greyRight = bumpSource.GetPixel(x + 1, y).grayscale;
                    float greyUp = bumpSource.GetPixel(x, y - 1).grayscale;
                    float greyDown = bumpSource.GetPixel(x, y + 1).grayscale;

                    // Maps a brightness difference in −1..1 to 0..1. For example, left 0.6 and
                    // right 0.4 give (0.2 + 1) × 0.5 = 0.6, and equal neighbours give 0.5.
                    float xDelta = ((greyLeft - greyRight) + 1) * 0.5f;
                    float yDelta = ((greyUp - greyDown) + 1) * 0.5f;

                    // Flat areas come out as (0.5, 0.5, 1), the colour of an unbent normal. Blue
                    // and alpha are always 1.
                    bumpTexture.SetPixel(x, y, new Color(xDelta, yDelta, 1.0f, 1.0f));
                }
            }
            Debug.Log("Creating Bump Texture");
            bumpTexture.Apply(true);
            return bumpTexture;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Adjusts the texture's CPU pixels in place with up to two passes: shifting all channels down
    /// by the darkest pixel's lowest channel, and scaling up from the brightest pixel's highest
    /// channel. Apply runs only if a pass changed pixels.
    /// </summary>
    private void AutoContrast(Texture2D tex)
    {

        Debug.Log("Applying Auto-Contrast ...");

        // 3 is the largest possible r+g+b, so the first pixel always counts as darkest so far.
        float darkestValue = 3;
        Color darkestColor = new Color();

        float lightestValue = 0;
        Color lightestColor = new Color();

        float feather = 0;

        bool texHasChanged = false;

        if (applyDarkerBlacks)
        {
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    // With <=, a later pixel that ties the darkest sum replaces the earlier one.
                    if (tex.GetPixel(x, y).r + tex.GetPixel(x, y).g + tex.GetPixel(x, y).b <= darkestValue)
                    {
                        darkestValue = tex.GetPixel(x, y).r + tex.GetPixel(x, y).g + tex.GetPixel(x, y).b;
                        darkestColor = tex.GetPixel(x, y);
                    }
                }
            }

            // Okay now we need to go through and minus this BLACK from everything

            if (darkestColor.r <= darkestColor.g && darkestColor.r <= darkestColor.b)
            {
                // feather becomes the smallest channel of the darkest pixel; if channels tie, the
                // first check that matches wins.
                feather = darkestColor.r;
            }
            else if (darkestColor.g <= darkestColor.r && darkestColor.g <= darkestColor.b)
            {
                feather = darkestColor.g;
            }
            else if (darkestColor.b <= darkestColor.r && darkestColor.b <= darkestColor.g)
            {
                feather = darkestColor.b;
            }

            // Keeps the shift 0.01 below that channel. Darkest (0.12, 0.10, 0.15) gives 0.09, and
            // a pixel (0.5, 0.4, 0.3) becomes (0.41, 0.31, 0.21). If the darkest channel is 0.01
            // or less, no shift happens.
            feather -= 0.01f;

            Debug.Log("AUTOCONTRAST: Darkest Value = " + feather);

            if (feather > 0)
            {
                for (int y = 0; y < tex.height; y++)
                {
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color darkPixel = tex.GetPixel(x, y);
                        // Channels at or below feather go to 0 rather than below zero.
                        if (darkPixel.r > feather) { darkPixel.r -= feather; } else { darkPixel.r = 0; }
                        if (darkPixel.g > feather) { darkPixel.g -= feather; } else { darkPixel.g = 0; }
                        if (darkPixel.b > feather) { darkPixel.b -= feather; } else { darkPixel.b = 0; }
                        tex.SetPixel(x, y, darkPixel);
                    }
                }
                texHasChanged = true;
            }

        }
        // now reset feather
        feather = 0; // blank out feather

        // The brighten pass runs only when applyAutoBrighten is set. It uses the pixels as left by
        // the darker-blacks pass.
        if (applyAutoBrighten)
        {
            // Find the brightest colour:
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    // lightestValue starts at 0, so the first pixel always qualifies, and with >=
                    // a later tie wins.
                    if (tex.GetPixel(x, y).r + tex.GetPixel(x, y).g + tex.GetPixel(x, y).b >= lightestValue)
                    {
                        lightestValue = tex.GetPixel(x, y).r + tex.GetPixel(x, y).g + tex.GetPixel(x, y).b;
                        lightestColor = tex.GetPixel(x, y);
                    }
                }
            }

            Debug.Log("AUTOCONTRAST: lightestColor = " + lightestColor);

            if (lightestColor.r >= lightestColor.g && lightestColor.r >= lightestColor.b)
            {
                // feather becomes the largest channel of the brightest pixel.
                feather = lightestColor.r;
            }
            else if (lightestColor.g >= lightestColor.r && lightestColor.g >= lightestColor.b)
            {
                feather = lightestColor.g;
            }
            else if (lightestColor.b >= lightestColor.r && lightestColor.b >= lightestColor.g)
            {
                feather = lightestColor.b;
            }

            feather -= 0.01f;

            Debug.Log("AUTOCONTRAST: lightestValue = " + feather);

            float ratio = 1f;

            if (feather > 0 && feather < 1f)
            {
                // The ratio is 2 minus feather. A brightest channel of 0.81 gives feather 0.80 and
                // ratio 1.2. A channel of 1.0 gives 0.99 and ratio 1.01, so the pass still runs;
                // only a brightest channel of 0.01 or less leaves the ratio at 1.
                ratio = 1 - feather + 1f;
            }
            else
            {
                ratio = 1f;
            }

            if (ratio != 1f)
            {
                Debug.Log("AUTOCONTRAST: Apply ratio = " + ratio);

                for (int y = 0; y < tex.height; y++)
                {
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color darkPixel = tex.GetPixel(x, y);

                        // With ratio 1.2, a channel of 0.5 becomes 0.6, while 0.85 would reach
                        // 1.02 and is held at 0.999.
                        if (darkPixel.r * ratio < 1) { darkPixel.r = darkPixel.r * ratio; } else { darkPixel.r = 0.999f; }
                        if (darkPixel.g * ratio < 1) { darkPixel.g = darkPixel.g * ratio; } else { darkPixel.g = 0.999f; }
                        if (darkPixel.b * ratio < 1) { darkPixel.b = darkPixel.b * ratio; } else { darkPixel.b = 0.999f; }

                        // Alpha is forced opaque on every scaled pixel.
                        darkPixel.a = 1f;
                        tex.SetPixel(x, y, darkPixel);
                    }
                }
                texHasChanged = true;
            }
            else
            {
                Debug.Log("AUTOCONTRAST: None needed.");
            }



        }

        // One Apply after both passes, with mipmap update requested.
        if (texHasChanged) { tex.Apply(true); }

    }

    /// <summary>
    /// Clears the static joystick latch once Interact is released, so the next press can fire a
    /// button again.
    /// </summary>
    void LateUpdate()
    {
        if (joystickButtonPressed && !cInput.GetButton("Interact"))
        {
            joystickButtonPressed = false;
        }
    }

    /// <summary>
    /// Looks up the object named Soundtrack and sends it StopAllMusic; nothing is sent if there is
    /// no such object.
    /// </summary>
    void StopMusic()
    {
        if (GameObject.Find("Soundtrack") != null)
        {
            GameObject go = GameObject.Find("Soundtrack");
            go.SendMessage("StopAllMusic");
        }
    }
    /// <summary>
    /// Static, so it is shared by all instances and keeps its value across scene loads. OnGUI
    /// counts it down in real time, and each button press sets it to 0.333 s or longer.
    /// </summary>
    private static float 	getButtonTimeOut;

    /// <summary>
    /// Draws a text button and reports a press from GUI.Button or from MatrixButtonTest's touch,
    /// mouse and Interact checks. A press sets the timeout to 0.333 s, so further OnGUI passes in
    /// the same frame return false.
    /// </summary>
    private bool MenuGUIButton(Rect rect, string text)
    {
        // During the timeout the button is still drawn, so the layout does not change, but it
        // never reports a press.
        if (getButtonTimeOut > 0)
        {
            GUI.Button(rect, text);
            return false;
        }

        if (GUI.Button(rect, text) || (getButtonTimeOut <= 0 && MatrixButtonTest(rect)))
        {
            getButtonTimeOut = 0.333f;
            return true;
        }

        return false;

    }

    /// <summary>
    /// Same as the text overload, drawn with the given style.
    /// </summary>
    private bool MenuGUIButton(Rect rect, string text, GUIStyle style)
    {
        if (getButtonTimeOut > 0)
        {
            GUI.Button(rect, text, style);
            return false;
        }

        if (GUI.Button(rect, text, style) || (getButtonTimeOut <= 0 && MatrixButtonTest(rect)))
        {
            getButtonTimeOut = 0.333f;
            return true;
        }

        return false;

    }

    /// <summary>
    /// Same logic for image buttons; used by the hairstyle swatches and the swatches with empty
    /// text.
    /// </summary>
    private bool MenuGUIButton(Rect rect, Texture2D tex)
    {
        if (getButtonTimeOut > 0)
        {
            GUI.Button(rect, tex);
            return false;
        }

        if (GUI.Button(rect, tex) || (getButtonTimeOut <= 0 && MatrixButtonTest(rect)))
        {
            getButtonTimeOut = 0.333f;
            return true;
        }

        return false;

    }

    /// <summary>
    /// True when the cursor from Engine.com is shown and the mouse lies inside the rectangle after
    /// transforming it by GUI.matrix. The mouse y is flipped from Input's bottom-left origin to
    /// GUI's top-left.
    /// </summary>
    private static bool MatrixMouseContains(Rect theRect)
    {
        // Transform rect based on matrix
        Vector2[] p = TransformRect(theRect, GUI.matrix);

        if (Engine.com.cursor.show)
        {
            if (ContainsPoint(p, new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reports a press inside the rectangle transformed by GUI.matrix. A touch that began this
    /// frame counts; so does the visible Engine cursor when the left mouse button went down or
    /// Interact is held, once the timeout is over and the joystick latch is clear.
    /// </summary>
    private static bool MatrixButtonTest(Rect theRect)
    {
        Vector2[] p = TransformRect(theRect, GUI.matrix);

        // Touch positions have their origin at the bottom-left, so y is flipped to GUI space. A
        // touch return does not set the timeout itself; MenuGUIButton does.
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (ContainsPoint(p, new Vector2(touch.position.x, Screen.height - touch.position.y))) { return true; }
                }
            }
        }

        if (Engine.com.cursor.show)
        {
            // Test if mouse is in a transformed version of the rect
            if (ContainsPoint(p, new Vector2(Engine.com.cursor.x, Screen.height - Engine.com.cursor.y)))
            {
                // While the cursor is over the rectangle, cursor.isButton is set to 0.15 on every
                // call.
                Engine.com.cursor.isButton = 0.15f;
                if (Input.GetMouseButtonDown(0) || (getButtonTimeOut <= 0 && !joystickButtonPressed && cInput.GetButton("Interact")))
                {
                    // Latching the joystick flag means a held Interact presses only one button
                    // until LateUpdate sees it released.
                    joystickButtonPressed = true;
                    getButtonTimeOut = 0.333f;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same as the other overload, plus a held shortcut button also counts, but only when
    /// Engine.build is MATRIX_FINAL. An empty shortcut name skips that check.
    /// </summary>
    private static bool MatrixButtonTest(Rect theRect, string shortcutKey)
    {
        Vector2[] p = TransformRect(theRect, GUI.matrix);

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (ContainsPoint(p, new Vector2(touch.position.x, Screen.height - touch.position.y))) { return true; }
                }
            }
        }

        if (Engine.com.cursor.show)
        {
            // Test if mouse is in a transformed version of the rect
            if (ContainsPoint(p, new Vector2(Engine.com.cursor.x, Screen.height - Engine.com.cursor.y)))
            {
                Engine.com.cursor.isButton = 0.15f;
                if (Input.GetMouseButtonDown(0) || (getButtonTimeOut <= 0 && !joystickButtonPressed && cInput.GetButton("Interact")))
                {
                    joystickButtonPressed = true;
                    getButtonTimeOut = 0.333f;
                    return true;
                }
            }
        }

        if (shortcutKey != string.Empty)
        {
            if (cInput.GetButton(shortcutKey) && Engine.build == ENGINEBUILD.MATRIX_FINAL) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Returns the rectangle's four corners after GUI.matrix, in the order top-left, top-right,
    /// bottom-right, bottom-left. With an identity matrix, (16, 880, 200, 64) gives (16, 880),
    /// (216, 880), (216, 944), (16, 944).
    /// </summary>
    private static Vector2[] TransformRect(Rect rect, Matrix4x4 matrix)
    {
        ArrayList points = new ArrayList();
        Vector3 vector = matrix.MultiplyPoint3x4(new Vector3(rect.x, rect.y, 1));
        points.Add(new Vector2(vector.x, vector.y));
        vector = matrix.MultiplyPoint3x4(new Vector3(rect.x + rect.width, rect.y, 1));
        points.Add(new Vector2(vector.x, vector.y));
        vector = matrix.MultiplyPoint3x4(new Vector3(rect.x + rect.width, rect.y + rect.height, 1));
        points.Add(new Vector2(vector.x, vector.y));
        vector = matrix.MultiplyPoint3x4(new Vector3(rect.x, rect.y + rect.height, 1));
        points.Add(new Vector2(vector.x, vector.y));

        Vector2[] points2 = (Vector2[])points.ToArray(typeof(Vector2));
        return points2;
    }
    /// <summary>
    /// Even-odd ray test: counts polygon edges that cross a horizontal line through p to the right
    /// of p. The half-open y checks skip horizontal edges, so the division never sees a zero
    /// height. For the corners above and p (100, 900), only the x = 216 edge is crossed right of p,
    /// so the result is true.
    /// </summary>
    private static bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
    {
        int poly = polyPoints.Length - 1;
        bool contained = false;
        for (int i = 0; i < polyPoints.Length; poly = i++)
        {
            if (((polyPoints[i].y <= p.y) && (p.y < polyPoints[poly].y)) || ((polyPoints[poly].y <= p.y) && (p.y < polyPoints[i].y)))
            {
                if (p.x < (((polyPoints[poly].x - polyPoints[i].x) * (p.y - polyPoints[i].y)) / (polyPoints[poly].y - polyPoints[i].y))
                    + polyPoints[i].x)
                    contained = !contained;
            }
        }
        return contained;
    }
    /// <summary>
    /// Each label method compares DialogLocalization.language against exact, case-sensitive names
    /// and falls back to English for anything else. They run on every OnGUI pass, so a change of
    /// language shows on the next pass. This one labels the confirm buttons in stages 1, 2 and 4.
    /// </summary>
    private string Yes()
    {
        if (DialogLocalization.language == "English")
        {
            return "Yes";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "是";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "예";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "はい";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Sí";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "sì";
        }
        else if (DialogLocalization.language == "German")
        {
            return "ja";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Oui";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "sim";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "да";
        }
        else
        {
            return "Yes";
        }
    }

    /// <summary>
    /// Labels the decline buttons in stages 1, 2 and 4; several languages return the same word as
    /// English.
    /// </summary>
    private string No()
    {
        if (DialogLocalization.language == "English")
        {
            return "No";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "没有";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "아니";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "いいえ";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "No";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "No";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Nein";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Non";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Não";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Нет";
        }
        else
        {
            return "No";
        }
    }
    /// <summary>
    /// Labels the forward button in stage 1 without a camera and in stages 5 to 8.
    /// </summary>
    private string Next()
    {
        if (DialogLocalization.language == "English")
        {
            return "Next";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "下一个";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "다음 것";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "次";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Siguiente";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Il prossimo";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Nächster";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Prochain";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Próximo";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "следующий";
        }
        else
        {
            return "Next";
        }
    }
    /// <summary>
    /// Labels the left button in stages 3 and 5 to 9.
    /// </summary>
    private string Back()
    {
        if (DialogLocalization.language == "English")
        {
            return "Back";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "背部";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "뒤로";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "バック";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Espalda";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Indietro";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Zurück";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Arrière";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Costas";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "назад";
        }
        else
        {
            return "Back";
        }
    }
    /// <summary>
    /// Labels the stage 3 button that grabs the frame.
    /// </summary>
    private string Capture()
    {
        if (DialogLocalization.language == "English")
        {
            return "Capture";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "捕获";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "포착";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "キャプチャー";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Capturar";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Catturare";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Erfassung";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Capture";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Capturar";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Захватить";
        }
        else
        {
            return "Capture";
        }
    }
    /// <summary>
    /// Labels the stage 9 button that starts SaveAndEndFaceRoom.
    /// </summary>
    private string Finish()
    {
        if (DialogLocalization.language == "English")
        {
            return "Finish";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "完";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "끝";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "フィニッシュ";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Terminar";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "finire";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Fertig";
        }
        else if (DialogLocalization.language == "French")
        {
            return "terminer";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Terminar";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Конец";
        }
        else
        {
            return "Finish";
        }
    }
    /// <summary>
    /// Second paragraph of the stage 1 panel when a camera exists, placed after a blank line.
    /// </summary>
    private string WouldYouLikeToCaptureYourFace()
    {
        if (DialogLocalization.language == "English")
        {
            return "Would you like to capture your face and become the hero of the wasteland?";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "你想捕捉你的脸，成为荒地的英雄吗？";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "당신의 얼굴을 포착하고 황무지의 영웅이되고 싶습니까?";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "あなたはあなたの顔を捉え、荒れ野の英雄になりたいですか？";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¿Te gustaría capturar tu rostro y convertirte en el héroe de la tierra baldía?";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Volete catturare la vostra faccia e diventare l'eroe del deserto?";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Möchten Sie Ihr Gesicht zu erfassen und der Held der Ödland geworden?";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Voulez-vous capturer votre visage et devenir le héros de la friche?";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Gostaria de capturar seu rosto e se tornar o herói do deserto?";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Вы хотите, чтобы захватить ваше лицо и стать героем пустоши?";
        }
        else
        {
            return "Would you like to capture your face and become the hero of the wasteland?";
        }
    }
    /// <summary>
    /// Panel text for stage -100 while either exit coroutine runs.
    /// </summary>
    private string SettingUpCharacter()
    {
        if (DialogLocalization.language == "English")
        {
            return "Setting Up Character... ";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "设置字符...";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "캐릭터 설정 중 ...";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "キャラクターの設定...";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Configuración de caracteres ...";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Impostazione di carattere ...";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Zeichen einrichten ...";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Configuration du caractère ...";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Configurando caracteres ...";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Настройка персонажа ...";
        }
        else
        {
            return "Setting Up Character... ";
        }
    }
    /// <summary>
    /// Question shown in stage 4 over the captured still.
    /// </summary>
    private string AreYouHappyWithThisCapture()
    {
        if (DialogLocalization.language == "English")
        {
            return "Are you happy with this capture?";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "你对这次拍摄感到满意吗？";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "이 포획에 행복합니까?";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "あなたはこのキャプチャに満足していますか？";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¿Estás contento con esta captura?";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Sei felice con questa cattura?";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Sind Sie zufrieden mit dieser Aufnahme?";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Êtes-vous satisfait de cette capture?";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Você está feliz com essa captura?";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Вы счастливы с этим захватом?";
        }
        else
        {
            return "Are you happy with this capture?";
        }
    }
    /// <summary>
    /// Title of the stage 5 group that holds the taper slider.
    /// </summary>
    private string MoveTheSliderToAdjustFaceShape()
    {
        if (DialogLocalization.language == "English")
        {
            return "Move the Slider to adjust the face shape!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "移动滑块以调整面部形状！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "슬라이더를 움직여 얼굴 모양을 조정하십시오!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "スライダを動かして顔の形を調整してください！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¡Mueva el control deslizante para ajustar la forma de la cara!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Spostare il cursore per regolare la forma del viso!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Bewegen Sie den Schieberegler, um die Gesichtsform anzupassen!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Déplacez le curseur pour régler la forme du visage!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Mova o controle deslizante para ajustar a forma do rosto!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Переместите ползунок, чтобы скорректировать форму лица!";
        }
        else
        {
            return "Move the Slider to adjust the face shape!";
        }
    }
    /// <summary>
    /// Title of the stage 6 group above the five skin swatches.
    /// </summary>
    private string TapOnAColourSkin()
    {
        if (DialogLocalization.language == "English")
        {
            return "Tap on a colour to change skin tone!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "点击颜色改变肤色！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "피부색을 바꾸려면 색상을 탭하십시오!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "色をタップして肌の色調を変えましょう！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Toque en un color para cambiar el tono de la piel!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Toccare un colore per cambiare il tono della pelle!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Klopfen Sie auf eine Farbe, um Hautton zu ändern!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Appuyez sur une couleur pour changer la teinte de la peau!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Toque em uma cor para mudar o tom de pele!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Нажмите на цвет, чтобы изменить тон кожи!";
        }
        else
        {
            return "Tap on a colour to change skin tone!";
        }
    }
    /// <summary>
    /// Title of the stage 8 group above the two rows of hair-colour swatches.
    /// </summary>
    private string TapOnAColourHair()
    {
        if (DialogLocalization.language == "English")
        {
            return "Tap on a colour to change hair colour!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "点击颜色改变头发的颜色！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "머리 색깔을 바꾸려면 색상을 탭하십시오!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "ヘアカラーを変更するには、色をタップしてください！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¡Golpee ligeramente en un color para cambiar color de pelo!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Toccare un colore per cambiare il colore dei capelli!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Klopfen Sie auf eine Farbe, um Haarfarbe zu ändern!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Appuyez sur une couleur pour changer la couleur des cheveux!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Toque em uma cor para mudar a cor do cabelo!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Нажмите на цвет, чтобы изменить цвет волос!";
        }
        else
        {
            return "Tap on a colour to change hair colour!";
        }
    }
    /// <summary>
    /// Title of the stage 7 group above the hairstyle image buttons.
    /// </summary>
    private string TapOnAHair()
    {
        if (DialogLocalization.language == "English")
        {
            return "Tap on a style to change the hair!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "点击一个样式来改变头发！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "스타일을 탭하면 머리카락이 바뀝니다!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "スタイルをタップして髪を変える！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¡Golpee ligeramente en un estilo para cambiar el pelo!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Toccare uno stile per cambiare i capelli!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Tippen Sie auf einen Stil, um das Haar zu ändern!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Appuyez sur un style pour changer les cheveux!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Toque em um estilo para mudar o cabelo!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Нажмите на стиль, чтобы изменить волосы!";
        }
        else
        {
            return "Tap on a style to change the hair!";
        }
    }
    /// <summary>
    /// First line of the stage 9 panel, joined to YoureDone2 with one newline.
    /// </summary>
    private string YoureDone1()
    {
        if (DialogLocalization.language == "English")
        {
            return "You're done in the Face Room!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "你完成了在面部室！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "얼굴 방에서 끝났어!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "あなたは顔の部屋でやった！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "¡Ya terminaste en la sala de estar!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Hai finito nella stanza faccia!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Du bist im Gesichtszimmer fertig!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Vous avez terminé dans la salle du visage!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Você terminou na sala de visitas!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Вы сделали в лицо комнате!";
        }
        else
        {
            return "You're done in the Face Room!";
        }
    }
    /// <summary>
    /// Second line of the stage 9 panel, naming the Finish button.
    /// </summary>
    private string YoureDone2()
    {
        if (DialogLocalization.language == "English")
        {
            return "Click Finish to save your character!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "单击完成以保存您的角色！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "마침을 클릭하여 캐릭터를 저장하십시오!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "あなたのキャラクターを保存するには、完了をクリックしてください！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Haga clic en Finalizar para guardar su personaje.";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Fare clic su Fine per salvare il tuo personaggio!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Klicken Sie auf Fertig stellen, um den Charakter zu speichern!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Cliquez sur Terminer pour enregistrer votre personnage!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Clique em Concluir para salvar seu personagem!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Нажмите кнопку Готово, чтобы сохранить свой характер!";
        }
        else
        {
            return "Click Finish to save your character!";
        }
    }
    /// <summary>
    /// Second paragraph of the stage 1 panel when no camera was listed, shown above the single Next
    /// button.
    /// </summary>
    private string NoWebcam()
    {
        if (DialogLocalization.language == "English")
        {
            return "There are no cameras detected on this device so the default face will be used.";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "在此设备上没有检测到相机，因此将使用默认脸部。";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "이 장치에는 카메라가 감지되지 않으므로 기본 얼굴이 사용됩니다.";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "このデバイスでカメラが検出されないので、デフォルトの顔が使用されます。";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "No hay cámaras detectadas en este dispositivo por lo que se usará la cara predeterminada.";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Non ci sono telecamere rilevate su questa periferica verrà utilizzata la faccia predefinito.";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Auf diesem Gerät werden keine Kameras erkannt, so dass das Standardbild verwendet wird.";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Il n'y a pas de caméras détectées sur cet appareil, donc la face par défaut sera utilisée.";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Não há câmeras detectadas neste dispositivo para que o rosto padrão seja usado.";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Там нет обнаруженных на этом устройстве, поэтому будет использоваться лицо по умолчанию камеры.";
        }
        else
        {
            return "There are no cameras detected on this device so the default face will be used.";
        }
    }
    /// <summary>
    /// Question shown in stage 2 while the head is hidden.
    /// </summary>
    private string UseDefaultFaceLabel()
    {
        if (DialogLocalization.language == "English")
        {
            return "The default face for your main character will be used. Are you sure?";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "将使用您的主要字符的默认面。 你确定？";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "주인공의 기본 얼굴이 사용됩니다. 확실합니까?";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "メインキャラクターのデフォルトの顔が使用されます。 本気ですか？";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Se utilizará la cara predeterminada para su personaje principal. ¿Estás seguro?";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Verrà utilizzato il volto di default per il tuo personaggio principale. Sei sicuro?";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Die Voreinstellung für Ihr Hauptzeichen wird verwendet. Bist du sicher?";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Le visage par défaut de votre personnage principal sera utilisé. Êtes-vous sûr?";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "O rosto padrão do personagem principal será usado. Você tem certeza?";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "будет использоваться по умолчанию для вашего лица главного героя. Ты уверен?";
        }
        else
        {
            return "The default face for your main character will be used. Are you sure?";
        }
    }
    /// <summary>
    /// Instruction shown in stage 3 while the live feed is on the head.
    /// </summary>
    private string PositionYourFace()
    {
        if (DialogLocalization.language == "English")
        {
            return "Position your face so that it fits nicely over the character. Once ready, click Capture!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "定位你的脸，以便它适合在字符。 准备好后，单击捕获！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "캐릭터와 잘 어울리도록 얼굴을 배치하십시오. 준비가되면 캡처를 클릭하십시오!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "あなたの顔をキャラクターにうまく収まるように配置してください。 準備が整ったら、[キャプチャ]をクリックします。";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Coloque su cara para que encaje perfectamente sobre el personaje. Una vez que esté listo, haga clic en Capturar.";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Posizionare il viso in modo che si adatta bene sul carattere. Una volta pronti, fare clic su Cattura!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Positionieren Sie Ihr Gesicht, so dass es schön über dem Charakter passt. Klicken Sie abschließend auf Capture!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Placez votre visage de sorte qu'il s'adapte bien sur le personnage. Une fois prêt, cliquez sur Capture!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Posicione seu rosto para que ele se encaixa bem sobre o personagem. Quando estiver pronto, clique em Capturar!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Расположите лицо так, что она прекрасно вписывается по характеру. После того, как готов, используйте кнопку захвата!";
        }
        else
        {
            return "Position your face so that it fits nicely over the character. Once ready, click Capture!";
        }
    }
    /// <summary>
    /// First paragraph of the stage 1 panel in both the camera and no-camera versions.
    /// </summary>
    private string WelcomeToFaceRoom()
    {
        if (DialogLocalization.language == "English")
        {
            return "Welcome to the Face Room!";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "欢迎来到脸房！";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "얼굴 방에 오신 것을 환영합니다!";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "ようこそ顔部屋！";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Bienvenido a la sala de la cara!";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "Benvenuti nella stanza faccia!";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Willkommen im Gesichtraum!";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Bienvenue à la salle du visage!";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Bem-vindo ao quarto de rosto!";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Добро пожаловать в лицо комнате!";
        }
        else
        {
            return "Welcome to the Face Room!";
        }

    }
    /// <summary>
    /// Text of the title bar, drawn on every OnGUI pass whatever the stage.
    /// </summary>
    private string FaceRoomLabel()
    {
        if (DialogLocalization.language == "English")
        {
            return "FaceRoom";
        }
        else if (DialogLocalization.language == "Chinese")
        {
            return "面部房间";
        }
        else if (DialogLocalization.language == "Korean")
        {
            return "얼굴 방";
        }
        else if (DialogLocalization.language == "Japanese")
        {
            return "フェイスルーム";
        }
        else if (DialogLocalization.language == "Spanish")
        {
            return "Sala de la cara";
        }
        else if (DialogLocalization.language == "Italian")
        {
            return "camera faccia";
        }
        else if (DialogLocalization.language == "German")
        {
            return "Gesicht Zimmer";
        }
        else if (DialogLocalization.language == "French")
        {
            return "Chambre de visage";
        }
        else if (DialogLocalization.language == "Portuguese")
        {
            return "Quarto da cara";
        }
        else if (DialogLocalization.language == "Russian")
        {
            return "Лицо Номер";
        }
        else
        {
            return "FaceRoom";
        }

    }
}
