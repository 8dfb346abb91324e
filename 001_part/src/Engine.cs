/*
 * Engine's Awake keeps the object across level loads and reads the profile slot from SAVE_SLOT;
 * every Engine.Get, Set and Has call then puts that slot in front of its key, so keys written
 * through it are kept apart per profile. Update runs on unscaled real time, so the cursor keeps
 * moving while the game is paused. LoadLevel records the target level and creates an
 * InitiateLoadingScreen object.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Aliases share values: STANDALONE is DESKTOP (0) and MOBILE_BUILD is MOBILE (1), so IOS is 2 and
/// MATRIX_FINAL 5; Awake only ever sets DESKTOP or MOBILE.
/// </summary>
public enum ENGINEBUILD { DESKTOP, STANDALONE = DESKTOP, MOBILE, MOBILE_BUILD = MOBILE, IOS, FULL, FMV, MATRIX_FINAL }

/// <summary>
/// MEDIUM is STANDARD (3), so HIGH is 4.
/// </summary>
public enum ENGINELEVEL { NONE, VERYLOW, LOW, STANDARD, MEDIUM = STANDARD, HIGH }

public enum MOBILEDEVICE { None, Apple }

[Serializable]
public class EngineOptions
{
	public ENGINELEVEL shaders = ENGINELEVEL.HIGH;
	public bool useGore = true;
	public bool rigidbodyCorpses = true;
	public float limbDuration = 60f;
}

[Serializable]
public class EngineCursor
{
	public bool show;
	public float x;
	public float y;
	public int joystickCount;
	public float canVerticalScroll;
	public float isButton;
}

[Serializable]
public class EngineDebug
{
	public MOBILEDEVICE simulateMobile;
}

// The game's core: profile key store over PlayerPrefs, settings, gamepad cursor and level loading.
[Serializable]
public class Engine : MonoBehaviour
{
	[NonSerialized]
	public static Engine com;
	public static ENGINEBUILD build;
	/// <summary>
	/// Static, so these settings stay with the class across level loads.
	/// </summary>
	public static EngineOptions options = new EngineOptions();
	public static bool pauseGame;
	public static string saveSlot = "/Profile_Slot_1";
	public EngineCursor cursor = new EngineCursor();
	public EngineDebug debug = new EngineDebug();
	private float realtime;

	/// <summary>
	/// Levels listed here load without touching the profile's own LOADLEVEL record or start
	/// position.
	/// </summary>
	private static string[] systemLevels = new string[] { "ChooseProfile", "FaceRoom", "VoiceRoom", "BlackToLevel", "InitializePlugins", "WelleNexLogin", "EndingMontage2", "EndingMontage3", "EndingMontage4", "EndingMontage5", "EndingMontage6" };

	public virtual void Awake()
	{
		com = this;
		// The object survives level loads, so com and its cursor outlive scene changes.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		build = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? ENGINEBUILD.MOBILE : ENGINEBUILD.DESKTOP;
		// A first run defaults to slot 1; the slot string keeps its leading slash.
		if (!PlayerPrefs.HasKey("SAVE_SLOT"))
			PlayerPrefs.SetString("SAVE_SLOT", "/Profile_Slot_1");
		saveSlot = PlayerPrefs.GetString("SAVE_SLOT");
		// Creates the slot folder under the persistent data path; an existing folder is left as it
		// is.
		Directory.CreateDirectory(Application.persistentDataPath + saveSlot);
	}

	// The gamepad cursor follows the mouse, or the left stick while a joystick is plugged in; it runs in real time (menus pause the game).
	public virtual void Update()
	{
		// realtime starts at zero, so the first frame's dt spans all the time since startup; the
		// clamps below keep the cursor on screen anyway.
		float dt = Time.realtimeSinceStartup - realtime;
		realtime = Time.realtimeSinceStartup;
		cursor.joystickCount = Input.GetJoystickNames().Length;
		if (cursor.joystickCount > 0)
		{
			// A full stick moves the cursor one screen width per second: axis 0.5 at width 960
			// over 0.02 s moves 9.6 pixels.
			cursor.x = Mathf.Clamp(cursor.x + cInput.GetAxis("Horizontal") * Screen.width * dt, 0, Screen.width);
			cursor.y = Mathf.Clamp(cursor.y + cInput.GetAxis("Vertical") * Screen.width * dt, 0, Screen.height);
		}
		else
		{
			cursor.x = Input.mousePosition.x;
			cursor.y = Input.mousePosition.y;
		}
		// Both timers count down to 0 and never go below it.
		cursor.canVerticalScroll = Mathf.Max(0, cursor.canVerticalScroll - dt);
		cursor.isButton = Mathf.Max(0, cursor.isButton - dt);
	}

	// ---- Profile key store: Engine.X("K") is PlayerPrefs "PROFILE_SLOT_<n>_K" ----
	private static string Key(string key)
	{
		// Every slash is removed and the rest upper-cased, so slot "/Profile_Slot_2" with key
		// "DOOR" reads "PROFILE_SLOT_2_DOOR".
		return saveSlot.Replace("/", string.Empty).ToUpper() + "_" + key;
	}

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(Key(key)); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(Key(key)); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Key(key), value); }
	public static float GetFloat(string key) { return PlayerPrefs.GetFloat(Key(key)); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(Key(key), value); }
	public static string GetString(string key) { return PlayerPrefs.GetString(Key(key)); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(Key(key), value); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(Key(key)); }

	/// <summary>
	/// Stops at the first missing key; an empty array returns true.
	/// </summary>
	public static bool HasKeys(string[] keys, bool debug)
	{
		foreach (string key in keys)
		{
			if (!HasKey(key))
			{
				if (debug) Debug.Log("ENGINE: Missing key " + key);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// An empty array returns false.
	/// </summary>
	public static bool OneOfTheseKeysExist(string[] keys, bool debug)
	{
		foreach (string key in keys)
		{
			if (HasKey(key)) return true;
		}
		if (debug) Debug.Log("ENGINE: None of " + keys.Length + " keys exist");
		return false;
	}

	// ---- Purchases, as recorded by the store (WelleNexIAP) ----
	public static bool HasSalvageDoubler()
	{
		// These read raw PlayerPrefs keys without the slot prefix, so they hold for every profile.
		return PlayerPrefs.HasKey("REWARD_SALVAGE_DOUBLER") || PlayerPrefs.HasKey("REWARD_UNLOCK_PREMIUM");
	}

	public static bool FaceRoomVoiceRoomAllowed()
	{
		return PlayerPrefs.HasKey("REWARD_UNLOCK_PLAYER_CUSTOMIZATION") || PlayerPrefs.HasKey("REWARD_UNLOCK_PREMIUM");
	}

	// ---- Level loading through the loading screen ----
	public static void LoadLevel(string level)
	{
		// The unprefixed LOADLEVEL is written for every level; the profile copy and a cleared
		// start position are written only for levels outside systemLevels.
		PlayerPrefs.SetString("LOADLEVEL", level);
		if (Array.IndexOf(systemLevels, level) < 0)
		{
			SetString("LOADLEVEL", level);
			SetString("LOADLEVEL_PLAYERSTARTPOSITION", string.Empty);
		}
		Debug.Log("ENGINE: Preparing to load level: " + level);
		// The level switch itself does not happen in this method: it creates an
		// InitiateLoadingScreen object and gives it a 1x1 black texture.
		InitiateLoadingScreen screen = (InitiateLoadingScreen)new GameObject("InitiateLoadingScreen").AddComponent(typeof(InitiateLoadingScreen));
		screen.black = new Texture2D(1, 1);
		screen.black.SetPixel(0, 0, Color.black);
		screen.black.Apply();
	}

	public static void LoadLevelWithPositionCode(string level, string positionCode)
	{
		// LoadLevel clears the start position, so the code must be written after it; the explicit
		// Save writes both values to disk.
		LoadLevel(level);
		SetString("LOADLEVEL_PLAYERSTARTPOSITION", positionCode);
		PlayerPrefs.Save();
	}
}
