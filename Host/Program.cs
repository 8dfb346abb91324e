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
		GameObject engine = new GameObject("Engine");
		UnityEngine.Object.DontDestroyOnLoad(engine);
		engine.AddComponent(typeof(Engine));
		new GameObject("Boot Loader").AddComponent(typeof(LoadLevel));
		Driver.RunSeconds(seconds);
		Console.WriteLine("Host: ran " + Time.frameCount + " frames, level \"" + Application.loadedLevelName + "\"");
	}
}
