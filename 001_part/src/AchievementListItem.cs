using System;
using UnityEngine;

// One global achievement of GlobalAchievements.list: what counts towards it, its target and its saved count
// (currentUnitCount -100 = completed, -200 = completed and awarded). -1 turns a weapon or health condition off.
[Serializable]
public class AchievementListItem
{
	public string name = string.Empty;
	public string description = string.Empty;
	[NonSerialized]
	public string autoKey = string.Empty;
	[NonSerialized]
	public bool completed;
	[NonSerialized]
	public int currentUnitCount;
	public int unitTargetNumber = 1;
	public bool resetCounterAtTheStartOfEveryScene;
	public bool resetCounterWhenPlayerStartsAdrenaline;
	public bool resetCounterWhenPlayerTakesHealthSerum;
	public HowToActivateAchievement howToActivateAchievement;
	public RequirementUnitType typeOfUnit;
	public PlayerStateRequirement playerStateRequirement;
	public int playerRangedWeaponID = -1;
	public int playerMeleeWeaponID = -1;
	public float playerHasMoreThanXPercentageHealth = -1;
	public float playerHasLessThanXPercentageHealth = -1;
	public bool killsMustBeStealthKillFromBack;
	public bool killsMustBeCritical;
	public bool enemyHitMustBeStunned;
	public bool enemyHitMustBeStealth;
	public ALLIANCE_STATUS enemyUnitAllianceStatus;
	public string[] specificUnitNameContains = new string[0];
	public string[] allPlayerPrefKeysExist = new string[0];
	public string[] anyPlayerPrefKeysExist = new string[0];
	public HIT_STYLE playerTakesDamageType = HIT_STYLE.DEFAULT;
}
