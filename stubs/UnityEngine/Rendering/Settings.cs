// Stand-in for the Unity engine: RenderSettings, QualitySettings, SystemInfo, Screen, Handheld, Font and their enums.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
		static RenderSettings() => Clear();
		internal static void Clear()
		{
			fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogStartDistance = 0f; fogEndDistance = 300f; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		/// <summary>
		/// Six fixed names; Unity reads the level names from the project's quality settings.
		/// </summary>
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Math.Clamp(index, 0, names.Length - 1);
		internal static void Clear() => level = 3;
	}

	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static DeviceType deviceType => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? DeviceType.Handheld : DeviceType.Desktop;
		/// <summary>
		/// Based on memory the .NET GC may use, in megabytes, not on physical memory as in Unity.
		/// </summary>
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		// No graphics device stands behind this engine.
		public static int graphicsMemorySize => 0;
		/// <summary>
		/// Every format reports as supported; Unity answers per graphics device and can return
		/// false.
		/// </summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
		internal static void Clear()
		{
			SetResolution(1280, 720, false); orientation = ScreenOrientation.LandscapeLeft;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
	}

	public static class Handheld
	{
		// There is no movie player: the call returns at once, as on a desktop player.
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { }
	}

	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
	}

	static class RenderingState
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() => EngineEvents.Reset += () =>
		{
			RenderSettings.Clear(); QualitySettings.Clear(); Screen.Clear(); RenderTexture.Clear(); Shader.Clear();
		};
	}
}
