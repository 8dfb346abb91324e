/*
 * A plain serialized holder of thirty clip names with no logic of its own; each field defaults to
 * text equal to its own name.
 */
using System;

// The player's animation clip names (PlayerAnimations.names); idle and pointGunIdle are rewritten at run time.
[Serializable]
public class AnimationNames {
	public string idle = "idle";
	public string idleSword = "idleSword";
	public string idleGun = "idleGun";
	public string idleCrouch = "idleCrouch";
	public string walk = "walk";
	public string walkCrouch = "walkCrouch";
	public string roll = "roll";
	public string jump = "jump";
	public string jumpLanded = "jumpLanded";
	public string jumpAttack = "jumpAttack";
	public string stealthKill = "stealthKill";
	public string melee1 = "melee1";
	public string melee2 = "melee2";
	public string melee3 = "melee3";
	/// <summary>
	/// The ten pointGunIdle fields are separate clip names; because pointGunIdle itself is replaced
	/// at run time, its default here holds only until then.
	/// </summary>
	public string pointGunIdle = "pointGunIdle";
	public string pointGunIdleMid = "pointGunIdleMid";
	public string pointGunIdleHigh = "pointGunIdleHigh";
	public string pointGunIdleHigher = "pointGunIdleHigher";
	public string pointGunIdleHighest = "pointGunIdleHighest";
	public string pointGunIdleLow = "pointGunIdleLow";
	public string pointGunIdleLower = "pointGunIdleLower";
	public string pointGunIdleLowest = "pointGunIdleLowest";
	public string pointGunIdleLongLow = "pointGunIdleLongLow";
	public string pointGunIdleLongHigh = "pointGunIdleLongHigh";
	public string pointGunRun = "pointGunRun";
	public string pointGunDynamicY = "pointGunDynamicY";
	public string reloadIdle = "reloadIdle";
	public string stunned = "stunned";
	public string talk = "talk";
	public string die = "die";
}
