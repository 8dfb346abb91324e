/*
 * Declares serializable enums without explicit values, so members number from zero in the order
 * written.
 */
using UnityEngine;
using System;


#region Enums
[Serializable]
public enum OnGuiScaleAnchor
{
	/// <summary>
	/// Center is 0, so an anchor field left unassigned reads as Center.
	/// </summary>
	Center,
	Left,
	Right,
	Top,
	Bottom,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}

[Serializable]
public enum OnGuiScaleMode
{
	StretchToFill,
	ScaleToFit,
	OverScale
}

[Serializable]
public enum MissionThreadTransition
{
	None,
	Previous,
	Next
}
[Serializable]
public enum RequirementUnitType
{
	EnemyUnitKilled,
	EnemyUnitHit,
	PlayerTakesDamage,
	OnlyUsePlayerPrefsAndPlayerConditions,
	OnlyUsePlayerConditions
}

[Serializable]
public enum LogicStatementNavigation
{
	GoToScreen,
	RandomRange,
	Token
}

#endregion
