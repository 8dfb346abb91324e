using System;
using System.IO;
using System.Runtime.CompilerServices;

// The engine stand-in keeps one world in statics: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	[ModuleInitializer]
	internal static void Init()
	{
		if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
		// The loading level gets its content in every test, as Host gives it (TestScene.Levels keeps it so).
		UnityEngine.Driver.levelLoaded = Program.LoadingLevel;
	}
}
