/*
 * Declares serializable enums with no explicit values, so each member's integer is its position
 * counting from zero, and each type's default is its first member. Unity stores such fields as
 * those integers, so inserting or reordering members changes what saved data reads back.
 */
using UnityEngine;
using System;

#region Enums

[Serializable]
public enum HIT_STYLE
{
	/// <summary>
	/// DEFAULT is 0, the value an unassigned HIT_STYLE field holds.
	/// </summary>
	DEFAULT,
	PUNCH,
	BLADE,
	BULLET,
	BLUNT,
	HEAVY_BLADE,
	ENVIRONMENTAL,
	FIRE,
	EXPLOSIVE
}


[Serializable]
public enum NAV_AI_STATE
{
	IDLE,
	PATROL,
	CHASE,
	INVESTIGATE,
	FLEE,
	AVOIDANCE,
	WAITANDLOOK,
	MOVE,
	CUTSCENE,
	FOLLOW
}

[Serializable]
public enum OBJ_EFFECT_MODE
{
	NONE,
	SHADOW,
	OUTLINE
}

[Serializable]
public enum PB_CAM_STYLE
{
	FOLLOW,
	THIRDPERSON,
	FPS,
	ISO
}

[Serializable]
public enum WR_WEAPONTYPE
{
	RANGED,
	MELEE
}

[Serializable]
public enum ITEM_TYPE
{
	MELEE_WEAPON,
	RANGED_WEAPON,
	HEAD_ARMOR,
	CHEST_ARMOR,
	LEGS_ARMOR,
	MISC,
    /// <summary>
    /// AMMO is 6, after MISC; adding members only at the end keeps earlier ones at their numbers.
    /// </summary>
    AMMO	
}

[Serializable]
public enum HowToActivateAchievement
{
	UseLogicBelow,
	DirectFunction
}

[Serializable]
public enum PlayerPrefsEventsConditionType
{
	ComparePlayerPrefInt,
	ComparePlayerPrefString
}
[Serializable]
public enum PlayerPrefsEventsActionType
{
	None,
	SavePlayerPrefsInt,
	SavePlayerPrefsString
}

[Serializable]
public enum INTERACT_LOGIC_TYPE
{
	PrefString,
	PrefFloat,
	PrefInt,
	TokenFromLDC
}

[Serializable]
public enum INTERACT_LOGIC_OPERATOR
{
	/// <summary>
	/// Exists is 0, so an operator left unset reads as Exists.
	/// </summary>
	Exists,
	DoesNotExist,
	Equals,
	IsNot,
	GreaterThan,
	LessThan
}

[Serializable]
public enum INTERACT_PLAYERPREFS_ACTION
{
	None,
	SetString,
	SetInt,
	SetFloat
}

[Serializable]
public enum LDC_IFLOGICFAILS
{
	HideButton,
	DisableButton
}

[Serializable]
public enum LDC_IFLOGICSUCCEEDS
{
	ShowButton,
	/// <summary>
	/// DisableButton is 1 here and in LDC_IFLOGICFAILS; the two are separate types, so the shared
	/// name does not clash.
	/// </summary>
	DisableButton
}

[Serializable]
public enum LDC_CS_SM_ARG
{
	None,
	String,
	Float
}

[Serializable]
public enum LOCALIZED_INTERACTIONS
{
	IGNORE,
	TALK,
	USE,
	LOOK,
	SEARCH,
	KILL,
	TAKE,
	GO
}

[Serializable]
public enum REWARDS_ITEM_STATUS
{
	INCOMPLETE,
	COMPLETE,
	REWARDED
}

[Serializable]
public enum NOTIFICATION_TYPE
{
	NOTE,
	OBJECTIVE,
	ACQUIRE,
	PAYMONEY,
	RECEIVEMONEY,
	LEVELUP,
	ACHIEVEMENT
}

[Serializable]
public enum MERCHANT_TYPE
{
	AMMO,
	MELEE,
	RANGED
}

[Serializable]
public enum PLAYER_SEX
{
	MALE,
	FEMALE
}
[Serializable]
public enum PLAYER_CLASSES
{
	MARKSMAN,
	TACTICAL,
	/// <summary>
	/// The trailing comma adds no member; COVERT is 2.
	/// </summary>
	COVERT,
}
[Serializable]
public enum WALK_ANIM_CLIP
{
	A,
	B,
	C
}
[Serializable]
public enum POPUP_OPTIONS
{
	OneButton,
	TwoButtons
}

[Serializable]
public enum DataLogType
{
    General,
    AccessToken
}

[Serializable]
public enum PlayerStateRequirement
{
	None,
	RangedAttacking,
	MeleeAttacking,
	Jumping,
	JumpMeleeAttacking,
	Rolling,
	InStealthMode,
	NotInStealthMode,
	InStealthHidden,
	InStealthAndAlarmed,
	InStealthAndDetected,
	UsingAdrenaline,
	/// <summary>
	/// TakenHealthSerum is 12, and the trailing comma after it is legal and adds nothing.
	/// </summary>
	TakenHealthSerum,
}

[Serializable]
public enum WallMovementMethod
{
	Lerp,
	MoveTowards,
	Instant
}
#endregion
