/*
 * Runs the game's core components through the frame-stepping Driver. Each test calls Driver.Reset,
 * builds GameObjects and components by hand, then advances frames or seconds and checks level
 * names, PlayerPrefs keys, log lines and GUI draws. Most tests add an Engine through NewEngine
 * before they use Engine's static helpers. Profile values are read back through raw
 * PROFILE_SLOT_n_ PlayerPrefs keys, which shows how Engine scopes keys to the save slot. The two
 * upgrade-screen tests share the Upgrades builder and the PaidStore class.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests
{
	/// <summary>
	/// Adds an Engine component on a fresh GameObject. Tests call this right after Driver.Reset,
	/// before any Engine static call or frame.
	/// </summary>
	static void NewEngine()
	{
		new GameObject("Engine").AddComponent(typeof(Engine));
	}

	[Fact]
	public void J01_BootLoaderLoadsDevelopment()
	{
		// Reset runs first so that state left by an earlier test cannot satisfy these assertions.
		Driver.Reset();
		new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		// Five frames give the boot loader time to log the load and switch the level.
		Driver.RunFrames(5);
		Assert.Contains("Loading Level: Development", Driver.log);
		Assert.Equal("Development", Application.loadedLevelName);
	}

	[Fact]
	public void J01_BootLoaderWithUnityChecksLoadsNotLegal()
	{
		Driver.Reset();
		LoadLevel boot = (LoadLevel)new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		// The flag is set before any frame runs, so the loader already has it when it acts. With
		// the checks on, the expected level is NotLegal rather than Development.
		boot.performUnityChecks = true;
		Driver.RunFrames(5);
		Assert.Equal("NotLegal", Application.loadedLevelName);
	}

	[Fact]
	public void J02_LoadingScreenChainEndsInTargetLevel()
	{
		Driver.Reset();
		NewEngine();
		// The returned list records, in order, every level loaded from this point on.
		List<string> levels = TestScene.Levels();
		Engine.LoadLevel("Pristine");
		Driver.RunFrames(1);
		// After one frame the loading screen draws a rect 4 larger than the screen in each
		// dimension, for example 1028 by 772 on a 1024 by 768 screen.
		Assert.Contains(Driver.guiDrawn, d => d.rect.width == Screen.width + 4 && d.rect.height == Screen.height + 4);
		Driver.RunSeconds(3);
		// The load passes through BlackToLoading before it reaches the target.
		Assert.Equal(new[] { "BlackToLoading", "Pristine" }, levels);
		// When the load finishes, the static loading flag is cleared and the profile's LOADLEVEL
		// holds the target.
		Assert.False(PostBrutalLoadLevel.loading);
		Assert.Equal("Pristine", Engine.GetString("LOADLEVEL"));
		// Three more seconds let the Loading object go away.
		Driver.RunSeconds(3);
		Assert.Null(GameObject.Find("Loading"));
	}

	[Fact]
	public void J02_LoadingTipFadesInThenOutOnLevelLoaded()
	{
		// FadeIn/FadeOut are started without a value, as they take none
		Driver.Reset();
		GameObject go = new GameObject("Loading");
		GUIText text = (GUIText)go.AddComponent(typeof(GUIText));
		go.AddComponent(typeof(LoadingText));
		// After two seconds the tip text holds a TIP: line and its alpha is partway through the
		// fade, between 0.3 and 0.7.
		Driver.RunSeconds(2);
		Assert.Contains("TIP:", text.text);
		float shown = text.material.color.a;
		Assert.InRange(shown, 0.3f, 0.7f);
		// LevelLoaded, sent as a message, starts the fade out, so half a second later the alpha is
		// below the sampled value.
		go.SendMessage("LevelLoaded");
		Driver.RunSeconds(0.5f);
		Assert.True(text.material.color.a < shown);
	}

	[Fact]
	public void J03_EngineLoadLevelPrefabSavesKeysAndChangesLevel()
	{
		Driver.Reset();
		NewEngine();
		List<string> levels = TestScene.Levels();
		EngineLoadLevelPrefab p = (EngineLoadLevelPrefab)new GameObject("Exit").AddComponent(typeof(EngineLoadLevelPrefab));
		// All fields are set before the first frame runs.
		p.keysToSave = new[] { "GATE_OPENED" };
		p.levelToLoad = "Prison";
		p.startPositionCode = "Courtyard";
		Driver.RunSeconds(4);
		// With no SAVE_SLOT set, the saved key goes to slot 1 as the int 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PROFILE_SLOT_1_GATE_OPENED"));
		Assert.Equal("Courtyard", Engine.GetString("LOADLEVEL_PLAYERSTARTPOSITION"));
		// Only the last recorded level is checked, so any loading levels in between don't matter.
		Assert.Equal("Prison", levels[levels.Count - 1]);
	}

	[Fact]
	public void J04_CutsceneTimerLoadsNextLevelAfterTimer()
	{
		Driver.Reset();
		NewEngine();
		CutsceneTimer t = (CutsceneTimer)new GameObject("Timer").AddComponent(typeof(CutsceneTimer));
		// With a one-second timer, no loading screen exists yet at 0.5 s, and by 4.5 s the chain
		// has reached Next.
		t.timer = 1;
		t.levelToLoad = "Next";
		Driver.RunSeconds(0.5f);
		Assert.Null(Object.FindObjectOfType(typeof(InitiateLoadingScreen)));
		Driver.RunSeconds(4);
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void J07_ScenePutsPlayerAtSavedStartPosition()
	{
		Driver.Reset();
		NewEngine();
		// Stores Gate as the start position code. The Scene later matches this code against
		// ScenePlayerStartPositions.name.
		Engine.LoadLevelWithPositionCode("Prison", "Gate");
		Driver.RunSeconds(3);
		Assert.Equal("Prison", Application.loadedLevelName);
		GameObject player = new GameObject("Player");
		GameObject gate = new GameObject("Gate Point");
		gate.transform.position = new Vector3(5, 0, 7);
		ScenePlayerStartPositions sp = new ScenePlayerStartPositions();
		sp.name = "Gate";
		sp.startPosition = gate.transform;
		GameObject go = new GameObject("Scene");
		// The object stays inactive while playerStartPositions is assigned, so the Scene's startup
		// code runs only on SetActive(true), once the array is in place.
		go.SetActive(false);
		((Scene)go.AddComponent(typeof(Scene))).playerStartPositions = new[] { sp };
		go.SetActive(true);
		Driver.RunFrames(2);
		// The player is moved to the Gate Point transform's position.
		Assert.Equal(new Vector3(5, 0, 7), player.transform.position);
		Assert.Contains("SCENE: Setting up Scene for Desktop!", Driver.log);
	}

	[Fact]
	public void J08_SubEngineShowsCursorOnMenuLevelsOnly()
	{
		Driver.Reset();
		NewEngine();
		// SubEngine is added to the same GameObject as the Engine instance.
		Engine.com.gameObject.AddComponent(typeof(SubEngine));
		// These static UI flags are set to their idle values, so only the level name differs
		// between the two checks.
		DialogUI.ended = true; MissionThreadUI.showing = false; MainUI.paused = false;
		Application.LoadLevel("ChooseProfile");
		Driver.RunFrames(2);
		Assert.True(Engine.com.cursor.show);
		Application.LoadLevel("Pristine");
		Driver.RunFrames(2);
		Assert.False(Engine.com.cursor.show);
	}

	[Fact]
	public void J09_AppUpdateMigratesProfilesOnce()
	{
		Driver.Reset();
		// Slot 1 starts with the voice room on, and slot 2 has only a name.
		PlayerPrefs.SetString("PROFILE_SLOT_1_VOICEROOM_ACTIVE", "true");
		PlayerPrefs.SetString("PROFILE_SLOT_2_NAME", "Ana");
		new GameObject("Update").AddComponent(typeof(AppUpdateScript));
		Driver.RunFrames(2);
		// Migration turns slot 1's voice room off and marks only slot 2 as restored. It also
		// records the APP_UPDATE_11O marker as 1.
		Assert.Equal("false", PlayerPrefs.GetString("PROFILE_SLOT_1_VOICEROOM_ACTIVE"));
		Assert.Equal("true", PlayerPrefs.GetString("PROFILE_SLOT_2_WELLENEX_RESTORED"));
		Assert.False(PlayerPrefs.HasKey("PROFILE_SLOT_1_WELLENEX_RESTORED"));
		Assert.Equal(1, PlayerPrefs.GetInt("APP_UPDATE_11O"));
		Assert.Contains("Post Brutal Update v1.1 Applied!", Driver.log);
	}

	[Fact]
	public void ProfileKeysCarryTheSaveSlotPrefix()
	{
		Driver.Reset();
		// SAVE_SLOT is set before the Engine exists. Its value becomes the PROFILE_SLOT_2_ key
		// prefix and a folder under persistentDataPath.
		PlayerPrefs.SetString("SAVE_SLOT", "/Profile_Slot_2");
		NewEngine();
		Engine.SetInt("XP_LEVEL_UP", 7);
		Assert.Equal(7, PlayerPrefs.GetInt("PROFILE_SLOT_2_XP_LEVEL_UP"));
		// Neither A nor B was ever stored, so the check returns false.
		Assert.False(Engine.OneOfTheseKeysExist(new[] { "A", "B" }, false));
		Assert.True(Directory.Exists(Application.persistentDataPath + "/Profile_Slot_2"));
	}

	[Fact]
	public void SystemLevelKeepsSavedProgress()
	{
		Driver.Reset();
		NewEngine();
		// A system level such as FaceRoom is written to the unprefixed LOADLEVEL key, while the
		// profile's LOADLEVEL keeps Pristine.
		Engine.SetString("LOADLEVEL", "Pristine");
		Engine.LoadLevel("FaceRoom");
		Assert.Equal("FaceRoom", PlayerPrefs.GetString("LOADLEVEL"));
		Assert.Equal("Pristine", Engine.GetString("LOADLEVEL"));
	}

	[Fact]
	public void J05_PlayVideoThenNextLevel()
	{
		Driver.Reset();
		NewEngine();
		PlayVideo v = (PlayVideo)new GameObject("Video").AddComponent(typeof(PlayVideo));
		v.levelToLoad = "Title";
		// After four seconds both the log line and the loaded level show Title.
		Driver.RunSeconds(4);
		Assert.Contains("PLAYVIDEO - Loading Level: Title", Driver.log);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void J10_PlayerPrefsEventsAddsToProfileInt()
	{
		Driver.Reset();
		NewEngine();
		Engine.SetInt("BOSS_DEAD", 1);
		Engine.SetInt("COUNTER", 4);
		PlayerPrefsEventsClass ev = new PlayerPrefsEventsClass();
		// The event passes because BOSS_DEAD exists. It then adds 2 to COUNTER: 4 + 2 gives 6
		// under slot 1.
		ev.getPlayerPrefsKey = "BOSS_DEAD";
		ev.passLogicIfKeyExists = true;
		ev.action = PlayerPrefsEventsActionType.SavePlayerPrefsInt;
		ev.setPlayerPrefsName = "COUNTER";
		ev.addToInt = 2;
		GameObject go = new GameObject("Events");
		// The inactive-then-active pattern lets the events array be assigned before startup.
		go.SetActive(false);
		((PlayerPrefsEvents)go.AddComponent(typeof(PlayerPrefsEvents))).events = new[] { ev };
		go.SetActive(true);
		Driver.RunFrames(2);
		Assert.Equal(6, PlayerPrefs.GetInt("PROFILE_SLOT_1_COUNTER"));
		// The Events object removes itself once the events have run.
		Assert.Null(GameObject.Find("Events"));
	}

	static UnityEngine.UI.Selectable Button()
	{
		// Each button field of the upgrades screen gets a bare Selectable on its own GameObject.
		return (UnityEngine.UI.Selectable)new GameObject("Button").AddComponent(typeof(UnityEngine.UI.Selectable));
	}

	// The upgrades screen over a store: the billing stand-in unless a test gives its own.
	static IntroPremiumUpgradesUI Upgrades(Billing.IStore store)
	{
		Driver.Reset();
		NewEngine();
		WelleNexIAP iap = (WelleNexIAP)new GameObject("IAP").AddComponent(typeof(WelleNexIAP));
		// A null store keeps whatever store WelleNexIAP already has; only a given store replaces
		// it.
		if (store != null) iap.store = store;
		GameObject go = new GameObject("Upgrades");
		// The screen stays inactive until every button and the label are assigned.
		go.SetActive(false);
		IntroPremiumUpgradesUI ui = (IntroPremiumUpgradesUI)go.AddComponent(typeof(IntroPremiumUpgradesUI));
		ui.playOfflineWithoutAdsButton = Button(); ui.playerCustomizationButton = Button(); ui.unlockDietersonCampaignButton = Button();
		ui.salvageDoublerButton = Button(); ui.ultimatePremiumPackButton = Button(); ui.restoreButton = Button(); ui.continueButton = Button();
		ui.salvageDoublerButtonLabel = (UnityEngine.UI.Text)new GameObject("Label").AddComponent(typeof(UnityEngine.UI.Text));
		go.SetActive(true);
		// 2.5 seconds let the screen set up, which includes filling the salvage doubler label from
		// the store's price.
		Driver.RunSeconds(2.5f);
		return ui;
	}

	// A store that takes every payment and owns the given products: this test file's own, never the project's.
	class PaidStore : Billing.IStore
	{
		/// <summary>
		/// The products Restore reports as owned, returned as given.
		/// </summary>
		public string[] owned;
		public string PriceLabel(string product) { return "$1.99"; }
		public bool Purchase(string product) { return true; }
		public string[] Restore() { return owned; }
	}

	[Fact]
	public void J99_PurchaseRefusedThenContinueToIntroVideo()
	{
		IntroPremiumUpgradesUI ui = Upgrades(null);
		// Buying and restoring against the default store changes nothing: the label is not
		// Purchased, the button stays clickable, and neither upgrade is granted.
		ui.Buy("Salvage Doubler");
		ui.Restore();
		Driver.RunSeconds(0.5f);
		Assert.NotEqual("Purchased", ui.salvageDoublerButtonLabel.text);
		Assert.True(ui.salvageDoublerButton.interactable);
		Assert.False(Engine.HasSalvageDoubler() || Engine.FaceRoomVoiceRoomAllowed());
		// ContinueGame reaches IntroVideo within five seconds.
		ui.ContinueGame();
		Driver.RunSeconds(5);
		Assert.Equal("IntroVideo", Application.loadedLevelName);
	}

	[Fact]
	public void J99_PurchaseAndRestoreTheStoreConfirmsAreRecorded()
	{
		// The store owns Unlock Player Customization, which Restore later turns into
		// FaceRoomVoiceRoomAllowed.
		IntroPremiumUpgradesUI ui = Upgrades(new PaidStore { owned = new[] { "Unlock Player Customization" } });
		// The label shows the store's PriceLabel result.
		Assert.Equal("$1.99", ui.salvageDoublerButtonLabel.text);
		ui.Buy("Salvage Doubler");
		Driver.RunSeconds(0.5f);
		// A confirmed purchase sets the label to Purchased, disables the button and grants the
		// doubler, but not the voice room.
		Assert.Equal("Purchased", ui.salvageDoublerButtonLabel.text);
		Assert.False(ui.salvageDoublerButton.interactable);
		Assert.True(Engine.HasSalvageDoubler());
		Assert.False(Engine.FaceRoomVoiceRoomAllowed());
		// Restore grants the voice room right away, without any frames run.
		ui.Restore();
		Assert.True(Engine.FaceRoomVoiceRoomAllowed());
	}

	[Fact]
	public void J112_DesktopShaderManagerSwapsShadersOnDesktop()
	{
		Driver.Reset();
		NewEngine();
		GameObject go = new GameObject("Prop");
		// The prop stays inactive until its material and the convert list are in place.
		go.SetActive(false);
		Renderer r = (Renderer)go.AddComponent(typeof(MeshRenderer));
		r.material = new Material(Shader.Find("Mobile/Diffuse"));
		MSM_ShaderConvertions c = new MSM_ShaderConvertions();
		// Each entry maps a shader by name from one value to another.
		c.from = "Mobile/Diffuse";
		c.to = "Bumped Diffuse";
		((DesktopShaderManager)go.AddComponent(typeof(DesktopShaderManager))).convert = new[] { c };
		go.SetActive(true);
		// After two frames the material uses the target shader and the manager has removed itself.
		Driver.RunFrames(2);
		Assert.Equal("Bumped Diffuse", r.material.shader.name);
		Assert.Null(go.GetComponent(typeof(DesktopShaderManager)));
	}
}
