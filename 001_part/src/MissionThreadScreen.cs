/*
 * Sets up one mission entry whose parent object must carry a MissionThreadUI. In Awake it reads
 * the parent's zone and thread names, builds a save key from them and the mission name, and then
 * swaps in translated text; if there is no such parent, the entry destroys its own GameObject.
 * MTS_Localizations supplies, for each non-English language, an MTS_Language holding optional
 * replacements for the five translatable strings. Start then counts how many of the listed
 * data-log keys Engine.HasKey reports. This file reads only the save-key, text and data-log
 * fields.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MTS_Localizations
    {
    /// <summary>
    /// There is no English entry: the MissionThreadScreen fields' own values act as the English
    /// text, and they stay unchanged when no listed language matches.
    /// </summary>
    public MTS_Language chinese;
    public MTS_Language korean;
    public MTS_Language japanese;
    public MTS_Language spanish;
    public MTS_Language italian;
    public MTS_Language german;
    public MTS_Language french;
    public MTS_Language portuguese;
    public MTS_Language russian;
    }

[System.Serializable]
public class MTS_Language
    {
    /// <summary>
    /// An empty string marks a field as untranslated, and Localize then keeps the existing text for
    /// that field.
    /// </summary>
    public string missionInfo = "";
    public string missionObjectives = "";
    public string achievement1Info = "";
    public string achievement2Info = "";
    public string achievement3Info = "";

    }

[System.Serializable]
public class MissionThreadScreen : MonoBehaviour
	{
	public bool requirePreviousLevelCompletion 		= true;
	public int requirePlayerLevel;
	public bool requiresDietersonCampaign;
	public string[] requireSaveKeys;
	public string requirePlayerPrefTimeout 			= "";
	/// <summary>
	/// The default of 86400 seconds is 24 hours.
	/// </summary>
	public int playerPrefTimeoutSeconds 			= 86400;
	public bool allowAdToRemoveTimeout;
	public string advertSendMessageFunctionName 		= "";
	public bool skipPlayerPrefTimeoutIfCampaignIsPurchased 		= true;
	public string[] dataLogKeys;
	/// <summary>
	/// Start only increments this counter, so any serialized starting value is added to rather than
	/// replaced.
	/// </summary>
	public int foundDataLogKeys;
	public string deleteMissionSceneLootKey 			= "";

	/// <summary>
	/// This placeholder is overwritten in Awake whenever a parent MissionThreadUI is found.
	/// </summary>
	public string missionSaveKey 						= "AUTO_THREADNAME_MISSIONNAME";
	public string missionName;
	public string missionInfo 							= "";
	public string missionObjectives					= "";
	public Texture2D missionImage;

	public string achievement1Name						= "Brutalist";
	public string achievement1Info 					= "Complete Level On All Difficulty Settings";
	public Texture2D achievement1Icon;
	public string achievement2Name						= "Achievement 2";
	public string achievement2Info 					= "Achievement 2 Info";
	public Texture2D achievement2Icon;
	public string achievement3Name						= "Achievement 3";
	public string achievement3Info 					= "Achievement 3 Info";
	public Texture2D achievement3Icon;

	public string levelLoadCasual						= "";
	public string levelLoadBrutal						= "";
	public string levelLoadPostBrutal					= "";

	public MTS_Localizations localization;

	/// <summary>
	/// The attribute covers only openRequireSaveKeys; openDataLogs on the next line is still
	/// serialized.
	/// </summary>
	[System.NonSerialized]
	public bool openRequireSaveKeys;
	public bool openDataLogs;

	/// <summary>
	/// This is assigned only in Awake, and only when the parent carries a MissionThreadUI.
	/// </summary>
	private MissionThreadUI ui;

	public bool isTranslating;

	/// <summary>
	/// Each block tests DialogLocalization.language against one language name and copies only
	/// non-empty translations, so a partly translated language falls back field by field to the
	/// current text. Any other value, such as English, changes nothing. Mission and achievement
	/// names are never replaced. The localization object and the entry for the active language must
	/// be non-null, or the field reads throw.
	/// </summary>
	public virtual void Localize()
		{
		if (DialogLocalization.language == "Chinese")
			{
			if (localization.chinese.missionInfo != "") 			missionInfo = localization.chinese.missionInfo;
			if (localization.chinese.missionObjectives != "") 		missionObjectives = localization.chinese.missionObjectives;
			if (localization.chinese.achievement1Info != "") 		achievement1Info = localization.chinese.achievement1Info;
			if (localization.chinese.achievement2Info != "") 		achievement2Info = localization.chinese.achievement2Info;
			if (localization.chinese.achievement3Info != "") 		achievement3Info = localization.chinese.achievement3Info;
			}
		if (DialogLocalization.language == "Korean")
			{
			if (localization.korean.missionInfo != "") 				missionInfo = localization.korean.missionInfo;
			if (localization.korean.missionObjectives != "") 		missionObjectives = localization.korean.missionObjectives;
			if (localization.korean.achievement1Info != "") 		achievement1Info = localization.korean.achievement1Info;
			if (localization.korean.achievement2Info != "") 		achievement2Info = localization.korean.achievement2Info;
			if (localization.korean.achievement3Info != "") 		achievement3Info = localization.korean.achievement3Info;
			}
		if (DialogLocalization.language == "Japanese")
			{
			if (localization.japanese.missionInfo != "") 			missionInfo = localization.japanese.missionInfo;
			if (localization.japanese.missionObjectives != "") 		missionObjectives = localization.japanese.missionObjectives;
			if (localization.japanese.achievement1Info != "") 		achievement1Info = localization.japanese.achievement1Info;
			if (localization.japanese.achievement2Info != "") 		achievement2Info = localization.japanese.achievement2Info;
			if (localization.japanese.achievement3Info != "") 		achievement3Info = localization.japanese.achievement3Info;
			}
		if (DialogLocalization.language == "Spanish")
			{
			if (localization.spanish.missionInfo != "") 			missionInfo = localization.spanish.missionInfo;
			if (localization.spanish.missionObjectives != "") 		missionObjectives = localization.spanish.missionObjectives;
			if (localization.spanish.achievement1Info != "") 		achievement1Info = localization.spanish.achievement1Info;
			if (localization.spanish.achievement2Info != "") 		achievement2Info = localization.spanish.achievement2Info;
			if (localization.spanish.achievement3Info != "") 		achievement3Info = localization.spanish.achievement3Info;
			}
		if (DialogLocalization.language == "Italian")
			{
			if (localization.italian.missionInfo != "") 			missionInfo = localization.italian.missionInfo;
			if (localization.italian.missionObjectives != "") 		missionObjectives = localization.italian.missionObjectives;
			if (localization.italian.achievement1Info != "") 		achievement1Info = localization.italian.achievement1Info;
			if (localization.italian.achievement2Info != "") 		achievement2Info = localization.italian.achievement2Info;
			if (localization.italian.achievement3Info != "") 		achievement3Info = localization.italian.achievement3Info;
			}
		if (DialogLocalization.language == "German")
			{
			if (localization.german.missionInfo != "") 				missionInfo = localization.german.missionInfo;
			if (localization.german.missionObjectives != "") 		missionObjectives = localization.german.missionObjectives;
			if (localization.german.achievement1Info != "") 		achievement1Info = localization.german.achievement1Info;
			if (localization.german.achievement2Info != "") 		achievement2Info = localization.german.achievement2Info;
			if (localization.german.achievement3Info != "") 		achievement3Info = localization.german.achievement3Info;
			}
		if (DialogLocalization.language == "French")
			{
			if (localization.french.missionInfo != "") 				missionInfo = localization.french.missionInfo;
			if (localization.french.missionObjectives != "") 		missionObjectives = localization.french.missionObjectives;
			if (localization.french.achievement1Info != "") 		achievement1Info = localization.french.achievement1Info;
			if (localization.french.achievement2Info != "") 		achievement2Info = localization.french.achievement2Info;
			if (localization.french.achievement3Info != "") 		achievement3Info = localization.french.achievement3Info;
			}
		if (DialogLocalization.language == "Portuguese")
			{
			if (localization.portuguese.missionInfo != "") 			missionInfo = localization.portuguese.missionInfo;
			if (localization.portuguese.missionObjectives != "") 	missionObjectives = localization.portuguese.missionObjectives;
			if (localization.portuguese.achievement1Info != "") 	achievement1Info = localization.portuguese.achievement1Info;
			if (localization.portuguese.achievement2Info != "") 	achievement2Info = localization.portuguese.achievement2Info;
			if (localization.portuguese.achievement3Info != "") 	achievement3Info = localization.portuguese.achievement3Info;
			}
		if (DialogLocalization.language == "Russian")
			{
			if (localization.russian.missionInfo != "") 			missionInfo = localization.russian.missionInfo;
			if (localization.russian.missionObjectives != "") 		missionObjectives = localization.russian.missionObjectives;
			if (localization.russian.achievement1Info != "") 		achievement1Info = localization.russian.achievement1Info;
			if (localization.russian.achievement2Info != "") 		achievement2Info = localization.russian.achievement2Info;
			if (localization.russian.achievement3Info != "") 		achievement3Info = localization.russian.achievement3Info;
			}
		}

	/// <summary>
	/// The order of steps matters: spaces become underscores first, then quotes, colons and
	/// semicolons are removed, and finally the result is upper-cased. For example, "Part: One"
	/// becomes "Part:_One", then "Part_One", then "PART_ONE". A null argument throws at the first
	/// Replace.
	/// </summary>
	public virtual string StringFix(string str)
		{
		str = str.Replace(" ","_");
		str = str.Replace("'","");
		str = str.Replace("\"","");
		str = str.Replace(":","");
		str = str.Replace(";","");
		str = str.ToUpper();

		return str;
		}

	/// <summary>
	/// Running in Awake means the save key and translated text are ready before any Start method
	/// runs.
	/// </summary>
	public virtual void Awake()
		{
		// The parent is null-checked before its components are read. Without a MissionThreadUI the
		// else branch destroys this GameObject, so the entry never localizes and never gets a save
		// key.
		if (this.transform.parent != null && this.transform.parent.gameObject.GetComponent<MissionThreadUI>() != null)
			{
			ui = this.transform.parent.gameObject.GetComponent<MissionThreadUI>();
			// For example, zone "Lost City", thread "Main Thread" and mission "Part: One" give
			// "ZONES_LOST_CITY_MAIN_THREAD_PART_ONE". Two missions whose names differ only in case
			// or in the stripped characters produce the same key.
			missionSaveKey = "ZONES_" + StringFix(ui.zoneName) + "_" + StringFix(ui.threadName) + "_" + StringFix(missionName);
			Localize();
			}
		else
			Destroy(this.gameObject);
		}

	/// <summary>
	/// Adds one to foundDataLogKeys for each array entry that Engine.HasKey accepts, so a
	/// duplicated key counts once per occurrence. For example, {"A", "", "A"} with A present adds
	/// 2.
	/// </summary>
	public virtual void Start()
		{
		// A missing or empty array leaves the counter unchanged.
		if (dataLogKeys != null && dataLogKeys.Length > 0)
			{
			for (var i = 0; i < dataLogKeys.Length; i++)
				{
				// Empty entries are skipped before Engine.HasKey is called.
				if (dataLogKeys[i] != "" && Engine.HasKey(dataLogKeys[i]))
					foundDataLogKeys++;
				}
			}
		}
	}
