/*
 * Other scripts read its static flags (paused, useMelee, mouseOver, stealth) and call its helpers;
 * Update runs the timers and input, and OnGUI draws. Escape or the Menu button calls Pause, which
 * sets timeScale to 0 and reopens the last tab. UnPause restores timeScale 1 and starts a
 * half-second weapon cooldown. While paused, Update only fades the background in, and OnGUI hands
 * the tab area to one UITAB_ component. Every Rect here is in 960x640 space and is mapped to the
 * screen by the scale set in each OnGUI.
 */
using System;
using UnityEngine;

// The HUD and the pause menu. Draws in a 960x640 GUI matrix; while paused (Escape or the Menu button) time stops
// and the current UITAB_ tab runs; the HUD holds the weapon switcher, health serum, adrenaline and stealth buttons.
[Serializable]
public class MainUI : MonoBehaviour
{
	/// <summary>
	/// Set by Awake. MatrixTouchTest reads its scale, so that test needs a MainUI in the scene.
	/// </summary>
	[NonSerialized]
	public static MainUI mui;
	[NonSerialized]
	public static bool paused;
	[NonSerialized]
	public static bool useMelee = true;
	[NonSerialized]
	public static bool mouseOver;
	[NonSerialized]
	public static bool stealth;
	[NonSerialized]
	public static string currentTab = "Character";
	/// <summary>
	/// Opacity of the pause background, from 0 to 1. Pause and UnPause both reset it to 0.
	/// </summary>
	[NonSerialized]
	public static float backgroundTimer;
	/// <summary>
	/// Frame time last seen while unpaused. Time.deltaTime is 0 once timeScale is 0, so the paused
	/// fade steps by this value instead.
	/// </summary>
	[NonSerialized]
	public static float originalDeltaTime;

	public GUISkin uiSkin;
	public Vector2 scale = Vector2.one;
	public float originalWidth = 960;
	public float originalHeight = 640;
	public Texture2D background;
	public Texture playerTexture2D;
	public Texture melee;
	public Texture ranged;
	public AudioClip buttonClick;

	public UITAB_Character character;
	public UITAB_DataLog dataLog;
	public UITAB_Inventory inventory;
	public UITAB_Map map;
	public UITAB_MissionArchive archive;

	public bool showWeaponSwitcher = true;
	public bool showAdrenaline = true;
	public bool showStealthStatus = true;
	/// <summary>
	/// HUD opacity from 0 to 1. The HUD buttons work only when it is at 1.
	/// </summary>
	public float dialogFade;
	public float weaponCooldown;
	public float healthButtonTimeOut;
	public float serumHeal = 0.25f;		// share of max health, +5% per Medic level
	public float serumCooldown = 10;	// seconds, -1 per Medic level

	/// <summary>
	/// tabs holds the names that OpenTab and Menu compare, and tabNames holds the button captions,
	/// matched index for index.
	/// </summary>
	private string[] tabs = new string[] { "Character", "DataLog", "Inventory", "Map", "Archive" };
	private string[] tabNames = new string[] { "Character", "Data Logs", "Equip", "Map", "Archive" };
	private Rect menuRect = new Rect(16, 16, 96, 48);
	private Rect switchRect = new Rect(848, 528, 96, 96);
	private Rect serumRect = new Rect(848, 420, 96, 96);
	private Rect adrenalineRect = new Rect(740, 528, 96, 96);
	private Rect stealthRect = new Rect(740, 420, 96, 96);
	/// <summary>
	/// The touch switcher's state on the last frame, so a held button switches only once.
	/// </summary>
	private bool switchHeld;

	public virtual void Awake()
	{
		mui = this;
		// paused is static and keeps its value across scene loads, so a new MainUI clears it.
		paused = false;
	}

