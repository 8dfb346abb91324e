/*
 * Holds the names of per-profile PlayerPrefs keys in serializable groups: customization, stats,
 * alliances, inventory, loot per scene, data logs and zones with their actor and mission keys.
 * DeletePlayerProfile walks every group and deletes each name under the slot's prefix, skipping
 * empty names, then deletes the numbered global achievement keys. comp points to the instance that
 * last ran Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class LSK_Customization
{
	public string playerName = "NAME";
	public string faceRoomSetupNow = "FACEROOM_SETUP_NOW";
	public string faceRoomCustomActor = "FACEROOM_CUSTOM_ACTOR";
	public string faceRoomCustomBaseTexture = "FACEROOM_CUSTOM_BASE_TEXTURE";
	public string faceRoomCustomHeadShape = "FACEROOM_CUSTOM_HEAD_SHAPE";
	public string faceRoomSkinToneR = "FACEROOM_SKIN_TONE_R";
	public string faceRoomSkinToneG = "FACEROOM_SKIN_TONE_G";
	public string faceRoomSkinToneB = "FACEROOM_SKIN_TONE_B";
	public string voiceRoomActive = "VOICEROOM_ACTIVE";
	public string faceRoomCustomBaseHair = "FACEROOM_CUSTOM_BASE_HAIR";
}

[Serializable]
public class LSK_Stats
{
	public string xpCurrent = "XP_CURRENT";
	public string xpMax = "XP_MAX";
	public string xpLevel = "XP_LEVEL";
	public string skills = "SKILLS";
}

[Serializable]
public class LSK_Alliances
{
	public string homelandVillagers = "ALLIANCES_HOMELAND_VILLAGERS";
	public string homelandWarriors = "ALLIANCES_HOMELAND_WARRIORS";
}

[Serializable]
public class LSK_SceneKeysData
{
	public string[] keys = new string[0];
}

[Serializable]
public class LSK_Missions
{
	/// <summary>
	/// An empty string means the mission has no key of that kind; Delete skips it.
	/// </summary>
	public string casualDifficulty = string.Empty;
	public string brutalDifficulty = string.Empty;
	public string postBrutalDifficulty = string.Empty;
	public string achievement1 = string.Empty;
	public string achievement2 = string.Empty;
	public string achievement3 = string.Empty;
	public string custom1 = string.Empty;
	public string custom2 = string.Empty;
	public string custom3 = string.Empty;
}

[Serializable]
public class LSK_MissionThreads
{
	/// <summary>
	/// Missions sit in threads inside each zone, so the deletion loop nests zone, then thread, then
	/// mission.
	/// </summary>
	public LSK_Missions[] missions = new LSK_Missions[0];
}

[Serializable]
public class LSK_Actors
{
	public string[] actorKeys = new string[0];
}

[Serializable]
public class LSK_Zones
{
	public string name = string.Empty;
	public string[] zoneKeys = new string[0];
	public LSK_Actors[] actorKeys = new LSK_Actors[0];
	public LSK_MissionThreads[] threads = new LSK_MissionThreads[0];
}

// The registry of per-profile key names (without the PROFILE_SLOT_<n>_ prefix) that the cloud sync backs up and restores.
[Serializable]
public class LocalSaveKeys : MonoBehaviour
{
	[NonSerialized]
	public static LocalSaveKeys comp;
	/// <summary>
	/// Achievement keys are numbered rather than listed; with 68, the keys deleted run from
	/// GLOBAL_ACHIEVEMENT_000 to GLOBAL_ACHIEVEMENT_067.
	/// </summary>
	public int numberOfGlobalAchievements = 68;
	public LSK_Customization customization = new LSK_Customization();
	public LSK_Stats stats = new LSK_Stats();
	public LSK_Alliances alliances = new LSK_Alliances();
	public string[] inventory = new string[] { "INV_USE_MELEE", "INV_MELEE_WEAPONS", "INV_RANGED_WEAPONS", "INV_HEAD_ARMOR", "INV_CHEST_ARMOR", "INV_LEGS_ARMOR", "INV_MISC", "INV_AMMO", "INV_SELECTED_MELEE_PATH", "INV_SELECTED_RANGED_PATH" };
	public LSK_SceneKeysData[] loot = new LSK_SceneKeysData[0];
	public string[] dataLogs = new string[0];
	/// <summary>
	/// name is not part of any key that DeletePlayerProfile deletes; the key arrays of both zones
	/// start empty.
	/// </summary>
	public LSK_Zones[] zones = new LSK_Zones[] { new LSK_Zones { name = "INTRO" }, new LSK_Zones { name = "PRISTINE" } };

	public virtual void Awake()
	{
		comp = this;
	}

	// Deletes every registered key of the profile "/Profile_Slot_<n>".
	public virtual void DeletePlayerProfile(string slot)
	{
		// Slashes are stripped and the rest is upper-cased: "/Profile_Slot_2" becomes
		// "PROFILE_SLOT_2_", so "NAME" is deleted as "PROFILE_SLOT_2_NAME".
		string prefix = slot.Replace("/", string.Empty).ToUpper() + "_";
		LSK_Customization c = customization;
		// The customization, stats and alliance fields are listed by hand, so a field added to one
		// of those classes is only deleted once it is also added to these arrays.
		Delete(prefix, new string[] { c.playerName, c.faceRoomSetupNow, c.faceRoomCustomActor, c.faceRoomCustomBaseTexture, c.faceRoomCustomHeadShape, c.faceRoomSkinToneR, c.faceRoomSkinToneG, c.faceRoomSkinToneB, c.voiceRoomActive, c.faceRoomCustomBaseHair });
		Delete(prefix, new string[] { stats.xpCurrent, stats.xpMax, stats.xpLevel, stats.skills, alliances.homelandVillagers, alliances.homelandWarriors });
		Delete(prefix, inventory);
		Delete(prefix, dataLogs);
		foreach (LSK_SceneKeysData scene in loot) Delete(prefix, scene.keys);
		foreach (LSK_Zones zone in zones)
		{
			Delete(prefix, zone.zoneKeys);
			foreach (LSK_Actors actor in zone.actorKeys) Delete(prefix, actor.actorKeys);
			foreach (LSK_MissionThreads thread in zone.threads)
			{
				foreach (LSK_Missions m in thread.missions)
					Delete(prefix, new string[] { m.casualDifficulty, m.brutalDifficulty, m.postBrutalDifficulty, m.achievement1, m.achievement2, m.achievement3, m.custom1, m.custom2, m.custom3 });
			}
		}
		// These keys come from the count alone, so they are deleted even when every registered
		// group is empty.
		for (int i = 0; i < numberOfGlobalAchievements; i++)
			PlayerPrefs.DeleteKey(prefix + "GLOBAL_ACHIEVEMENT_" + i.ToString("000"));
	}

	private void Delete(string prefix, string[] keys)
	{
		foreach (string key in keys)
		{
			// An empty name would otherwise delete the bare prefix key itself.
			if (key != string.Empty) PlayerPrefs.DeleteKey(prefix + key);
		}
	}
}
