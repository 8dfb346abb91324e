/*
 * Drives the HUD, the pause-menu tabs, the mission screens and the death screen through
 * frame-stepped scenes, then checks what they draw, log and save. Each test calls Driver.Reset,
 * builds only the objects it needs with the helpers below, and steps frames or seconds. It clicks
 * controls by their drawn text or by a point in GUI space, then inspects Driver.guiTexts,
 * Driver.log, static flags and saved keys. Static fields such as MainUI.paused,
 * PlayerController.pc and MissionThreadUI.showing are set and read across the steps of one test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UITests
{
	// A HUD object with MainUI (skin of 28 styles) and the one tab a test needs, an Engine and a quiet player.
	static MainUI NewUI()
	{
		new GameObject("Engine").AddComponent(typeof(Engine));
		MainUI ui = (MainUI)new GameObject("Main UI").AddComponent(typeof(MainUI));
		// The skin gets 28 fresh styles, so any customStyles index from 0 to 27 that MainUI reads
		// is non-null.
		ui.uiSkin = new GUISkin();
		ui.uiSkin.customStyles = new GUIStyle[28];
		for (int i = 0; i < 28; i++) ui.uiSkin.customStyles[i] = new GUIStyle();
		return ui;
	}

	static PlayerController NewPlayer()
	{
		PlayerController pc = (PlayerController)new GameObject("Player").AddComponent(typeof(PlayerController));
		// Disabled so Unity never runs the controller's per-frame updates, while the static pc and
		// dead fields are set by hand for code that reads them.
		pc.enabled = false;
		PlayerController.pc = pc;
		PlayerController.dead = false;
		return pc;
	}

	/// <summary>
	/// Adds tab T to the HUD object and points its public mui field at the HUD. It then stores the
	/// tab in every public MainUI field of type T, so both sides reach each other without scene
	/// wiring. T must declare a public field named mui, or GetField returns null and SetValue
	/// throws.
	/// </summary>
	static T Tab<T>(MainUI ui) where T : Component
	{
		T tab = (T)ui.gameObject.AddComponent(typeof(T));
		typeof(T).GetField("mui").SetValue(tab, ui);
		foreach (var f in typeof(MainUI).GetFields()) if (f.FieldType == typeof(T)) f.SetValue(ui, tab);
		return tab;
	}

	// Pause on a tab and let the menu fade in and the tab's button time-out run out.
	static void PauseOn(MainUI ui, string tab)
	{
		Driver.RunFrames(2);
		// The tab string must match the name MainUI uses for that tab, as in "Map", "Character",
		// "DataLog", "Inventory" or "Archive".
		MainUI.currentTab = tab;
		Driver.PressKey(KeyCode.Escape);
		Driver.RunFrames(60);
	}

	// Clicks the last control drawn with this text (a tab's own button comes after the menu's).
	static void ClickText(string text)
	{
		// Walks guiDrawn from the end so the latest match wins. One frame after the click lets its
		// effects apply before the caller asserts, and text that is not found fails the test.
		for (int i = Driver.guiDrawn.Count - 1; i >= 0; i--)
			if (Driver.guiDrawn[i].text == text) { Driver.Click(Driver.guiDrawn[i].rect.center); Driver.RunFrames(1); return; }
		Assert.Fail("not drawn: " + text);
	}

	// A click at a point of MainUI's 960x640 GUI space.
	static void ClickAt(float x, float y)
	{
		// Scales from the 960x640 GUI space to the current screen; at 1920x1080 the point (896,
		// 576) lands at (1792, 972).
		Driver.Click(new Vector2(x * Screen.width / 960f, y * Screen.height / 640f));
		Driver.RunFrames(1);
	}

	/// <summary>
	/// Gives both prefab paths the same value and sets the required ammo type, which later shows up
	/// as the player's ammo index.
	/// </summary>
	static WorldInventoryClass Item(int id, string name, string path, int ammo)
	{
		WorldInventoryClass w = new WorldInventoryClass();
		w.id = id; w.name = name; w.malePrefabPath = path; w.femalePrefabPath = path; w.requiresAmmoType = ammo;
		return w;
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		Tab<UITAB_Map>(ui);
		PauseOn(ui, "Map");
		Assert.True(MainUI.paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1f, MainUI.backgroundTimer);
		// Resume is found by its drawn text, so the menu must have drawn it during the last frames
		// of PauseOn.
		ClickText("Resume");
		Assert.False(MainUI.paused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J89_MapTabCapturesTheLevelMap()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		Tab<UITAB_Map>(ui);
		// A camera with a LevelMap is expected to log a capture's start and end once the Map tab
		// opens, and then to switch itself off.
		GameObject cam = new GameObject("Level Map");
		cam.AddComponent(typeof(Camera));
		cam.AddComponent(typeof(LevelMap));
		PauseOn(ui, "Map");
		Assert.Contains("LEVELMAP - Capturing...", Driver.log);
		Assert.Contains("LEVELMAP - Capture Complete.", Driver.log);
		Assert.False(cam.GetComponent<Camera>().enabled);
	}

	[Fact]
	public void J89_HudDrawsTheMiniMapThroughRemoteGUI()
	{
		Driver.Reset();
		// At 960x640, screen pixels and GUI units coincide, so innerRect compares directly with
		// what the HUD drew.
		Screen.SetResolution(960, 640, false);
		MainUI ui = NewUI();
		PlayerController pc = NewPlayer();
		// A map skill of 1 is what the test relies on for the HUD to draw the mini map.
		pc.skills.map = 1;
		GameObject mm = new GameObject("Mini Map");
		mm.AddComponent(typeof(Camera));
		MiniMap map = (MiniMap)mm.AddComponent(typeof(MiniMap));
		map.renderTex = new RenderTexture(256, 64, 16);
		map.skin = new GUISkin();
		map.skin.customStyles = new GUIStyle[] { new GUIStyle() };
		// Sixty frames are expected to bring dialogFade fully to 1.
		Driver.RunFrames(60);
		Assert.Equal(1f, ui.dialogFade);
		Assert.Contains(Driver.guiDrawn, d => d.rect == map.innerRect);
		Screen.SetResolution(1920, 1080, false); // a wide desktop: the map draws itself, in screen pixels after the HUD's 960x640
		// Two frames let the new resolution take effect before innerRect is compared again.
		Driver.RunFrames(2);
		Assert.Contains(Driver.guiDrawn, d => d.rect == map.innerRect);
	}

	[Fact]
	public void J90_CharacterTabUpgradesASkill()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		PlayerController pc = NewPlayer();
		pc.stats.name = "Menelaos";
		// Level 3 with no skill spent is expected to show 3 skill points.
		pc.stats.xp.level = 3;
		Tab<UITAB_Character>(ui);
		PauseOn(ui, "Character");
		Assert.Contains("Menelaos", Driver.guiTexts);
		Assert.Contains("Skill Points: 3", Driver.guiTexts);
		// Upgrade Skill leads to a Confirm button 30 frames later, and confirming is expected to
		// raise the map skill to 1.
		ClickText("Upgrade Skill");
		Driver.RunFrames(30);
		ClickText("Confirm");
		Assert.Equal(1, pc.skills.map);
		// One more frame redraws the label, now with one point fewer.
		Driver.RunFrames(1);
		Assert.Contains("Skill Points: 2", Driver.guiTexts);
	}

	[Fact]
	public void J91_DataLogTabListsFoundLogs()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		DataLogs logs = (DataLogs)new GameObject("Data Logs").AddComponent(typeof(DataLogs));
		DataLogDB log = new DataLogDB();
		log.title = "Cellar Notes";
		log.localSaveKey = "DATALOG_CELLAR";
		// Only the first of the two logs has its save key set, which gives the expected "Logs: 1 /
		// 2".
		logs.logs = new DataLogDB[] { log, new DataLogDB() };
		Engine.SetInt("DATALOG_CELLAR", 1);
		Tab<UITAB_DataLog>(ui);
		PauseOn(ui, "DataLog");
		Assert.Contains("Rebuilding Data Logs Database...", Driver.log);
		Assert.Contains(Driver.guiTexts, t => t.Contains("Cellar Notes"));
		Assert.Contains(Driver.guiTexts, t => t.Contains("Logs: 1 / 2"));
	}

	[Fact]
	public void J92_InventoryTabEquipsARangedWeapon()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		PlayerController pc = NewPlayer();
		pc.ranged = (WeaponController)new GameObject("Pistol").AddComponent(typeof(WeaponController));
		pc.melee = (WeaponController)new GameObject("Pipe").AddComponent(typeof(WeaponController));
		WorldInventory wi = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		// pi.rangedWeapons holds ids 0 and 1. Only the revolver's prefab path is registered with
		// the Driver.
		wi.rangedWeapons = new WorldInventoryClass[] { Item(0, "Industrial Pistol", "Weapons/Pistol", 1), Item(1, "Makeshift Revolver", "Weapons/Revolver", 2) };
		wi.meleeWeapons = new WorldInventoryClass[] { Item(0, "Metal Pipe", "", 0) };
		// Seventeen ammo entries with ids 0 to 16 cover the ammo types 1 and 2 that the weapons
		// name.
		wi.ammo = new WorldInventoryClass[17];
		for (int i = 0; i < 17; i++) wi.ammo[i] = Item(i, "Ammo " + i, "", 0);
		PlayerInventory pi = (PlayerInventory)pc.gameObject.AddComponent(typeof(PlayerInventory));
		pi.rangedWeapons = new int[] { 0, 1 };
		Driver.Register("Weapons/Revolver", new GameObject("Revolver"));
		UITAB_Inventory inv = Tab<UITAB_Inventory>(ui);
		// Selecting the ranged list before pausing puts the revolver entry and its Equip button on
		// screen.
		inv.selected = "ranged";
		PauseOn(ui, "Inventory");
		Assert.Contains("Makeshift Revolver", Driver.guiTexts);
		ClickText("Equip");
		Assert.Contains("Equipping: Makeshift Revolver", Driver.log);
		// Equipping is expected to save the weapon's prefab path under INV_SELECTED_RANGED_PATH.
		Assert.Equal("Weapons/Revolver", Engine.GetString("INV_SELECTED_RANGED_PATH"));
	}

	[Fact]
	public void J93_MapTabShowsTheSceneName()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		Scene scene = (Scene)new GameObject("Scene").AddComponent(typeof(Scene));
		scene.sceneName = "Pristine Outskirts";
		UITAB_Map map = Tab<UITAB_Map>(ui);
		map.MapRT = new RenderTexture(512, 512, 16);
		PauseOn(ui, "Map");
		Assert.Contains("Pristine Outskirts", Driver.guiTexts);
	}

	[Fact]
	public void J94_ArchiveTabReplaysAMission()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		Scene.isZone = true;
		MissionArchive archive = (MissionArchive)new GameObject("Mission Archive").AddComponent(typeof(MissionArchive));
		MissionArchiveDB m = new MissionArchiveDB();
		m.missionName = "The Box";
		m.prefabFilePath = "Missions/The Box";
		m.missionIndex = 2;
		archive.missions = new MissionArchiveDB[] { m };
		GameObject prefab = new GameObject("The Box");
		// The registered mission prefab carries a MissionThreadUI. Replay is expected to spawn it,
		// unpause, select mission index 2 and turn its latest-unlocked default off.
		prefab.AddComponent(typeof(MissionThreadUI));
		Driver.Register("Missions/The Box", prefab);
		Tab<UITAB_MissionArchive>(ui);
		PauseOn(ui, "Archive");
		ClickText("Replay");
		Assert.Contains("Accessing: The Box", Driver.log);
		Assert.False(MainUI.paused);
		MissionThreadUI thread = (MissionThreadUI)Object.FindObjectOfType(typeof(MissionThreadUI));
		Assert.Equal(2, thread.currentMission);
		Assert.False(thread.useLatestUnlockedMissionByDefault);
	}

	/// <summary>
	/// Each mission becomes a child page whose level names derive from the mission name, for
	/// example "Lab Rats" gives "Lab Rats Casual" and "Lab Rats Brutal".
	/// </summary>
	static MissionThreadUI NewThread(params string[] missions)
	{
		MissionThreadUI ui = (MissionThreadUI)new GameObject("Thread").AddComponent(typeof(MissionThreadUI));
		ui.zoneName = "Pristine";
		ui.threadName = "Dr Banks";
		foreach (string name in missions)
		{
			GameObject page = new GameObject(name);
			page.transform.parent = ui.transform;
			MissionThreadScreen s = (MissionThreadScreen)page.AddComponent(typeof(MissionThreadScreen));
			s.missionName = name;
			s.levelLoadCasual = name + " Casual";
			s.levelLoadBrutal = name + " Brutal";
			// AddComponent already ran Awake on the active page before its fields were set, so
			// Awake is called again with the names in place.
			s.Awake();
		}
		return ui;
	}

	[Fact]
	public void J95_MissionPageStartsItsLevelAtTheChosenDifficulty()
	{
		Driver.Reset();
		new GameObject("Engine").AddComponent(typeof(Engine));
		// levels is read after the loads, and its last entry is the level started.
		List<string> levels = TestScene.Levels();
		NewThread("Bio Samples", "Lab Rats");
		// Marks the first mission complete under a key built from the zone, thread and mission
		// names. The page is then expected to open on mission 2.
		Engine.SetInt("ZONES_PRISTINE_DR_BANKS_BIO_SAMPLES", 1);
		Driver.RunFrames(2);
		Assert.True(MissionThreadUI.showing);
		Assert.Contains("2. Lab Rats", Driver.guiTexts);
		ClickText("Brutal");
		// Brutal is expected to store Difficulty 1, hide the thread screen and, after 3 seconds,
		// load the brutal level.
		Assert.Equal(1, Engine.GetInt("Difficulty"));
		Assert.False(MissionThreadUI.showing);
		Driver.RunSeconds(3);
		Assert.Equal("Lab Rats Brutal", levels[levels.Count - 1]);
	}

	[Fact]
	public void MissionPageLockedUntilThePreviousIsComplete()
	{
		Driver.Reset();
		new GameObject("Engine").AddComponent(typeof(Engine));
		MissionThreadUI ui = NewThread("Bio Samples", "Lab Rats");
		// With the default off, currentMission 1 forces the second page. Its predecessor has no
		// completion key, so a lock message shows and no difficulty buttons are drawn.
		ui.useLatestUnlockedMissionByDefault = false;
		ui.currentMission = 1;
		Driver.RunFrames(2);
		Assert.Contains("Complete \"Bio Samples\" first.", Driver.guiTexts);
		Assert.DoesNotContain("Casual", Driver.guiTexts);
	}

	[Fact]
	public void WeaponSwitchUpdatesTheAmmoIndex()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		PlayerController pc = NewPlayer();
		pc.ranged = (WeaponController)new GameObject("Pistol").AddComponent(typeof(WeaponController));
		pc.melee = (WeaponController)new GameObject("Bow").AddComponent(typeof(WeaponController));
		WorldInventory wi = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		wi.rangedWeapons = new WorldInventoryClass[] { Item(0, "Industrial Pistol", "", 1) };
		wi.meleeWeapons = new WorldInventoryClass[] { Item(0, "Recurve Bow", "", 7) };
		MainUI.useMelee = false;
		// In ranged mode the ammo index is expected to follow ranged item 0, which needs ammo type
		// 1.
		PlayerController.UpdateAmmoIndex();
		Driver.RunFrames(60);
		Assert.Equal(1, pc.ammo.ammoIndex);
		// This point in GUI space is expected to switch to melee, after which the ammo index
		// follows the bow's type 7.
		ClickAt(896, 576);
		Assert.True(MainUI.useMelee);
		Assert.Equal(7, pc.ammo.ammoIndex);
	}

	[Fact]
	public void HealthSerumHealsAndResetsCounters()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		PlayerController pc = NewPlayer();
		// With 10 of 100 health and medic 2, the serum is expected to leave 45 health and an
		// 8-second button time-out.
		pc.stats.health = 10;
		pc.stats.maxHealth = 100;
		pc.skills.medic = 2;
		GlobalAchievements ga = (GlobalAchievements)new GameObject("Achievements").AddComponent(typeof(GlobalAchievements));
		AchievementListItem ach = new AchievementListItem();
		ach.resetCounterWhenPlayerTakesHealthSerum = true;
		ga.list = new AchievementListItem[] { ach };
		Driver.RunFrames(60);
		// The counter is set after the 60 frames, in both the item and its saved key, so the
		// serum's reset can be seen in each.
		ach.currentUnitCount = 4;
		Engine.SetInt("GLOBAL_ACHIEVEMENT_000", 4);
		ClickText("Serum");
		Assert.Equal(45f, pc.stats.health);
		Assert.Equal(8f, ui.healthButtonTimeOut);
		Assert.Equal(0, ach.currentUnitCount);
		Assert.Equal(0, Engine.GetInt("GLOBAL_ACHIEVEMENT_000"));
		Driver.RunFrames(1);
		// The next frame's label shows the remaining time-out.
		Assert.Contains("Serum 8", Driver.guiTexts);
	}

	[Fact]
	public void J08_CursorShowsWhilePaused()
	{
		Driver.Reset();
		MainUI ui = NewUI();
		NewPlayer();
		Tab<UITAB_Map>(ui);
		new GameObject("Sub Engine").AddComponent(typeof(SubEngine));
		Driver.RunFrames(2);
		Assert.False(Engine.com.cursor.show);
		PauseOn(ui, "Map");
		Assert.True(Engine.com.cursor.show);
		// UnPause is called directly instead of through the Resume button, and two frames later
		// the cursor is expected hidden again.
		ui.UnPause();
		Driver.RunFrames(2);
		Assert.False(Engine.com.cursor.show);
	}

	[Fact]
	public void J98_ButtonCustomizerHidesTheHudAndSavesTheButtons()
	{
		Driver.Reset();
		Screen.SetResolution(960, 640, false);
		MainUI ui = NewUI();
		UserButtonCustomizer c = (UserButtonCustomizer)new GameObject("Customizer").AddComponent(typeof(UserButtonCustomizer));
		// Every public GUITexture field gets its own texture object named after the field, so no
		// button reference stays null.
		foreach (var f in typeof(UserButtonCustomizer).GetFields())
			if (f.FieldType == typeof(GUITexture)) f.SetValue(c, new GameObject(f.Name).AddComponent(typeof(GUITexture)));
		c.selected = null;
		c.save = (UnityEngine.UI.Selectable)c.gameObject.AddComponent(typeof(UnityEngine.UI.Selectable));
		Driver.RunFrames(1);
		// While the customizer exists, MainUI is expected to be disabled.
		Assert.False(ui.enabled);
		c.attackButton.pixelInset = new Rect(10, 20, 64, 64);
		c.Save();
		Driver.RunFrames(1);
		Assert.True(ui.enabled);
		// The attack button's pixelInset is saved as x|y|width|height joined by pipes.
		Assert.Equal("10|20|64|64", PlayerPrefs.GetString("USER_TOUCHBUTTON_ATTACK"));
		// Saving is expected to remove the customizer object and enable the HUD again.
		Assert.Null(GameObject.Find("Customizer"));
	}

	[Fact]
	public void GameOverShowsAfterDeathAndTryAgainReloadsTheLevel()
	{
		Driver.Reset();
		new GameObject("Engine").AddComponent(typeof(Engine));
		// Prison is loaded first so that Try Again has a level to repeat. The start-position key,
		// set afterwards, is expected to survive the reload.
		Application.LoadLevel("Prison");
		Driver.RunFrames(1);
		Engine.SetString("LOADLEVEL_PLAYERSTARTPOSITION", "Courtyard");
		List<string> levels = TestScene.Levels();
		NewPlayer();
		new GameObject("Game Over").AddComponent(typeof(GameOver));
		Driver.RunFrames(2);
		PlayerController.pc.Die();
		Driver.RunSeconds(1);
		Assert.False(GameOver.isShowing);
		// The screen is expected to appear between 1 and 2.1 seconds after death.
		Driver.RunSeconds(1.1f);
		Assert.True(GameOver.isShowing);
		ClickText("Try Again");
		Assert.False(GameOver.isShowing);
		Driver.RunSeconds(3);
		// levels is created after Prison was loaded, so it holds only the loading level and the
		// repeated Prison.
		Assert.Equal(new[] { "BlackToLoading", "Prison" }, levels);
		Assert.Equal("Courtyard", Engine.GetString("LOADLEVEL_PLAYERSTARTPOSITION"));
	}

	[Fact]
	public void EnemyPanelShowsWhileItsTimeLasts()
	{
		Driver.Reset();
		ActorStatsUI stats = (ActorStatsUI)new GameObject("Actor Stats").AddComponent(typeof(ActorStatsUI));
		stats.enemyActorName = "Raider";
		stats.enemyHealth = 30;
		stats.enemyMaxHealth = 120;
		// With a show time of 2, the panel is drawn at once and is gone by 2.1 seconds.
		stats.enemyShowTime = 2;
		Driver.RunFrames(1);
		Assert.Contains("Raider", Driver.guiTexts);
		Assert.Contains("30 / 120", Driver.guiTexts);
		Driver.RunSeconds(2.1f);
		Assert.DoesNotContain("Raider", Driver.guiTexts);
	}
}
