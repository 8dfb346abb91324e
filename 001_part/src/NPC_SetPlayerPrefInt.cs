/*
 * Pairs a key name with an integer value, both editable in the inspector.
 */
using System;

[Serializable]
public class NPC_SetPlayerPrefInt
{
	public string keyToSet = "NAME_OF_KEY";
	public int value;
}
