using System;
using System.Globalization;
using MBS;
using UnityEngine;

// The start: it does the engine's part (the boot objects, the frame loop) and no more.
public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
		Driver.echo = true;
		// The persistent "Engine" object and the systems the game reaches through statics, where the code looks for them.
		GameObject engine = new GameObject("Engine");
		UnityEngine.Object.DontDestroyOnLoad(engine);
		foreach (Type t in new Type[] { typeof(Engine), typeof(SubEngine), typeof(LocalSaveKeys), typeof(WelleNexAchievements), typeof(WelleNexIAP) })
			engine.AddComponent(t);
		GameObject core = Child(engine, "Core Systems");
		Child(Child(core, "Actors", typeof(Actors)), "WayPoints");
		Child(core, "Interaction", typeof(Interaction));
		MainUI ui = (MainUI)Child(core, "MainUI").AddComponent(typeof(MainUI));
		ui.character = (UITAB_Character)ui.gameObject.AddComponent(typeof(UITAB_Character));
		ui.dataLog = (UITAB_DataLog)ui.gameObject.AddComponent(typeof(UITAB_DataLog));
		ui.inventory = (UITAB_Inventory)ui.gameObject.AddComponent(typeof(UITAB_Inventory));
		ui.map = (UITAB_Map)ui.gameObject.AddComponent(typeof(UITAB_Map));
		ui.archive = (UITAB_MissionArchive)ui.gameObject.AddComponent(typeof(UITAB_MissionArchive));
		Child(engine, "Dialog UI", typeof(DialogUI), typeof(LDC_SendMessageFromC));
		GameObject audio = Child(engine, "Audio");
		foreach (string channel in new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "Boss" })
			Child(audio, "AFX Channel " + channel, typeof(AudioSource));
		foreach (string channel in new string[] { "1", "2", "3", "Boss" })
			Child(audio, "ES Channel " + channel, typeof(AudioSource));
		audio.AddComponent(typeof(AudioFX));
		Child(audio, "EnemySpeech", typeof(EnemySpeech));
		Driver.levelLoaded = LoadingLevel;
		if (args.Length > 3 && args[1] == "signin")
			SignIn(args[2], args[3], seconds);
		else
		{
			// The boot loader on its own object.
			new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
			Driver.RunSeconds(seconds);
		}
		Console.WriteLine("Host: ran " + Time.frameCount + " frames, level \"" + Application.loadedLevelName + "\"");
	}

	// The loading level's content, as its scene holds it: the loading text and the loader of the next level.
	public static void LoadingLevel(string level)
	{
		if (level != "BlackToLoading") return;
		GameObject loader = new GameObject("Loading");
		loader.AddComponent(typeof(GUIText));
		loader.AddComponent(typeof(LoadingText));
		loader.AddComponent(typeof(PostBrutalLoadLevel));
	}

	// The sign-in screen with its tracker: the player signs in (the account is made on first use) and confirms the sync,
	// which backs the profiles up to the account, or restores them from it, against the time stand-in on 127.0.0.1.
	static void SignIn(string user, string password, float seconds)
	{
		WUUGLoginGUI login = (WUUGLoginGUI)new GameObject("Login").AddComponent(typeof(WUUGLoginGUI));
		PostBrutalLoginTracker tracker = (PostBrutalLoginTracker)new GameObject("Login Tracker").AddComponent(typeof(PostBrutalLoginTracker));
		tracker.login = login;
		tracker.uiText = (UnityEngine.UI.Text)new GameObject("Sync Text").AddComponent(typeof(UnityEngine.UI.Text));
		tracker.autoLoginConfirmDialog = new GameObject("Confirm Sign In Dialog");
		tracker.connectionFailedDialog = new GameObject("Connection Failed Dialog");
		tracker.playOfflinePrefab = new GameObject("Play Offline");
		PostBrutalCloudSync sync = (PostBrutalCloudSync)new GameObject("Cloud Sync").AddComponent(typeof(PostBrutalCloudSync));
		sync.action = PostBrutalCloudSync.WPCS_Action.AutoSync;
		sync.serverPhpTimeFilepath = TimeServer.Url();
		tracker.syncPrefab = sync.gameObject;
		foreach (GameObject prefab in new GameObject[] { tracker.autoLoginConfirmDialog, tracker.connectionFailedDialog, tracker.playOfflinePrefab, sync.gameObject })
			Driver.Register("Prefabs/" + prefab.name, prefab);
		WULogin.RegisterAccount(user, password, user + "@localhost", null, null);
		Click("Sign In");
		login.username = user;
		login.password = password;
		Click("Sign In");
		while (Time.time < seconds && GameObject.Find("Confirm Sign In Dialog(Clone)") == null) Driver.Step();
		if (GameObject.Find("Confirm Sign In Dialog(Clone)") == null)
		{
			Console.WriteLine("Host: not signed in: " + login.message);
			return;
		}
		tracker.SendMessage("ConfirmAutoLogin");
		// The sync waits on real requests: run until it is complete or the seconds have passed on the clock.
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds && !tracker.uiText.text.Contains("Complete!")) Driver.Step();
		Driver.RunFrames(10);
		Console.WriteLine("Host: " + tracker.uiText.text);
	}

	// A player's click on the GUI control drawn last frame with this text.
	static void Click(string text)
	{
		Driver.RunFrames(1);
		Driver.Click(System.Linq.Enumerable.Last(Driver.guiDrawn, d => d.text == text).rect.center);
		Driver.RunFrames(2);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
