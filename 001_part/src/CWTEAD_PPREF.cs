/*
 * Holds a name string and an integer to set, which default to a placeholder name and 1.
 */
using System;

[Serializable]
public class CWTEAD_PPREF
{
	public string playerPrefName;

	public int intToSet;

	public CWTEAD_PPREF()
	{
		this.playerPrefName = "NameOfPlayerPrefInt";
		this.intToSet = 1;
	}
}
