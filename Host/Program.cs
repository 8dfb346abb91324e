using System;
using System.Globalization;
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
		// The boot loader on its own object.
		new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		Driver.RunSeconds(seconds);
		Console.WriteLine("Host: ran " + Time.frameCount + " frames, level \"" + Application.loadedLevelName + "\"");
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
