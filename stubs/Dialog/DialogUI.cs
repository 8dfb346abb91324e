// Stand-in for the dialog plug-in (LDC "Localized Dialogs & Cutscenes"): DialogUI on the "Dialog UI" object holds the
// tokens (a name -> string store, by name and by index), whether a dialog runs, who talks, and takes the
// API_ChangeLanguageLocal message; DialogLocalization, floatRef and DS_LOGIC_OPERATOR come with it. Compiled into the Game
// assembly because it holds fields of the game's own types (AI_ActorController, NPC).
using System;
using System.Globalization;
using UnityEngine;

public enum DUISTATUS { ENDED, PLAYING }

[Serializable]
public enum DS_LOGIC_OPERATOR { Equals, IsNot, GreaterThan, LessThan }

[Serializable]
public class floatRef
{
	public float value;
}

public class DialogLocalization
{
	public static string language = "English";
}

[Serializable]
public class DialogToken
{
	public string name = "";
	public string value = "";
}

[Serializable]
public class DialogUIOptions
{
	public bool debugLogicMessagesInConsole;
	public bool ignoreAllDialogDuration;
}

[Serializable]
public class DialogUI : MonoBehaviour
{
	public static DialogUI dui;
	public static bool ended = true;
	public static DUISTATUS status = DUISTATUS.ENDED;
	public static Transform talkLookAt;
	public static Transform interactionActor;
	public static bool playerShouldTalk;
	public static AI_ActorController aiShouldTalk;
	public static NPC npcShouldTalk;
	internal static string line = "";

	// API_ChangeLanguageLocal(i) picks languages[i] (the order of the game's language menu).
	static readonly string[] languages = { "English", "Chinese", "Korean", "Japanese", "Spanish", "Italian", "German", "French", "Portuguese", "Russian" };
	// Indices 0-18, 29, 41 and 42 are the ones PlayerController fills by index; the others are the names the game's scripts set.
	static readonly string[] tokenNames = {
		"Name", "Sex", "Salvage", "Level", "XP", "XP Max", "Use Melee", "Health", "Max Health", "Armor",
		"Skill Map", "Skill Aim", "Skill Stealth", "Skill Strength", "Skill Marksman", "Skill Lockpick", "Skill Adrenaline", "Skill Toughness", "Camera Control Mode",
		"Local Variable 1", "Local Variable 2", "Local Variable 3", "Local Variable 4", "Local Variable 5",
		"Local Variable 6", "Local Variable 7", "Local Variable 8", "Local Variable 9", "Local Variable 10",
		"Player Detected", "Can see player", "Location A Samples", "Location B Samples", "Location C Samples", "Location D Samples",
		"Platform", "PremiumPackPrice", "AdFreePrice", "FaceVoiceRoomPrice", "DeitersonCampaignPrice", "SalvageDoublerPrice",
		"Skill Demolitions", "Skill Medic",
		"REWARD_UNLOCK_CAMPAIGN1", "REWARD_UNLOCK_PREMIUM", "REWARD_SALVAGE_DOUBLER", "REWARD_UNLOCK_PLAYER_CUSTOMIZATION", "REWARD_REMOVE_VUNGLE_ADS" };

	public DialogToken[] tokens = Array.ConvertAll(tokenNames, n => new DialogToken { name = n });
	public DialogUIOptions options = new DialogUIOptions();

	public virtual void Awake()
	{
		dui = this;
	}

	static DialogToken Find(string name)
	{
		if (dui != null) foreach (DialogToken t in dui.tokens) if (t.name == name) return t;
		return null;
	}

	// A name that is not a token yet becomes a new token.
	public static void SetToken(string name, string value)
	{
		if (dui == null) return;
		DialogToken t = Find(name);
		if (t == null)
		{
			Array.Resize(ref dui.tokens, dui.tokens.Length + 1);
			dui.tokens[dui.tokens.Length - 1] = t = new DialogToken { name = name };
		}
		t.value = value;
	}

	public static void SetToken(string name, float value) => SetToken(name, value.ToString(CultureInfo.InvariantCulture));
	public static void API_SetToken(string name, string value) => SetToken(name, value);
	public static void API_SetToken(string name, float value) => SetToken(name, value);

	public static float GetTokenAsFloat(string name)
	{
		DialogToken t = Find(name);
		floatRef f = new floatRef();
		return t != null && ParseTokenAsFloat(t.value, f) ? f.value : 0f;
	}

	public static bool ParseTokenAsFloat(string text, floatRef destination)
	{
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return false;
		destination.value = f;
		return true;
	}

	// "RRGGBBAA" without '#'; the alpha byte is the colour's alpha times alpha.
	public static string ColorToHex(Color32 color, float alpha)
	{
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + ((byte)Mathf.Clamp(color.a * alpha, 0f, 255f)).ToString("X2");
	}

	public virtual void API_ChangeLanguageLocal(int language)
	{
		if (language >= 0 && language < languages.Length) DialogLocalization.language = languages[language];
	}

	internal static void Finish()
	{
		ended = true;
		status = DUISTATUS.ENDED;
		line = "";
		talkLookAt = null;
		interactionActor = null;
		playerShouldTalk = false;
		aiShouldTalk = null;
		npcShouldTalk = null;
	}

	public virtual void OnGUI()
	{
		if (!ended && line != "") GUI.Box(new Rect(20f, Screen.height - 140f, Screen.width - 40f, 120f), line);
	}
}
