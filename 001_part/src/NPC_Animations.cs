/*
 * Animation clip names and playback speeds for an NPC's states, editable in the inspector; each
 * clip name pairs with a speed field.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC_Animations
{
	public string idle = "Char_Idle";
	public string idleDuringDialogs = string.Empty;
	public string walk = "Char_Walk";
	public string talk = "Char_Talk";
	public string cower = "Char_Cower";
	public string die = "Zomb_Die1";
	public string hit = "Char_Hit";
	public float idleSpeed = 1f;
	public float idleDuringDialogSpeed = 1f;
	public float walkSpeed = 1f;
	public float talkSpeed = 1f;
	public float hitSpeed = 1f;
	public float cowerSpeed = 1f;
	public float dieSpeed = 1f;
}
