using UnityEngine;
using Xunit;
using static TestScene;

public class PlayerTests
{
	/// <summary>
	/// Setting the parent before localPosition makes the offset relative to the parent, so a pivot
	/// at (0.3, 1, 0) under a player at the origin sits at world (0.3, 1, 0).
	/// </summary>
	static Transform Child(GameObject parent, string name, Vector3 local)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = local;
		return t;
	}

	/// <summary>
	/// The controller sits on a new child at the holder's origin. Callers then fill in w.weapon
	/// (prefab, launch point, range) as each test needs.
	/// </summary>
	static WeaponController Weapon(GameObject holder, string name, WR_WEAPONTYPE type)
	{
		WeaponController w = (WeaponController)Child(holder, name, Vector3.zero).gameObject.AddComponent(typeof(WeaponController));
		w.type = type;
		return w;
	}

	// A player as its prefab sets it up, with the camera rig, the controls and the HUD of a level.
	static PlayerController Player()
	{
		// These are statics that survive Driver.Reset's scene, so each build puts back normal
		// time, melee mode and a living player.
		Time.timeScale = 1;
		MainUI.useMelee = true;
		PlayerController.dead = false;
		GameObject pivot = new GameObject("CameraPivot");
		GameObject cam = Child(pivot, "Camera", Vector3.zero).gameObject;
		// Camera.main finds only an enabled camera with this tag, and J109 relies on that when the
		// FMV takes over.
		cam.tag = "MainCamera";
		cam.AddComponent(typeof(Camera));
		cam.AddComponent(typeof(HidePlayerCam));
		((CamMode)pivot.AddComponent(typeof(CamMode))).mainCamera = cam.transform;
		new GameObject("Controls").AddComponent(typeof(JoysticksAndButtons));
		new GameObject("Left Movement Joystick").AddComponent(typeof(Joystick));
		((Joystick)new GameObject("Middle Camera Joystick").AddComponent(typeof(Joystick))).touchZone = new Rect(640, 300, 640, 420);
		new GameObject("UI").AddComponent(typeof(MainUI));
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		((CapsuleCollider)p.AddComponent(typeof(CapsuleCollider))).center = new Vector3(0, 1, 0);
		p.AddComponent(typeof(AudioSource));
		GameObject model = Child(p, "Model", Vector3.zero).gameObject;
		Animation anim = (Animation)model.AddComponent(typeof(Animation));
		AnimationEventCatcher aec = (AnimationEventCatcher)model.AddComponent(typeof(AnimationEventCatcher));
		// Each clip carries the events the player code listens for at fixed times. melee3 passes
		// an extra argument of 1 to Attack, and jumpAttack ends with JumpStop and JumpComplete at
		// the same time, 0.95.
		anim.AddClip(Clip("melee1", Event(0.1f, "AutoFaceEnemy"), Event(0.4f, "Attack")), "melee1");
		anim.AddClip(Clip("melee2", Event(0.1f, "AutoFaceEnemy"), Event(0.4f, "Attack")), "melee2");
		anim.AddClip(Clip("melee3", Event(0.1f, "AutoFaceEnemy"), Event(0.4f, "Attack", 1)), "melee3");
		anim.AddClip(Clip("jump", Event(0.95f, "JumpComplete")), "jump");
		anim.AddClip(Clip("jumpAttack", Event(0.6f, "Attack", 1), Event(0.95f, "JumpStop"), Event(0.95f, "JumpComplete")), "jumpAttack");
		anim.AddClip(Clip("stealthKill", Event(0.5f, "SendStealthKillToAIC"), Event(0.95f, "StealthKillComplete")), "stealthKill");
		Transform aim = Child(p, "Aim", new Vector3(0, 1.5f, 0));
		aim.gameObject.AddComponent(typeof(AnimationAimHelper));
		// No CharacterController or PlayerAnimations is added by name anywhere in this method, so
		// they must come with the components added above. If either were missing, the casts below
		// would give null and the field writes would throw.
		CameraRelativeControl crc = (CameraRelativeControl)p.AddComponent(typeof(CameraRelativeControl));
		crc.anim = anim;
		crc.aec = aec;
		crc.smoothRotation = new GameObject("Smooth Rotation").transform;
		((CharacterController)p.GetComponent(typeof(CharacterController))).center = new Vector3(0, 1, 0);
		PlayerAnimations pa = (PlayerAnimations)p.GetComponent(typeof(PlayerAnimations));
		pa.anim = anim;
		pa.aec = aec;
		// A second camera without the MainCamera tag, so it never becomes Camera.main.
		pa.stealthKillCam = (Camera)new GameObject("Stealth Kill Cam").AddComponent(typeof(Camera));
		pa.showFPS = false;
		// PlayerController is added only after the animation, camera and control parts exist; its
		// fields are filled in just after.
		PlayerController pc = (PlayerController)p.AddComponent(typeof(PlayerController));
		pc.reload.source = (AudioSource)p.GetComponent(typeof(AudioSource));
		pc.references.smoothRotation = crc.smoothRotation;
		pc.attachPoints.rightWeaponPivot = Child(p, "Right Pivot", new Vector3(0.3f, 1, 0));
		pc.attachPoints.leftWeaponPivot = Child(p, "Left Pivot", new Vector3(-0.3f, 1, 0));
		// Melee goes on the right pivot and ranged on the left, and
		// WeaponPrefabEquipsItselfInPlaceOfTheOld checks that a new ranged weapon lands on the
		// left pivot.
		pc.melee = Weapon(pc.attachPoints.rightWeaponPivot.gameObject, "Pipe", WR_WEAPONTYPE.MELEE);
		pc.ranged = Weapon(pc.attachPoints.leftWeaponPivot.gameObject, "Pistol", WR_WEAPONTYPE.RANGED);
		// Shots leave half a unit in front of the pistol.
		pc.ranged.weapon.launchPoint = Child(pc.ranged.gameObject, "Launch", new Vector3(0, 0, 0.5f));
		return pc;
	}

	// The level's item database and the player's inventory, with 30 rounds of ammo type 0 for the pistol.
	static void Inventory(PlayerController pc)
	{
		WorldInventory db = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		// Seventeen ammo entries, one database entry for each weapon slot.
		db.ammo = new WorldInventoryClass[17];
		for (int i = 0; i < 17; i++) db.ammo[i] = new WorldInventoryClass();
		db.meleeWeapons = new WorldInventoryClass[] { new WorldInventoryClass() };
		db.rangedWeapons = new WorldInventoryClass[] { new WorldInventoryClass() };
		pc.gameObject.AddComponent(typeof(PlayerInventory));
		// Two frames let the inventory start up, since PlayerInventory.db is read only after
		// frames have run.
		Driver.RunFrames(2);
		PlayerInventory.db.ammo[0].quantity = 30;
	}

	// The pistol loaded with a bullet prefab, drawn with the HUD's weapon switch, the trigger held.
	static void DrawAndFire(PlayerController pc)
	{
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent(typeof(Bullet));
		// Registering under a path lets the game load the object as a resource by that name, as
		// Resources.Load does with "Weapons/Rifle" later in this file.
		Driver.Register("Tests/Bullet", bullet);
		pc.ranged.weapon.projectilePrefab = bullet.transform;
		// At 0.25 s between shots, one second of held trigger allows about four shots.
		pc.ranged.weapon.fireEveryXsecs = 0.25f;
		// A full clip of 10 on top of the 30 rounds that Inventory gives.
		pc.reload.bulletsPerClip = pc.reload.bulletsLeft = 10;
		Inventory(pc);
		MainUI.mui.SwitchWeapon();
		// One second for the switch to finish before the trigger is pressed.
		Driver.RunSeconds(1);
		// Mouse button 0 held at the screen centre stands for the fire trigger.
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, true);
	}

	[Fact]
	public void J35_FiringTheGunSpawnsBulletsAndSpendsAmmo()
	{
		Driver.Reset();
		PlayerController pc = Player();
		DrawAndFire(pc);
		// Steps at most ten frames until the first round leaves the inventory, so a bullet should
		// exist for the next lines.
		for (int i = 0; i < 10 && PlayerInventory.GetAmmoQuantity(0) == 30; i++) Driver.Step();
		Bullet shot = (Bullet)Object.FindObjectOfType(typeof(Bullet));
		Assert.Equal(pc.transform, shot.source);
		Driver.RunSeconds(1);
		// Between 2 and 10 rounds spent in total, which leaves slack for frame timing around the
		// four or so shots one second allows.
		Assert.InRange(PlayerInventory.GetAmmoQuantity(0), 20, 28);
		// Each shot takes one round from the reserve and one from the clip. For example, 4 shots
		// leave 26 in reserve and 6 in the clip, so both sides give 4.
		Assert.Equal(30 - PlayerInventory.GetAmmoQuantity(0), 10 - pc.reload.bulletsLeft);
	}

	[Fact]
	public void J87_AimingBarShowsTheAmmo()
	{
		Driver.Reset();
		PlayerController pc = Player();
		GameObject ui = new GameObject("Aiming UI");
		AimingUI aim = (AimingUI)ui.AddComponent(typeof(AimingUI));
		aim.bar = (UnityEngine.UI.Image)Child(ui, "Bar", Vector3.zero).gameObject.AddComponent(typeof(UnityEngine.UI.Image));
		aim.barOverlay = (UnityEngine.UI.Image)Child(ui, "Overlay", Vector3.zero).gameObject.AddComponent(typeof(UnityEngine.UI.Image));
		aim.barText = (UnityEngine.UI.Text)Child(ui, "Text", Vector3.zero).gameObject.AddComponent(typeof(UnityEngine.UI.Text));
		DrawAndFire(pc);
		// 0.6 s of firing for the bar to fade past half opacity.
		Driver.RunSeconds(0.6f);
		Assert.True(aim.opacity > 0.5f, "bar alpha " + aim.opacity);
		// The right-hand 10 is the clip size set by DrawAndFire. The left number only has to be
		// digits.
		Assert.Matches("^Ammo: [0-9]+ / 10$", aim.barText.text);
		PlayerInventory.SetAmmo(0, -1);	// unlimited
		Driver.RunSeconds(0.5f);
		// With unlimited reserve ammo, the text is expected to show the clip's remaining bullets
		// over the clip size.
		Assert.Equal("Ammo: " + pc.reload.bulletsLeft + " / 10", aim.barText.text);
	}

	[Fact]
	public void J32_PlayerWalksByKeysJumpsAndRolls()
	{
		Driver.Reset();
		PlayerController pc = Player();
		// 2.5 s for the player to settle on the ground before any input.
		Driver.RunSeconds(2.5f);
		Driver.SetKey(KeyCode.W, true);
		Driver.RunSeconds(1);
		Driver.SetKey(KeyCode.W, false);
		// One second of W held must carry the player more than 4 units along +z.
		Assert.True(pc.transform.position.z > 4, "walked " + pc.transform.position);
		float top = 0;
		Driver.PressKey(KeyCode.Space);
		// 100 single frames, keeping the highest point of the jump.
		for (int i = 0; i < 100; i++) { Driver.Step(); top = Mathf.Max(top, pc.transform.position.y); }
		Assert.True(top > 1, "jumped " + top);
		// Back on the ground at y = 0, to two decimals, and able to jump again.
		Assert.Equal(0, pc.transform.position.y, 2);
		Assert.True(pc.crc.canJump);
		Driver.RunSeconds(1);
		float z = pc.transform.position.z;
		Driver.PressKey(KeyCode.LeftShift);
		// Two frames for the roll to start after Shift.
		Driver.RunFrames(2);
		Assert.True(pc.crc.rolling);
		Driver.RunSeconds(1.5f);
		Assert.False(pc.crc.rolling);
		// The roll must move the player more than one unit forward, measured from where it began.
		Assert.True(pc.transform.position.z > z + 1, "rolled " + (pc.transform.position.z - z));
		Driver.RunSeconds(1);
		Driver.PressKey(KeyCode.Space);
		Driver.RunSeconds(0.3f);
		// Clicking 0.3 s into a jump should give a jump attack instead of a ground attack.
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, true); // an attack in the air
		Driver.RunSeconds(0.2f);
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, false);
		Assert.True(pc.references.pa.jumpAttackFlag);
		Driver.RunSeconds(1.5f);
		// The flag must clear after the jumpAttack clip's end events, leaving the player able to
		// jump.
		Assert.False(pc.references.pa.jumpAttackFlag);
		Assert.True(pc.crc.canJump);
	}

	[Fact]
	public void J33_StealthKillCompletesAndFreesThePlayer()
	{
		Driver.Reset();
		PlayerController pc = Player();
		Driver.RunSeconds(1);
		// The flag is set directly, so the next forward input starts the stealth kill animation.
		pc.references.pa.stealthKill = true;
		Driver.SetKey(KeyCode.W, true);
		Driver.RunSeconds(0.5f);
		Assert.Equal("stealthKill", pc.references.pa.current);
		// While the kill plays, holding W must not move the player off z = 0.
		Assert.Equal(0, pc.transform.position.z, 2);
		Driver.RunSeconds(1.5f);
		// After the clip's completion the flag clears, and the still-held W moves the player
		// again.
		Assert.False(pc.references.pa.stealthKill);
		Assert.True(pc.transform.position.z > 1, "moved " + pc.transform.position.z);
	}

	[Fact]
	public void J36_MeleeAttackHitsTheEnemyInFront()
	{
		Driver.Reset();
		PlayerController pc = Player();
		// FOLLOW camera style for this test.
		CamMode.com.current = PB_CAM_STYLE.FOLLOW;
		new GameObject("Actors").AddComponent(typeof(Actors));
		AI_ActorController enemy = ActorsTests.Actor("Raider", new Vector3(0, 0, 2), ALLIANCE.ENEMY);
		// The enemy is put on layer 9 for the player's melee check.
		enemy.gameObject.layer = 9;
		// The enemy cannot hit back, so only the player's attack changes its health.
		enemy.attacking.canAttack = false;
		// A reach of 3 covers the enemy standing 2 units ahead.
		pc.melee.weapon.range = 3;
		Driver.RunSeconds(1);
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, true);
		Driver.RunSeconds(1);
		// The melee check is expected to log the enemy by name.
		Assert.Contains("PlayerMeleeRayCastEnemyInFront (M): Raider", Driver.log);
		Assert.True(enemy.stats.health < 50, "health " + enemy.stats.health);
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, false);
		Driver.RunSeconds(1);
		// With the button released, health must hold steady for the next 2 s: no attack without
		// input.
		float health = enemy.stats.health;
		Driver.RunSeconds(2);
		Assert.Equal(health, enemy.stats.health);
	}

	[Fact]
	public void J40_TurretIsTakenFiredAndLeft()
	{
		Driver.Reset();
		PlayerController pc = Player();
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent(typeof(Bullet));
		Driver.Register("Tests/Bullet", bullet);
		GameObject t = new GameObject("Turret");
		// The turret stands 3 units in front of the player, with its pivot 1 unit up.
		t.transform.position = new Vector3(0, 0, 3);
		PlayerTurretController turret = (PlayerTurretController)t.AddComponent(typeof(PlayerTurretController));
		turret.turretPivot = Child(t, "Pivot", new Vector3(0, 1, 0));
		turret.camPoint = Child(turret.turretPivot.gameObject, "Cam Point", new Vector3(0, 0.5f, -1));
		turret.ranged = Weapon(turret.turretPivot.gameObject, "Turret Gun", WR_WEAPONTYPE.RANGED);
		turret.ranged.weapon.projectilePrefab = bullet.transform;
		turret.ranged.weapon.launchPoint = Child(turret.ranged.gameObject, "Muzzle", new Vector3(0, 0, 1));
		// The turret has its own ammo count of 20, separate from the player's inventory.
		turret.ammoQuantity = 20;
		Driver.RunSeconds(1);
		// The player keeps the pistol; the turret uses its own gun.
		Assert.Equal("Pistol", pc.ranged.name);
		t.SendMessage("StartUsingTurret");
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, true);
		Driver.RunSeconds(1);
		// While the turret is in use, the player's movement control is off, the aiming UI points
		// at this turret, and the main camera hangs under the turret's camera point.
		Assert.False(pc.crc.enabled);
		Assert.Same(turret, AimingUI.turret);
		Assert.Equal(turret.camPoint, CamMode.com.mainCamera.parent);
		// One second of held fire spends between 1 and 10 of the 20 rounds.
		Assert.InRange(turret.ammoQuantity, 10, 19);
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, false);
		t.SendMessage("StopUsingTurret");
		// Two frames after StopUsingTurret, control, the camera parent and the camera rig must all
		// be back.
		Driver.RunFrames(2);
		Assert.True(pc.crc.enabled);
		Assert.Equal("CameraPivot", CamMode.com.mainCamera.parent.name);
		Assert.True(CamMode.com.gameObject.activeSelf);
	}

	[Fact]
	public void WeaponPrefabEquipsItselfInPlaceOfTheOld()
	{
		Driver.Reset();
		PlayerController pc = Player();
		WeaponController pistol = pc.ranged;
		GameObject rifle = new GameObject("Rifle");
		((WeaponController)rifle.AddComponent(typeof(WeaponController))).id = 2;
		Driver.Register("Weapons/Rifle", rifle);
		Driver.RunFrames(2);
		// Creating a copy of the registered rifle is all that is done. The copy is expected to
		// equip itself on the player.
		Object.Instantiate(Resources.Load("Weapons/Rifle"));
		Driver.RunFrames(2);
		Assert.Equal(2, pc.ranged.id);
		Assert.Equal(pc.attachPoints.leftWeaponPivot, pc.ranged.transform.parent);
		// The engine's == makes a destroyed component equal null, so this checks that the pistol
		// was destroyed and not just detached.
		Assert.True(pistol == null);
		// The melee weapon is untouched.
		Assert.Equal("Pipe", pc.melee.name);
	}

	[Fact]
	public void J41_SavedIsoCameraHidesTheListedObjectsAndShowsThemBack()
	{
		Driver.Reset();
		// The saved mode is written before the player is built, so start-up reads it.
		PlayerPrefs.SetInt("CAMERA_CONTROL_MODE", (int)PB_CAM_STYLE.ISO);
		Player();
		GameObject roof = new GameObject("Roof");
		roof.layer = 16;
		roof.AddComponent(typeof(MeshRenderer));
		GameObject wall = new GameObject("Wall");
		Child(wall, "Window", Vector3.zero);
		GameObject isoScene = new GameObject("Iso");
		// The object stays inactive while its lists are filled, and is activated at the end so its
		// start-up sees them.
		isoScene.SetActive(false);
		IsoCamScene iso = (IsoCamScene)isoScene.AddComponent(typeof(IsoCamScene));
		iso.hide = new IsoSetup[] { new IsoSetup() };
		iso.hide[0].obj = roof;
		iso.stopZoom = new IsoSetupZoom[] { new IsoSetupZoom() };
		iso.stopZoom[0].obj = wall;
		// Recursive applies to the wall's children too, here the Window child.
		iso.stopZoom[0].recursive = true;
		isoScene.SetActive(true);
		Driver.RunFrames(2);
		// In ISO mode the hidden roof moves from layer 16 to 26, and the window under the zoom
		// stopper moves to 2.
		Assert.Equal(26, roof.layer);
		Assert.Equal(2, wall.transform.Find("Window").gameObject.layer);
		// The saved mode must still read 3 after start-up.
		Assert.Equal(3, PlayerPrefs.GetInt("CAMERA_CONTROL_MODE"));
		CamMode.com.current = PB_CAM_STYLE.THIRDPERSON;
		Driver.RunFrames(2);
		// Leaving ISO must restore the layers each object had before: 16 for the roof, 0 for the
		// window.
		Assert.Equal(16, roof.layer);
		Assert.Equal(0, wall.transform.Find("Window").gameObject.layer);
	}

	[Fact]
	public void J109_FmvRunsItsCameraAndEndsOnStop()
	{
		Driver.Reset();
		PlayerController pc = Player();
		new GameObject("Listener").AddComponent(typeof(AudioListenerManager));
		GameObject template = new GameObject("Hero Revolve");
		// The template carries the FMV tag and is registered as a prefab that FMV can create.
		template.tag = "FMV";
		FMV_Controller fc = (FMV_Controller)template.AddComponent(typeof(FMV_Controller));
		fc.refs.fmvCamera = (Camera)Child(template, "FMV Camera", Vector3.zero).gameObject.AddComponent(typeof(Camera));
		fc.setup.bindAudioListener = true;
		fc.cameraFades.activateNewCamera = true;
		fc.motion.useTarget = true;
		Driver.Register("Tests/Hero Revolve", template);
		FMV fmv = (FMV)new GameObject("FMV").AddComponent(typeof(FMV));
		fmv.prefabs.heroRevolve = template.transform;
		Driver.RunFrames(2);
		// A hero revolve around the player, with an empty string for the third argument.
		FMV.Setup(FMVMODE.HERO_REVOLVE, pc.transform, string.Empty);
		Driver.RunSeconds(2);
		Assert.True(FMV.playing);
		FMV_Controller running = (FMV_Controller)Object.FindObjectOfType(typeof(FMV_Controller));
		Assert.Equal(running.refs.fmvCamera.transform, AudioListenerManager.com.theTarget);
		// No Camera.main during the FMV, so the player's tagged camera must be disabled.
		Assert.Null(Camera.main);
		Vector3 at = running.refs.fmvCamera.transform.position;
		Driver.RunSeconds(0.5f);
		// Half a second later the FMV camera must have moved.
		Assert.NotEqual(at, running.refs.fmvCamera.transform.position);
		FMV.Stop();
		Driver.RunFrames(2);
		Assert.False(FMV.playing);
		// Stop gives the audio listener target back, re-enables a main camera and removes the
		// running controller.
		Assert.Null(AudioListenerManager.com.theTarget);
		Assert.NotNull(Camera.main);
		Assert.Null(Object.FindObjectOfType(typeof(FMV_Controller)));
	}

	[Fact]
	public void J39_AdrenalineButtonStartsARushThatHalvesDamage()
	{
		Driver.Reset();
		PlayerController pc = Player();
		pc.gameObject.AddComponent(typeof(Adrenaline));
		GameObject ui = new GameObject("Touch Buttons");
		TouchButtons tb = (TouchButtons)ui.AddComponent(typeof(TouchButtons));
		GUITexture[] buttons = new GUITexture[9];
		for (int i = 0; i < 9; i++)
		{
			buttons[i] = (GUITexture)Child(ui, "Button " + i, Vector3.zero).gameObject.AddComponent(typeof(GUITexture));
			// Buttons sit side by side, 90 px wide at 100 px apart. Button i starts at x = 10 +
			// 100·i, so the adrenaline button (i = 5) spans x 510 to 600.
			buttons[i].pixelInset = new Rect(10 + i * 100, 10, 90, 90);
		}
		tb.attackButton = buttons[0]; tb.jumpButton = buttons[1]; tb.rollButton = buttons[2]; tb.stealthButton = buttons[3];
		tb.abilityButton = buttons[4]; tb.adrenalineButton = buttons[5]; tb.weaponSwitcherButton = buttons[6];
		tb.weaponSwitcherIcon = buttons[7]; tb.camRotation = buttons[8];
		// Three seconds let the buttons load their rects, which the log line confirms.
		Driver.RunSeconds(3);
		Assert.Contains("USER BUTTON CUSTOMIZER: Load() - Loading Button Rects ...", Driver.log);
		Assert.True(tb.adrenalineButton.color.a > 0.3f);
		// A finger lands on the centre of the adrenaline button's loaded rect.
		Driver.SetTouches(new Touch { fingerId = 1, position = TouchButtons.adrenalineRect.center, phase = TouchPhase.Began });
		Driver.RunFrames(2);
		Assert.True(Adrenaline.duration > 0);
		// Starting the rush uses up all stored adrenaline.
		Assert.Equal(0, pc.stats.adrenaline);
		float health = pc.stats.health;
		pc.InflictDamage(25, true, false, 0, HIT_STYLE.BLUNT);
		// Armor is taken off first, then the rest is halved. For example, armor 5 turns 25 damage
		// into a loss of 10.
		Assert.Equal(health - (25 - pc.stats.armor) * 0.5f, pc.stats.health, 3);
		// With no touches and four more seconds, the rush must run out.
		Driver.SetTouches();
		Driver.RunSeconds(4);
		Assert.True(Adrenaline.duration <= 0);
	}

	[Fact]
	public void J34_PlayerLoadsProfileFillsTokensAndSavesSkills()
	{
		Driver.Reset();
		Engine.SetString("NAME", "Ada");
		// A saved profile of eight fields is read when the player starts.
		Engine.SetString("SKILLS", "1|2|0|1.5|0|0|1|0");
		new GameObject("Dialog UI").AddComponent(typeof(DialogUI));
		// The level is set only while the player starts up and is reset to 0 afterwards, because
		// XP.level is a static.
		XP.level = 3;
		PlayerController pc = Player();
		Driver.RunSeconds(1.5f);
		XP.level = 0;
		Assert.Equal("Ada", pc.stats.name);
		Assert.Equal(120, pc.stats.maxHealth);
		Assert.Equal("Ada", DialogUI.dui.tokens[0].value);
		// Dialog tokens are filled from the profile: token 0 holds the name, and tokens 11 and 18
		// hold profile values.
		Assert.Equal("2", DialogUI.dui.tokens[11].value);
		Assert.Equal("1", DialogUI.dui.tokens[18].value);
		// Changing a skill before destruction shows that the saved string comes from the live
		// skills.
		pc.skills.medic = 2;
		Object.Destroy(pc.gameObject);
		Driver.RunFrames(1);
		Assert.Contains("PLAYER CONTROLLER: Saving Skills...", Driver.log);
		// Destroying the player saves ten fields, the eight loaded ones unchanged and two more
		// after them.
		Assert.Equal("1|2|0|1.5|0|0|1|0|0|2", Engine.GetString("SKILLS"));
	}

	[Fact]
	public void J37_CovertPlayerCloaksAndAttackingUncloaks()
	{
		Driver.Reset();
		PlayerController pc = Player();
		pc.stats.playerClass = PLAYER_CLASSES.COVERT;
		Renderer body = (Renderer)Child(pc.gameObject, "Body", Vector3.zero).gameObject.AddComponent(typeof(SkinnedMeshRenderer));
		Material skin = new Material(Shader.Find("Diffuse"));
		Material glass = new Material(Shader.Find("Transparent/Diffuse"));
		body.sharedMaterials = new Material[] { skin };
		pc.cloaking.renderers = new Renderer[] { body };
		pc.cloaking.standard = new Material[] { skin };
		// All three cloaked material sets share the transparent material, so any cloak state shows
		// the same shader.
		pc.cloaking.cloaked = pc.cloaking.cloakedFull = pc.cloaking.cloakedNone = new Material[] { glass };
		// 5.5 s for the cloak to become ready.
		Driver.RunSeconds(5.5f);
		Assert.True(pc.stats.cloakReady);
		pc.stats.cloakEnabled = true;
		Driver.RunFrames(2);
		Assert.True(Actors.playerCloaked);
		Assert.Equal("Transparent/Diffuse", body.sharedMaterial.shader.name);
		Driver.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), 0, true);
		Driver.RunFrames(2);
		// Attacking while cloaked must drop the cloak and put the standard skin back.
		Assert.Contains("DisableCloakingAbility", Driver.log);
		Assert.Equal("Diffuse", body.sharedMaterial.shader.name);
	}

	[Fact]
	public void J38_CachedVoiceClipsReplaceThePlayersSounds()
	{
		Driver.Reset();
		PlayerController pc = Player();
		AudioClip[] clips = new AudioClip[5];
		// Five clips, the count the player expects.
		for (int i = 0; i < 5; i++) clips[i] = AudioClip.Create("Voice " + i, 100, 1, 8000, false);
		pc.SetupCachedPlayerAudio(clips);
		Assert.Contains("PLAYER CONTROLLER: Audio Clips Recieved Successfully!", Driver.log);
		// The clip at index 3 becomes the roll sound.
		Assert.Same(clips[3], pc.audioHits.roll);
		// Two clips is the wrong count; the call only logs an error.
		pc.SetupCachedPlayerAudio(new AudioClip[2]);
		Assert.Contains("PLAYER CONTROLLER: Setup Cached Audio didn't recieve the correct number of Audioclips", Driver.log);
	}

	[Fact]
	public void J88_ObjectiveArrowTurnsToTheTargetAndFadesIn()
	{
		Driver.Reset();
		PlayerController pc = Player();
		// The target is 10 units along +x from the player.
		new GameObject("Exit").transform.position = new Vector3(10, 0, 0);
		GameObject list = new GameObject("Objectives");
		// The objectives object stays inactive while its list is filled, so start-up sees the
		// target name.
		list.SetActive(false);
		ObjectivesUI objectives = (ObjectivesUI)list.AddComponent(typeof(ObjectivesUI));
		objectives.objectives = new Objective[] { new Objective() };
		objectives.objectives[0].pointArrowAt = "Exit";
		list.SetActive(true);
		GameObject arrow = Child(pc.gameObject, "Objective Pointer", new Vector3(0, 2.5f, 0)).gameObject;
		PlayerObjectivePointer pointer = (PlayerObjectivePointer)arrow.AddComponent(typeof(PlayerObjectivePointer));
		pointer.pointer = Child(arrow, "Arrow", Vector3.zero);
		pointer.pointer.gameObject.AddComponent(typeof(MeshRenderer));
		pointer.pointer.renderer.material = new Material(Shader.Find("Transparent/Diffuse"));
		Driver.RunSeconds(1.5f);
		// Pointing at +x from the origin gives a yaw of 90 degrees.
		Assert.Equal(90, arrow.transform.eulerAngles.y, 1);
		// After 1.5 s the arrow is expected to have faded in to half alpha.
		Assert.Equal(0.5f, pointer.pointer.renderer.material.GetColor("_Color").a, 2);
	}
}
