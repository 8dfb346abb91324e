using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests
{
	static List<string> Levels()
	{
		List<string> levels = new List<string>();
		Driver.levelLoaded = levels.Add;
		return levels;
	}

	static void NewEngine()
	{
		new GameObject("Engine").AddComponent(typeof(Engine));
	}

	[Fact]
	public void J01_BootLoaderLoadsDevelopment()
	{
		Driver.Reset();
		new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		Driver.RunFrames(5);
		Assert.Contains("Loading Level: Development", Driver.log);
		Assert.Equal("Development", Application.loadedLevelName);
	}

	[Fact]
	public void J01_BootLoaderWithUnityChecksLoadsNotLegal()
	{
		Driver.Reset();
		LoadLevel boot = (LoadLevel)new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		boot.performUnityChecks = true;
		Driver.RunFrames(5);
		Assert.Equal("NotLegal", Application.loadedLevelName);
	}

	[Fact]
	public void J02_LoadingScreenChainEndsInTargetLevel()
	{
		Driver.Reset();
		NewEngine();
		List<string> levels = Levels();
		Engine.LoadLevel("Pristine");
		Driver.RunSeconds(3);
		Assert.Equal(new[] { "BlackToLoading", "Pristine" }, levels);
		Assert.False(PostBrutalLoadLevel.loading);
		Assert.Equal("Pristine", Engine.GetString("LOADLEVEL"));
		Driver.RunSeconds(3);
		Assert.Null(GameObject.Find("Loading"));
	}

	[Fact]
	public void J03_EngineLoadLevelPrefabSavesKeysAndChangesLevel()
	{
		Driver.Reset();
		NewEngine();
		List<string> levels = Levels();
		EngineLoadLevelPrefab p = (EngineLoadLevelPrefab)new GameObject("Exit").AddComponent(typeof(EngineLoadLevelPrefab));
		p.keysToSave = new[] { "GATE_OPENED" };
		p.levelToLoad = "Prison";
		p.startPositionCode = "Courtyard";
		Driver.RunSeconds(4);
		Assert.Equal(1, PlayerPrefs.GetInt("PROFILE_SLOT_1_GATE_OPENED"));
		Assert.Equal("Courtyard", Engine.GetString("LOADLEVEL_PLAYERSTARTPOSITION"));
		Assert.Equal("Prison", levels[levels.Count - 1]);
	}

	[Fact]
	public void J04_CutsceneTimerLoadsNextLevelAfterTimer()
	{
		Driver.Reset();
		NewEngine();
		CutsceneTimer t = (CutsceneTimer)new GameObject("Timer").AddComponent(typeof(CutsceneTimer));
		t.timer = 1;
		t.levelToLoad = "Next";
		Driver.RunSeconds(0.5f);
		Assert.Null(Object.FindObjectOfType(typeof(InitiateLoadingScreen)));
		Driver.RunSeconds(4);
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void J09_AppUpdateMigratesProfilesOnce()
	{
		Driver.Reset();
		PlayerPrefs.SetString("PROFILE_SLOT_1_VOICEROOM_ACTIVE", "true");
		PlayerPrefs.SetString("PROFILE_SLOT_2_NAME", "Ana");
		new GameObject("Update").AddComponent(typeof(AppUpdateScript));
		Driver.RunFrames(2);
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
		PlayerPrefs.SetString("SAVE_SLOT", "/Profile_Slot_2");
		NewEngine();
		Engine.SetInt("XP_LEVEL_UP", 7);
		Assert.Equal(7, PlayerPrefs.GetInt("PROFILE_SLOT_2_XP_LEVEL_UP"));
		Assert.False(Engine.OneOfTheseKeysExist(new[] { "A", "B" }, false));
		Assert.True(Directory.Exists(Application.persistentDataPath + "/Profile_Slot_2"));
	}

	[Fact]
	public void SystemLevelKeepsSavedProgress()
	{
		Driver.Reset();
		NewEngine();
		Engine.SetString("LOADLEVEL", "Pristine");
		Engine.LoadLevel("FaceRoom");
		Assert.Equal("FaceRoom", PlayerPrefs.GetString("LOADLEVEL"));
		Assert.Equal("Pristine", Engine.GetString("LOADLEVEL"));
	}

	[Fact]
	public void PurchaseIsRefused()
	{
		Driver.Reset();
		WelleNexIAP iap = (WelleNexIAP)new GameObject("IAP").AddComponent(typeof(WelleNexIAP));
		iap.Buy("Salvage Doubler");
		iap.Restore();
		Driver.RunFrames(2);
		Assert.False(iap.HasProductBeenPurchased("Salvage Doubler"));
		Assert.False(Engine.HasSalvageDoubler());
	}
}
