/*
 * Tests small scene components one at a time. Each test resets the Driver, builds GameObjects
 * holding the components under test, advances frames or simulated seconds, and then asserts on
 * transforms, renderers, PlayerPrefs, logs or drawn GUI text. Static game state that later tests
 * share (DialogUI.ended, Driver.platform, Engine.build) is changed only inside try/finally, so a
 * failing assert cannot leave it altered. Several tests build an object inactive and activate it
 * only after its fields are wired, so the components' Awake and OnEnable already see those
 * references.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests
{
	/// <summary>
	/// Creates a root object and adds the given components in order; with no types it is a bare
	/// object with only its Transform.
	/// </summary>
	static Transform Part(string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		foreach (Type t in components) g.AddComponent(t);
		return g.transform;
	}

	/// <summary>
	/// The part is built at the world origin and only then parented, and assigning Transform.parent
	/// keeps world position. A child therefore stays at world (0,0,0) until the caller moves it,
	/// which is why J110 sets localPosition to zero afterwards.
	/// </summary>
	static Transform Child(Transform parent, string name, params Type[] components)
	{
		Transform c = Part(name, components);
		c.parent = parent;
		return c;
	}

	// Ground on layer 9 (one of the blob shadow's ray layers), its top at y 0.
	static void Ground()
	{
		Transform g = Part("Ground", typeof(BoxCollider));
		g.gameObject.layer = 9;
		// The centre at y -0.5 with a height of 1 puts the top face at 0. The 20 by 20 scale
		// covers x and z from -10 to 10, so anything more than 10 units out has no ground under
		// it.
		g.position = new Vector3(0, -0.5f, 0);
		g.localScale = new Vector3(20, 1, 20);
	}

	static float Alpha(Graphic g)
	{
		// Reads the alpha held by the CanvasRenderer, which is separate from Graphic.color.a; the
		// raw image test checks color.a instead.
		return g.canvasRenderer.GetAlpha();
	}

	[Fact]
	public void J06_DebugButtonDestroysMenuThenLoadsArena()
	{
		Driver.Reset();
		GameObject menu = new GameObject("Menu");
		((DebugSinglePlayerButton)new GameObject("Debug").AddComponent(typeof(DebugSinglePlayerButton))).destroyThisFirst = menu;
		// One frame runs first so the button exists and has drawn before the click arrives.
		Driver.RunFrames(1);
		// The click is centred horizontally and sits 32 pixels in from the Screen.height edge,
		// where the debug button is expected.
		Driver.Click(new Vector2(Screen.width / 2, Screen.height - 32));
		Driver.RunFrames(2);
		// Unity's overloaded == treats a destroyed object as null, so this confirms that
		// destroyThisFirst was destroyed.
		Assert.True(menu == null);
		Assert.Contains("Loading Single Player Arena .. Please Wait ..", Driver.guiTexts);
		// The level change follows the loading text, so the test waits another second before
		// checking the loaded level name.
		Driver.RunSeconds(1);
		Assert.Equal("ArenaSmall - Zombies", Application.loadedLevelName);
	}

	[Fact]
	public void J11_OptionsAreStoredAsRawKeysAndReadBack()
	{
		Driver.Reset();
		GameObject options = new GameObject("Options");
		// The object stays inactive, so none of the three components runs Awake or Start; only the
		// setters called below write the prefs.
		options.SetActive(false);
		CameraRelativeControl crc = (CameraRelativeControl)options.AddComponent(typeof(CameraRelativeControl));
		TouchButtons tb = (TouchButtons)options.AddComponent(typeof(TouchButtons));
		Soundtrack st = (Soundtrack)options.AddComponent(typeof(Soundtrack));
		crc.SetInvertYAxis(1);
		crc.SetCameraSensitivityX(3.5f);
		crc.SetCameraSensitivityY(1.5f);
		tb.ShowContextualInteractionButton(0);
		tb.ShowContextualAdrenalineButton(1);
		tb.ShowContextualWeaponSwitcherButton(0);
		st.UpdateMusicVolume(0.25f);
		Assert.Equal(1, PlayerPrefs.GetInt("USER_INVERT_CAMERA_Y"));
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("USER_CAMERA_SENSITIVITY_X"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("USER_CAMERA_SENSITIVITY_Y"));
		Assert.Equal(1, PlayerPrefs.GetInt("USER_CONTEXTUAL_ADRENALINE"));
		// The default of 5 makes this fail if the key was never written, because a missing key
		// would read back 5 instead of 0.
		Assert.Equal(0, PlayerPrefs.GetInt("USER_CONTEXTUAL_WEAPONSWITCHER", 5));
		// The component keeps its own copy of the stored invert value as well.
		Assert.Equal(1, crc.invertYAxis);
		// The next level's music manager reads the stored volume.
		Assert.Equal(0.25f, ((Soundtrack)new GameObject("Music").AddComponent(typeof(Soundtrack))).userMusicMultiplier);
	}

	[Fact]
	public void J12_GraphicsQualityGoesIntoDialogToken()
	{
		Driver.Reset();
		new GameObject("Dialog UI").AddComponent(typeof(DialogUI));
		// Written after DialogUI exists but before the link component is added, so the link reads
		// 2 when it starts.
		PlayerPrefs.SetInt("CUSTOM_GRAPHICS_QUALITY", 2);
		new GameObject("Link").AddComponent(typeof(LDC_LinkGraphicsToToken));
		// Three frames let both DialogUI and the link start and the token be written.
		Driver.RunFrames(3);
		Assert.Equal(2f, DialogUI.GetTokenAsFloat("Local Variable 1"));
	}

	[Fact]
	public void J100_TitleFadesInAndRestartsAfterDialog()
	{
		Driver.Reset();
		// With ended set to true no dialog is running, so the title starts fading at once.
		DialogUI.ended = true;
		FadeInPBTitle t = (FadeInPBTitle)new GameObject("Title").AddComponent(typeof(FadeInPBTitle));
		t.logo = (Image)Part("Logo", typeof(Image)).GetComponent(typeof(Image));
		t.news = (Image)Part("News", typeof(Image)).GetComponent(typeof(Image));
		t.newsText = (Text)Part("News Text", typeof(Text)).GetComponent(typeof(Text));
		Driver.RunSeconds(1.5f);
		// After 1.5 seconds the news text is fully shown and the logo has not yet begun; by 6.5
		// seconds the logo is fully faded in.
		Assert.Equal(1f, Alpha(t.newsText));
		Assert.Equal(0f, Alpha(t.logo));
		Driver.RunSeconds(5f);
		Assert.Equal(1f, Alpha(t.logo));
		try
		{
			// A running dialog hides all three graphics within two frames.
			DialogUI.ended = false;
			Driver.RunFrames(2);
			Assert.False(t.logo.enabled || t.news.enabled || t.newsText.enabled);
		}
		finally { DialogUI.ended = true; }
		// Half a second after the dialog ends, the sequence has restarted: the logo is enabled but
		// back at alpha 0, and the news is fading in again.
		Driver.RunSeconds(0.5f);
		Assert.True(t.logo.enabled);
		Assert.Equal(0f, Alpha(t.logo));
		Assert.True(Alpha(t.news) > 0f);
	}

	[Fact]
	public void J100_RawImageBackgroundFadesToFortyPercent()
	{
		Driver.Reset();
		GameObject go = new GameObject("Splash");
		// Inactive while background and logo are assigned, then activated at the end, so the fade
		// begins with both references in place.
		go.SetActive(false);
		FadeInRawImage f = (FadeInRawImage)go.AddComponent(typeof(FadeInRawImage));
		f.background = (RawImage)go.AddComponent(typeof(RawImage));
		f.logo = (Image)Part("Logo", typeof(Image)).GetComponent(typeof(Image));
		go.SetActive(true);
		Driver.RunSeconds(1);
		// Halfway through the logo fade: alpha 0.5 after one second, checked to two decimals.
		Assert.Equal(0.5f, f.logo.color.a, 2);
		Driver.RunSeconds(2);
		// The background stops at 0.4 alpha rather than going fully opaque, while the logo reaches
		// 1 within three seconds.
		Assert.Equal(0.4f, f.background.color.a, 4);
		Assert.Equal(1f, f.logo.color.a);
	}

	[Fact]
	public void J101_DebugHudTurnsShadowsOffAndBlobShadowsOn()
	{
		Driver.Reset();
		Ground();
		Transform actor = Part("Actor");
		// Two units above the ground top, so the shadow has ground beneath it.
		actor.position = new Vector3(0, 2, 0);
		Transform shadow = Child(actor, "Blob", typeof(MeshRenderer), typeof(BlobShadow));
		// The renderer and the BlobShadow both start disabled, so the asserts show DebugHUD
		// switching them on.
		shadow.renderer.enabled = false;
		((BlobShadow)shadow.GetComponent(typeof(BlobShadow))).enabled = false;
		Light sun = (Light)Part("Sun", typeof(Light)).GetComponent(typeof(Light));
		sun.shadows = LightShadows.Soft;
		sun.gameObject.AddComponent(typeof(DebugHUD));
		// Five frames give DebugHUD time to replace the light's real-time shadows with blob
		// shadows.
		Driver.RunFrames(5);
		Assert.Equal(LightShadows.None, sun.shadows);
		Assert.True(((BlobShadow)shadow.GetComponent(typeof(BlobShadow))).enabled);
		Assert.True(shadow.renderer.enabled);
	}

	[Fact]
	public void J110_BlobShadowSitsOnGroundAndHidesOffIt()
	{
		Driver.Reset();
		Ground();
		Transform actor = Part("Actor");
		// x 3 lies inside the ground's span of minus 10 to plus 10.
		actor.position = new Vector3(3, 2, 0);
		Transform shadow = Child(actor, "Blob", typeof(MeshRenderer), typeof(BlobShadow));
		shadow.localPosition = Vector3.zero;
		Driver.RunFrames(3);
		// The shadow rests 0.05 above the ground top at y 0 and keeps the actor's x of 3.
		Assert.Equal(0.05f, shadow.position.y, 4);
		Assert.Equal(3f, shadow.position.x, 4);
		Assert.True(shadow.renderer.enabled);
		// x 50 is beyond the ground's edge at 10, so nothing is under the actor and the shadow's
		// renderer is turned off.
		actor.position = new Vector3(50, 2, 0);
		Driver.RunFrames(2);
		Assert.False(shadow.renderer.enabled);
	}

	[Fact]
	public void J111_LensFlareControllerDimsFarFlares()
	{
		Driver.Reset();
		LensFlare far = (LensFlare)Part("Lamp", typeof(LensFlare)).GetComponent(typeof(LensFlare));
		far.brightness = 2;
		far.transform.position = new Vector3(0, 0, 66);
		// The tagged sun flare is the second of the two flares the controller reports finding.
		Part("Sun", typeof(LensFlare)).gameObject.tag = "SunLensFlare";
		LensFlareController c = (LensFlareController)Part("Camera", typeof(Camera), typeof(LensFlareController)).GetComponent(typeof(LensFlareController));
		c.gameObject.tag = "MainCamera";
		Driver.RunSeconds(1);
		Assert.Same(c, LensFlareController.com);
		Assert.Contains("Found 2 Lens Flares. Starting Lens Flare Controller ...", Driver.log);
		// The controller records each flare's starting brightness, including the far lamp's 2, and
		// shows the lamp at 66 units dimmed to 1.
		Assert.Contains(2f, c.originalBrightness);
		Assert.Equal(1f, far.brightness, 3);
	}

	[Fact]
	public void J111_ComputerScreenFlickersWithItsLights()
	{
		Driver.Reset();
		Transform screen = Part("Screen", typeof(MeshRenderer));
		// A scale of 2 by 3 sets the upper bounds checked every frame: x stays within 0.01 to 2
		// and z within 0.01 to 3.
		screen.localScale = new Vector3(2, 1, 3);
		FlickeringComputerScreen f = (FlickeringComputerScreen)screen.gameObject.AddComponent(typeof(FlickeringComputerScreen));
		f.lightFlare = (Light)Part("Glow", typeof(Light)).GetComponent(typeof(Light));
		f.lensFlare = (LensFlare)Part("Flare", typeof(LensFlare)).GetComponent(typeof(LensFlare));
		bool on = false, off = false;
		// Over a hundred frames, the light and the lens flare must follow the screen renderer in
		// every frame, and both the on and off states must appear at least once.
		for (int i = 0; i < 100; i++)
		{
			Driver.RunFrames(1);
			Assert.InRange(screen.localScale.x, 0.01f, 2f);
			Assert.InRange(screen.localScale.z, 0.01f, 3f);
			Assert.Equal(screen.renderer.enabled, f.lightFlare.enabled);
			Assert.Equal(screen.renderer.enabled, f.lensFlare.enabled);
			if (screen.renderer.enabled) on = true; else off = true;
		}
		Assert.True(on && off);
	}

	[Fact]
	public void J113_LoopedEffectStopsThenIsDestroyedWithItsHolder()
	{
		Driver.Reset();
		// The holder destroys itself once it has no children, so destroying the effect child
		// should also remove the holder.
		Transform holder = Part("Effects", typeof(CFX_AutodestructWhenNoChildren));
		Transform fx = Child(holder, "Smoke", typeof(ParticleSystem), typeof(CFX3_AutoStopLoopedEffect), typeof(CFX_ShurikenThreadFix));
		ParticleSystem ps = (ParticleSystem)fx.GetComponent(typeof(ParticleSystem));
		// With a half-second particle life, particles linger about that long after emission stops
		// before the system dies.
		ps.startLifetime = 0.5f;
		((AutoDestructParticleSystem)fx.gameObject.AddComponent(typeof(AutoDestructParticleSystem))).ps = ps;
		// Emission is off right after setup and is only turned on during the first two seconds.
		Assert.False(ps.enableEmission);
		Driver.RunSeconds(2);
		Assert.True(ps.enableEmission && ps.isPlaying);
		Driver.RunSeconds(0.7f);
		// After another 0.7 seconds the looped effect has stopped playing, but its last particles
		// are still alive and fx still exists.
		Assert.False(ps.isPlaying);
		Assert.True(ps.IsAlive() && fx != null);
		Driver.RunSeconds(1.5f);
		// After 1.5 more seconds the particles are gone, fx is destroyed, and its now empty holder
		// goes with it.
		Assert.True(fx == null && holder == null);
	}

	[Fact]
	public void J114_MotionHelpersMoveAndTurnByTime()
	{
		Driver.Reset();
		Transform mover = Part("Mover");
		// A yaw of 90 turns local forward into world +x, and the 30 degree roll turns about that
		// same axis. Moving along local forward at speed 2 for one second therefore gives x 2 and
		// leaves the roll at 30.
		mover.eulerAngles = new Vector3(0, 90, 30);
		constantMovement cm = (constantMovement)mover.gameObject.AddComponent(typeof(constantMovement));
		cm.direction = Vector3.forward;
		cm.speed = 2;
		Transform spinner = Part("Spinner", typeof(LoadingRotation));
		Transform sky = Part("Sky", typeof(Sky));
		Transform bolt = Part("Bolt", typeof(CFX3_Demo_Translate));
		Transform cam = Part("Demo Camera");
		// The camera starts 10 units from the centre, which is placed at the origin.
		cam.position = new Vector3(10, 0, 0);
		((CFX_Demo_RotateCamera)cam.gameObject.AddComponent(typeof(CFX_Demo_RotateCamera))).rotationCenter = Part("Center");
		Driver.RunSeconds(1);
		Assert.Equal(2f, mover.position.x, 3);
		Assert.Equal(30f, mover.eulerAngles.z, 2);
		Assert.Equal(45f, spinner.eulerAngles.y, 2);
		Assert.Equal(0.5f, sky.eulerAngles.z, 3);
		Assert.Equal(30f, bolt.position.z, 2);
		// A point 10 units from the origin with z -5 lies 30 degrees round from +x (10 × sin 30° =
		// 5), and a magnitude of 10 shows the orbit keeps its radius.
		Assert.Equal(-5f, cam.position.z, 2);
		Assert.Equal(10f, cam.position.magnitude, 3);
	}

	[Fact]
	public void J115_LimbLagsBehindPoseAndBonesKeepPositionAndScale()
	{
		Driver.Reset();
		// heavyLimb, SkinnedMeshRenderer and preserveLocalPosition share the rig object, and the
		// arm is the only limb and the only bone.
		Transform rig = Part("Rig", typeof(MeshRenderer), typeof(heavyLimb), typeof(SkinnedMeshRenderer), typeof(preserveLocalPosition));
		Transform arm = Child(rig, "Arm");
		arm.localPosition = new Vector3(0, 1, 0);
		((heavyLimb)rig.GetComponent(typeof(heavyLimb))).limbs = new[] { arm };
		SkinnedMeshRenderer smr = (SkinnedMeshRenderer)rig.GetComponent(typeof(SkinnedMeshRenderer));
		smr.bones = new[] { arm };
		((preserveLocalPosition)rig.GetComponent(typeof(preserveLocalPosition))).skinnedMeshRenderer = smr;
		arm.gameObject.AddComponent(typeof(LoadingRotation));	// stands for the animation: the pose turns 45 degrees a second
		Driver.RunFrames(1);
		// After the first frame the arm is pushed to y 3 and scale 2; preserveLocalPosition must
		// restore both.
		arm.localPosition = new Vector3(0, 3, 0);
		arm.localScale = Vector3.one * 2;
		Driver.RunSeconds(2);
		Assert.Equal(new Vector3(0, 1, 0), arm.localPosition);
		Assert.Equal(Vector3.one, arm.localScale);
		// At 45 degrees a second, the pose turns roughly 90 degrees over the run, so a limb angle
		// between 45 and 60 shows the limb trailing behind.
		Assert.InRange(arm.localEulerAngles.y, 45f, 60f);
	}

	[Fact]
	public void J116_SwitchToLeverPullRewindsAndShowsTheLever()
	{
		Driver.Reset();
		Transform adv = Part("Adventurer", typeof(Animation)), armor = Part("Armored", typeof(Animation));
		Child(adv, "adventurer", typeof(MeshRenderer));
		Child(armor, "adventureArmor", typeof(MeshRenderer));
		adv.animation.wrapMode = armor.animation.wrapMode = WrapMode.Loop;
		Transform chest = Part("Chest", typeof(MeshRenderer), typeof(Animation));
		Child(chest, "Lid", typeof(MeshRenderer));
		Transform lever = Part("Lever", typeof(Animation));
		Child(lever, "Handle", typeof(MeshRenderer));
		Child(lever, "Base", typeof(MeshRenderer));
		GameObject go = new GameObject("Showcase");
		// Inactive until every field and the GUIText are set, then activated once wiring is done.
		go.SetActive(false);
		go.AddComponent(typeof(GUIText));
		showCaseAnimation s = (showCaseAnimation)go.AddComponent(typeof(showCaseAnimation));
		s.animations = new[] { "walk", "pullLever" };
		s.adventurer = adv; s.adventurerArmor = armor; s.treasureChest = chest; s.lever = lever;
		s.sword = Part("Sword", typeof(MeshRenderer));
		s.shield = Part("Shield", typeof(MeshRenderer));
		s.footStepAudio = new[] { Part("Step", typeof(AudioSource)) };
		go.SetActive(true);
		Driver.RunSeconds(0.5f);
		// The first entry, walk, plays on the adventurer under the name walkSword.
		Assert.True(adv.animation.IsPlaying("walkSword"));
		// RightArrow advances to the next entry in animations.
		Driver.PressKey(KeyCode.RightArrow);
		Driver.RunFrames(2);
		Assert.EndsWith("Currently playing: pullLever", go.guiText.text);
		// The animations loop, so a normalizedTime within 0 to 0.05 shows pullLever was rewound to
		// its start rather than resumed.
		Assert.InRange(adv.animation["pullLever"].normalizedTime, 0f, 0.05f);
		Assert.True(lever.animation.IsPlaying("leverPull"));
		// The lever handle becomes visible while the chest, sword and shield are hidden.
		Assert.True(lever.GetChild(0).renderer.enabled && !chest.renderer.enabled);
		Assert.False(s.sword.renderer.enabled || s.shield.renderer.enabled);
	}

	[Fact]
	public void J117_SceneHelpersSetUpTheLevelOnMobile()
	{
		Driver.Reset();
		// Both values are static and shared with later tests, so they are saved here and restored
		// in the finally block.
		RuntimePlatform platform = Driver.platform;
		ENGINEBUILD build = Engine.build;
		try
		{
			// Setting Android makes the mobile-only helpers act.
			Driver.platform = RuntimePlatform.Android;
			new GameObject("Engine").AddComponent(typeof(Engine));
			// Five objects must all end up destroyed, the first four within two frames;
			// DestroyOnQuality is given the current quality level so that it matches.
			GameObject[] gone = {
				Part("Editor Marker", typeof(Destroy)).gameObject, Part("NavMesh", typeof(NavMeshSetup)).gameObject,
				Part("Desktop Only", typeof(DestroyOnMobile)).gameObject, Part("Fancy", typeof(DestroyOnQuality)).gameObject,
				Part("Rotation", typeof(SetupScreenRotation)).gameObject };
			((DestroyOnQuality)gone[3].GetComponent(typeof(DestroyOnQuality))).qualityToDelete = QualitySettings.GetQualityLevel();
			Transform hidden = Part("Markers", typeof(MeshRenderer), typeof(DisableRenderers));
			Transform marker = Child(hidden, "Marker", typeof(MeshRenderer));
			Transform group = Part("Colliders", typeof(NPC_ColliderGroup));
			Transform box = Child(group, "Box", typeof(MeshRenderer));
			Transform keep = Part("Keep", typeof(DontDestroyOnLoad));
			SFX sfx = (SFX)Part("SFX", typeof(SFX)).GetComponent(typeof(SFX));
			Driver.RunFrames(2);
			// After two frames the first four are gone, but the screen-rotation object is still
			// present.
			Assert.Equal(new[] { true, true, true, true, false }, Array.ConvertAll(gone, g => g == null));
			Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
			Assert.False(Screen.autorotateToPortrait);
			// Renderers are disabled on the DisableRenderers object and its child, and on the box
			// under the NPC collider group.
			Assert.False(marker.renderer.enabled || hidden.renderer.enabled || box.renderer.enabled);
			Assert.Same(sfx, SFX.com);
			// After 1.2 more seconds the screen-rotation object has destroyed itself as well.
			Driver.RunSeconds(1.2f);
			Assert.True(Array.TrueForAll(gone, g => g == null));
			// On a level load the DontDestroyOnLoad object survives and the SFX object does not.
			Application.LoadLevel("Next");
			Driver.RunFrames(1);
			Assert.True(keep != null && sfx == null);
		}
		finally { Driver.platform = platform; Engine.build = build; }
	}
}
