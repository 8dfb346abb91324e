// Stand-in for the Unity engine: the driver (core part) that replaces the player's frame loop for Host and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Driver
	{
		public static float step = 0.02f;
		public static bool quit;
		public static bool echo = true;
		public static List<string> log = new List<string>();
		public static Action<string> levelLoaded;
		// The build's scene list (LoadLevel by index); names loaded by name are added.
		public static List<string> levels = new List<string>();
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static void Step() => EngineCore.Frame();
		public static void RunFrames(int frames) { for (int i = 0; i < frames && !quit; i++) Step(); }
		public static void RunSeconds(float seconds) { for (double t = 0; t + 1e-6 < seconds && !quit; t += step) Step(); }
		public static void Reset() => EngineCore.ResetAll();
		public static void Register(string resourcesPath, Object o)
		{
			EngineCore.registered[resourcesPath] = o;
			if (o is GameObject g) EngineCore.MakeAsset(g);
		}
	}
}