	public virtual void Update()
	{
		if (!paused) originalDeltaTime = Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape always unpauses, but it pauses only when CanPause allows.
			if (paused) UnPause();
			else if (CanPause()) Pause();
		}
		if (paused)
		{
			// At 60 fps each frame adds 2/60, so the background is fully opaque after 30 frames.
			// The early return keeps the HUD logic below from running while paused.
			backgroundTimer = Mathf.Min(backgroundTimer + originalDeltaTime * 2, 1);
			return;
		}
		if (weaponCooldown > 0) weaponCooldown -= Time.deltaTime;
		if (healthButtonTimeOut > 0) healthButtonTimeOut -= Time.deltaTime;
		// Moves toward 1 while no dialog or mission screen is running, and toward 0 otherwise, at
		// 2 per second, so a full fade takes half a second.
		dialogFade = Mathf.MoveTowards(dialogFade, (DialogUI.ended && !MissionThreadUI.showing) ? 1 : 0, Time.deltaTime * 2);
		// Acts only on the press edge: while the button stays held, switchHeld is true and later
		// frames do nothing.
		if (TouchButtons.weaponSwitcher && !switchHeld && showWeaponSwitcher) SwitchWeapon();
		switchHeld = TouchButtons.weaponSwitcher;
		if (PlayerController.pc != null && PlayerController.pc.references.pa != null) stealth = PlayerController.pc.references.pa.stealth;
		// Mouse position in 960x640 space, with y flipped to GUI's top-left origin. At 1920x1280
		// the scale is 2, so a mouse at (1700, 200) maps to (850, 540), inside switchRect.
		Vector2 m = new Vector2(Input.mousePosition.x / scale.x, (Screen.height - Input.mousePosition.y) / scale.y);
		mouseOver = HudShown() && (menuRect.Contains(m) || (showWeaponSwitcher && switchRect.Contains(m)) || serumRect.Contains(m)
			|| (showAdrenaline && adrenalineRect.Contains(m)) || (showStealthStatus && stealthRect.Contains(m)));
	}

	public virtual void OnGUI()
	{
		scale = new Vector2(Screen.width / originalWidth, Screen.height / originalHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1));
		// On a desktop wider than 1136 pixels, HUD does not draw the minimap. It only receives its
		// opacity here, which is 0 when the HUD is hidden.
		bool wideDesktopMap = Engine.build == ENGINEBUILD.DESKTOP && Screen.width > 1136;
		if (MiniMap.com != null && wideDesktopMap) MiniMap.com.UpdateOpacity(HudShown() ? dialogFade : 0);
		if (paused) Menu();
		else if (HudShown()) HUD(!wideDesktopMap);
	}

	public virtual bool HudShown()
	{
		return !paused && PlayerController.pc != null && !PlayerController.dead && !MissionThreadUI.showing;
	}

	public virtual bool CanPause()
	{
		return DialogUI.ended && !MissionThreadUI.showing && !PlayerController.dead;
	}

	public virtual void HUD(bool drawMiniMap)
	{
		PlayerController pc = PlayerController.pc;
		GUI.color = new Color(1, 1, 1, dialogFade);
		GUI.Label(new Rect(128, 16, 300, 24), "Health: " + Mathf.Ceil(pc.stats.health) + " / " + Mathf.Ceil(pc.stats.maxHealth));
		GUI.Label(new Rect(128, 40, 300, 24), "Level " + pc.stats.xp.level);
		if (drawMiniMap && MiniMap.com != null) MiniMap.com.RemoteGUI(dialogFade);
		// Set again after the minimap call, so the buttons below draw at dialogFade whatever that
		// call left in GUI.color.
		GUI.color = new Color(1, 1, 1, dialogFade);
		// Labels fade with dialogFade, but the buttons appear only once it reaches exactly 1,
		// which MoveTowards lands on.
		if (dialogFade < 1) return;
		if (GUI.Button(menuRect, "Menu") && CanPause()) Pause();
		if (showWeaponSwitcher && GUI.Button(switchRect, useMelee ? melee : ranged)) SwitchWeapon();
		// While the cooldown runs, the slot shows the seconds left rounded up (7.2 shows 8)
		// instead of a button.
		if (healthButtonTimeOut > 0) GUI.Label(serumRect, "Serum " + Mathf.Ceil(healthButtonTimeOut));
		else if (GUI.Button(serumRect, "Serum")) UseHealthSerum();
		if (showAdrenaline && GUI.Button(adrenalineRect, "Adrenaline " + pc.stats.adrenaline)) Adrenaline.Activate();
		PlayerAnimations pa = pc.references.pa;
		if (showStealthStatus && pa != null && GUI.Button(stealthRect, pa.stealth ? "Stealth On" : "Stealth Off"))
		{
			// Flips the animator's flag; Update copies it into the static stealth on the next
			// frame.
			pa.stealth = !pa.stealth;
			if (GlobalAchievements.com != null) GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic();
		}
	}

	public virtual void Menu()
	{
		GUI.color = new Color(1, 1, 1, backgroundTimer);
		if (background != null) GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), background);
		GUI.color = Color.white;
		for (int i = 0; i < tabs.Length; i++)
		{
			// Tabs are 156 wide at a 160 step, at x 4, 164, 324, 484 and 644. Clicking the tab
			// that is already open plays no click and resets nothing.
			if (GUI.Button(new Rect(4 + i * 160, 4, 156, 60), tabNames[i]) && currentTab != tabs[i])
			{
				PlayClip(buttonClick);
				OpenTab(tabs[i]);
			}
		}
		if (GUI.Button(new Rect(804, 4, 152, 60), "Resume")) UnPause();
		Rect bg = new Rect(4, 68, 952, 568);
		if (currentTab == "Character") character.RunGUI(bg);
		else if (currentTab == "DataLog") dataLog.RunGUI(bg);
		else if (currentTab == "Inventory") inventory.RunGUI(bg);
		else if (currentTab == "Map") map.RunGUI(bg);
		else if (currentTab == "Archive") archive.RunGUI(bg);
	}

	public virtual void OpenTab(string tab)
	{
		currentTab = tab;
		// The Map tab also starts LevelMap's CaptureMap coroutine on LevelMap itself.
		if (tab == "Character") character.Reset();
		else if (tab == "DataLog") dataLog.Reset();
		else if (tab == "Inventory") inventory.Reset();
		else if (tab == "Archive") archive.Reset();
		else if (tab == "Map")
		{
			map.Reset();
			if (LevelMap.com != null) LevelMap.com.StartCoroutine(LevelMap.com.CaptureMap());
		}
	}

	public virtual void Pause()
	{
		paused = true;
		mouseOver = false;
		backgroundTimer = 0;
		Time.timeScale = 0;
		// Reopening currentTab resets it, so each pause shows the last tab in its reset state.
		OpenTab(currentTab);
	}

	public virtual void UnPause()
	{
		paused = false;
		backgroundTimer = 0;
		Time.timeScale = 1;
		weaponCooldown = 0.5f;
	}

	// Scene.Start: a level loaded from the menu starts unpaused, with no HUD state carried over.
	public virtual void CancelAnyUIHelpers()
	{
		// Through UnPause this also restores timeScale 1 if the scene was left paused.
		if (paused) UnPause();
		mouseOver = false;
		switchHeld = false;
		healthButtonTimeOut = 0;
	}

	public virtual void SwitchWeapon()
	{
		useMelee = !useMelee;
		weaponCooldown = 0.5f;
		PlayClip(buttonClick);
		// The ammo index is refreshed only when a player exists; the toggle and the sound happen
		// either way.
		if (PlayerController.pc != null) PlayerController.UpdateAmmoIndex();
	}

	public virtual void UseHealthSerum()
	{
		PlayerController pc = PlayerController.pc;
		// Heals serumHeal plus 5% per Medic level of max health, capped at max. With max 100,
		// health 40 and Medic 2, it heals 35, giving 75.
		pc.stats.health = Mathf.Min(pc.stats.health + pc.stats.maxHealth * (serumHeal + 0.05f * pc.skills.medic), pc.stats.maxHealth);
		// Cooldown drops one second per Medic level, so Medic 2 gives 8 s. At Medic 10 or more it
		// is 0 or below, and the button shows again at once.
		healthButtonTimeOut = serumCooldown - pc.skills.medic;
		Debug.Log("MAIN UI: Health serum taken, health " + pc.stats.health);
		GlobalAchievements.ResetCounterAfterHealthSerum();
	}

	public virtual void PlayClip(AudioClip clip)
	{
		if (clip != null && audio != null) audio.PlayOneShot(clip);
	}

	public static string RGBToHex(Color c)
	{
		// Alpha is dropped. Color(1, 0.5, 0) gives 255, 128 and 0, so the result is "#FF8000".
		return "#" + Mathf.RoundToInt(c.r * 255).ToString("X2") + Mathf.RoundToInt(c.g * 255).ToString("X2") + Mathf.RoundToInt(c.b * 255).ToString("X2");
	}

	private static GUIStyle noStyle = new GUIStyle();

	// A click or tap released inside r (960x640 space): GUI.Button applies GUI.matrix.
	public static bool MatrixButtonTest(Rect r)
	{
		return GUI.Button(r, string.Empty, noStyle);
	}

	public static bool MatrixTouchTest(Rect r)
	{
		// Only the first touch counts, converted to 960x640 space as in Update. With no touches
		// the result is false.
		if (Input.touchCount == 0) return false;
		Vector2 p = Input.GetTouch(0).position;
		return r.Contains(new Vector2(p.x / mui.scale.x, (Screen.height - p.y) / mui.scale.y));
	}
}
