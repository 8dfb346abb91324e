/*
 * The static showing flag is true while this screen exists, and MainUI's HudShown and CanPause
 * check it. Start finds the child pages, loads the GUI skin for the dialog language and picks the
 * opening page. OnGUI shows one page and asks Requirement why it cannot be played. If nothing
 * blocks it, OnGUI offers difficulty buttons that call StartMission. StartMission stores the
 * difficulty, stamps the page's replay timeout, loads the level and destroys the screen.
 */
using System;
using UnityEngine;

// The mission-selection screen of a thread: its child MissionThreadScreen components are the pages. A page that
// meets its requirements starts its level for the chosen difficulty (Engine "Difficulty" 0 casual, 1 brutal, 2 post brutal).
[Serializable]
public class MissionThreadUI : MonoBehaviour
{
	[NonSerialized]
	public static bool showing;

	public string zoneName = "";
	public string threadName = "";
	public bool useLatestUnlockedMissionByDefault = true;
	public int currentMission;
	public MTUI_LocalizedSkins skins;
	private GUISkin skin;
	private MissionThreadScreen[] screens = new MissionThreadScreen[0];

	/// <summary>
	/// The index matches the Engine Difficulty value and the level fields read in OnGUI.
	/// </summary>
	private string[] difficulties = new string[] { "Casual", "Brutal", "Post Brutal" };

	public virtual void Start()
	{
		showing = true;
		screens = GetComponentsInChildren<MissionThreadScreen>();
		string l = DialogLocalization.language;
		// Any language without its own skin, including an unset one, gets the English path.
		string path = l == "Chinese" ? skins.chinese : l == "Korean" ? skins.korean : l == "Japanese" ? skins.japanese :
			l == "German" ? skins.german : l == "French" ? skins.french : l == "Spanish" ? skins.spanish : l == "Italian" ? skins.italian :
			l == "Portuguese" ? skins.portuguese : l == "Russian" ? skins.russian : skins.english;
		skin = Resources.Load(path, typeof(GUISkin)) as GUISkin;
		if (useLatestUnlockedMissionByDefault)
		{
			// Keeps the last playable page, so the highest unlocked mission opens first.
			for (int i = 0; i < screens.Length; i++)
				if (Requirement(i) == string.Empty) currentMission = i;
		}
		// With no pages the clamp yields -1, but OnGUI returns before indexing.
		currentMission = Mathf.Clamp(currentMission, 0, screens.Length - 1);
	}

	public virtual void OnDestroy()
	{
		showing = false;
	}

	private static bool CampaignPurchased()
	{
		return PlayerPrefs.HasKey("REWARD_UNLOCK_CAMPAIGN1") || PlayerPrefs.HasKey("REWARD_UNLOCK_PREMIUM");
	}

	private static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// Seconds until the page's replay timeout (a raw PlayerPrefs time stamp) runs out.
	public virtual int TimeLeft(MissionThreadScreen s)
	{
		// Returns 0, meaning available, when the page has no timeout key, was never stamped, or a
		// bought campaign waives the wait.
		if (s.requirePlayerPrefTimeout == string.Empty || !PlayerPrefs.HasKey(s.requirePlayerPrefTimeout)
			|| (s.skipPlayerPrefTimeoutIfCampaignIsPurchased && CampaignPurchased())) return 0;
		// Stamp plus timeout minus now. Stamped at 1000 with 3600 s, at 2800 it gives 1800, shown
		// as 00:30:00. A negative value means the wait is over.
		return PlayerPrefs.GetInt(s.requirePlayerPrefTimeout) + s.playerPrefTimeoutSeconds - Now();
	}

