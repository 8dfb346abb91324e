// Stand-in for the Unity engine: Time, Application, PlayerPrefs, Resources, Debug, Gizmos, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float fixedStep = 0.02f;
		public static float deltaTime => EngineCore.inFixed ? fixedStep : (float)EngineCore.dt;
		public static float fixedDeltaTime { get => fixedStep; set => fixedStep = Math.Max(value, 0.0001f); }
		public static float time => (float)EngineCore.time;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)EngineCore.realtime;
		public static float timeSinceLevelLoad => (float)(EngineCore.time - EngineCore.levelTime);
		public static int frameCount => EngineCore.frame;
	}

	public static class Application
	{
		/// <summary>
		/// These values are fixed here, unlike Unity, which reports whether the code runs in the
		/// editor and whether it is in play mode.
		/// </summary>
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static RuntimePlatform platform => Driver.platform;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// Always false here, while Unity gives true for a build that has not been altered.
		/// </summary>
		public static bool genuine => false;
		public static bool genuineCheckAvailable => true;
		public static string persistentDataPath
		{
			// The path comes from an environment variable or a folder in the user profile, and is
			// created on each read; Unity uses a platform-specific folder instead.
			get
			{
				var p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamedata");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string loadedLevelName => EngineCore.level;
		public static int loadedLevel => EngineCore.levelIndex;
		/// <summary>
		/// An unknown name is appended, so loading by name never fails here, while Unity logs an
		/// error for a scene that is not in the build settings.
		/// </summary>
		static int IndexOf(string name) { int i = Driver.levels.IndexOf(name); if (i < 0) { Driver.levels.Add(name); i = Driver.levels.Count - 1; } return i; }
		static string NameOf(int index)
		{
			if (index >= 0 && index < Driver.levels.Count) return Driver.levels[index];
			Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}
		public static void LoadLevel(string name) => EngineCore.RequestLevel(name, IndexOf(name), false);
		public static void LoadLevel(int index) { var n = NameOf(index); if (n != null) EngineCore.RequestLevel(n, index, false); }
		public static AsyncOperation LoadLevelAsync(string levelName) => EngineCore.RequestLevel(levelName, IndexOf(levelName), false);
		public static void LoadLevelAdditive(string levelName) => EngineCore.RequestLevel(levelName, IndexOf(levelName), true);
		public static void Quit() { Driver.quit = true; PlayerPrefs.Save(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		/// <summary>
		/// Prefs live in one binary file under persistentDataPath, loaded on first access; Unity
		/// keeps them in platform storage such as the registry.
		/// </summary>
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.dat");
		static Dictionary<string, object> D
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return store;
				using var r = new BinaryReader(File.OpenRead(FilePath));
				for (int n = r.ReadInt32(); n > 0; n--)
				{
					string k = r.ReadString();
					store[k] = r.ReadByte() switch { 0 => r.ReadInt32(), 1 => r.ReadSingle(), _ => (object)r.ReadString() };
				}
				return store;
			}
		}
		internal static void Forget() => store = new Dictionary<string, object>();
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteKey(string key) => D.Remove(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => D[key] = value;
		public static void SetFloat(string key, float value) => D[key] = value;
		public static void SetString(string key, string value) => D[key] = value;
		public static void Save()
		{
			using var w = new BinaryWriter(File.Create(FilePath));
			w.Write(D.Count);
			foreach (var kv in D)
			{
				w.Write(kv.Key);
				switch (kv.Value)
				{
					case int i: w.Write((byte)0); w.Write(i); break;
					case float f: w.Write((byte)1); w.Write(f); break;
					default: w.Write((byte)2); w.Write((string)kv.Value ?? ""); break;
				}
			}
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (EngineCore.registered.TryGetValue(path, out var o) && systemTypeInstance.IsInstanceOfType(o)) return o;
			var t = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
			var key = t.FullName + ":" + path;
			// A missing resource becomes a blank placeholder, cached per type and path, where
			// Unity returns null.
			if (!EngineCore.placeholders.TryGetValue(key, out o)) EngineCore.placeholders[key] = o = Blank(path.Substring(path.LastIndexOf('/') + 1), t);
			return o;
		}
		static Object Blank(string name, Type t)
		{
			Object o;
			if (t == typeof(GameObject)) { var g = new GameObject(name); EngineCore.MakeAsset(g); return g; }
			if (t == typeof(Texture2D)) o = new Texture2D(4, 4);
			else if (t == typeof(AudioClip)) o = AudioClip.Create(name, 44100, 1, 44100, false);
			else if (!t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(t);
			else return null;
			o.name = name;
			return o;
		}
		/// <summary>
		/// Nothing is unloaded; the returned operation is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
	}

	public static class Debug
	{
		static string Text(object m) => m == null ? "Null" : m.ToString();
		public static void Log(object message) => EngineCore.Write(Text(message));
		public static void LogWarning(object message) => EngineCore.Write("Warning: " + Text(message));
		public static void LogError(object message) => EngineCore.Write("Error: " + Text(message));
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
		public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
	}
}

namespace UnityEngine.Events
{
	/// <summary>
	/// Empty here; Unity's UnityEvent holds listeners and calls them on Invoke.
	/// </summary>
	public class UnityEvent { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
		public string oldName { get; }
	}
}
