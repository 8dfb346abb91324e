/*
 * Per-NPC options for death handling, override animation, start-time removal and dialog look-at.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC_Options
{
	public GameObject destroyInteractionOnDeath;
	public string applyOverrideAnimation = string.Empty;
	public string destroyNPCIfThisKeyExistsAtStart = string.Empty;
	public NPC_SetPlayerPrefInt[] setPlayerPrefIntsWhenKilled = new NPC_SetPlayerPrefInt[0];
	public bool duringCutscenesUseDialogLookAt;
}