	// Why page i cannot be played, or "" when it can.
	public virtual string Requirement(int i)
	{
		MissionThreadScreen s = screens[i];
		// The checks run in this order, and the first one that fails supplies the message. Page 0
		// has no previous page to require.
		if (s.requirePreviousLevelCompletion && i > 0 && !Engine.HasKey(screens[i - 1].missionSaveKey))
			return "Complete \"" + screens[i - 1].missionName + "\" first.";
		// XP_LEVEL is saved as a float and truncated here.
		if ((int)Engine.GetFloat("XP_LEVEL") < s.requirePlayerLevel)
			return "Requires player level " + s.requirePlayerLevel + ".";
		if (s.requireSaveKeys.Length > 0 && !Engine.HasKeys(s.requireSaveKeys, false))
			return "Not yet unlocked.";
		if (s.requiresDietersonCampaign && !CampaignPurchased())
			return "Requires the Dieterson Campaign.";
		int t = TimeLeft(s);
		if (t > 0)
			return "Available again in " + TimeSpan.FromSeconds(t).ToString() + ".";
		return string.Empty;
	}

	public virtual void OnGUI()
	{
		if (screens.Length == 0) return;
		if (skin != null) GUI.skin = skin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = Color.white;
		MissionThreadScreen s = screens[currentMission];
		GUI.Box(new Rect(40, 40, 880, 560), threadName);
		GUI.Label(new Rect(60, 70, 840, 40), (currentMission + 1) + ". " + s.missionName);
		if (s.missionImage != null) GUI.DrawTexture(new Rect(60, 120, 320, 180), s.missionImage);
		GUI.Label(new Rect(400, 120, 500, 90), s.missionInfo);
		GUI.Label(new Rect(400, 210, 500, 90), s.missionObjectives);
		// Earned achievements are stored under the mission save key with _ACHIEVEMENT1,
		// _ACHIEVEMENT2 or _ACHIEVEMENT3 appended.
		Achievement(310, s.achievement1Name, s.achievement1Info, s.achievement1Icon, s.missionSaveKey + "_ACHIEVEMENT1");
		Achievement(350, s.achievement2Name, s.achievement2Info, s.achievement2Icon, s.missionSaveKey + "_ACHIEVEMENT2");
		Achievement(390, s.achievement3Name, s.achievement3Info, s.achievement3Icon, s.missionSaveKey + "_ACHIEVEMENT3");
		if (s.dataLogKeys.Length > 0) GUI.Label(new Rect(60, 440, 500, 30), "Data Logs Found: " + s.foundDataLogKeys + " / " + s.dataLogKeys.Length);
		string why = Requirement(currentMission);
		if (why != string.Empty) GUI.Label(new Rect(60, 480, 840, 40), why);
		else
		{
			string[] levels = new string[] { s.levelLoadCasual, s.levelLoadBrutal, s.levelLoadPostBrutal };
			// Only difficulties with a level name get a button, placed 180 apart.
			for (int d = 0; d < 3; d++)
				if (levels[d] != string.Empty && GUI.Button(new Rect(60 + d * 180, 480, 170, 50), difficulties[d])) StartMission(d, levels[d]);
		}
		if (currentMission > 0 && GUI.Button(new Rect(60, 540, 120, 44), "Previous")) currentMission--;
		if (currentMission < screens.Length - 1 && GUI.Button(new Rect(190, 540, 120, 44), "Next")) currentMission++;
		// Destroying the screen clears showing through OnDestroy.
		if (GUI.Button(new Rect(780, 540, 120, 44), "Close")) Destroy(gameObject);
	}

	public virtual void Achievement(float y, string title, string info, Texture2D icon, string key)
	{
		if (icon != null) GUI.DrawTexture(new Rect(60, y, 32, 32), icon);
		GUI.Label(new Rect(100, y, 800, 36), title + (Engine.HasKey(key) ? " (Earned): " : ": ") + info);
	}

	public virtual void StartMission(int difficulty, string level)
	{
		MissionThreadScreen s = screens[currentMission];
		Debug.Log("MISSION THREAD UI: Starting " + s.missionName + " on " + difficulties[difficulty]);
		Engine.SetInt("Difficulty", difficulty);
		if (s.deleteMissionSceneLootKey != string.Empty) Engine.DeleteKey(s.deleteMissionSceneLootKey);
		// Stamping the current time starts the wait that TimeLeft counts down.
		if (s.requirePlayerPrefTimeout != string.Empty) PlayerPrefs.SetInt(s.requirePlayerPrefTimeout, Now());
		showing = false;
		Engine.LoadLevel(level);
		Destroy(gameObject);
	}
}
