/*
 * Serializable description of one call: the name of a target object, a function name, which
 * argument kind to pass, and one field for each kind. The LDC token fields go with the LDCToken
 * kind. Only default values are set here.
 */
using System;
using UnityEngine;

[Serializable]
public class CWTEAD_SENDMESSAGE
{
	[Header("Description - Editor Only")]
	public string note;

	[Header("Setup")]
	public string goName;

	public string functionName;

	/// <summary>
	/// Picks which one of the arg fields below applies. It defaults to None.
	/// </summary>
	public CWTEAD_SENDMESSAGE_ARG argument;

	[Header("Arguments")]
	public string argString;

	public int argInt;

	public float argFloat;

	public bool argBoolean;

	public GameObject argGameObject;

	public Transform argTransform;

	[Header("Set LDC Token ( Set Argument To LDCToken. You can ignore goName and functionName. )")]
	public string ldcTokenName;

	public string ldcTokenArg;

	public CWTEAD_SENDMESSAGE()
	{
		this.note = string.Empty;
		this.goName = "GameObject Name";
		this.functionName = "Function Name";
		this.argument = CWTEAD_SENDMESSAGE_ARG.None;
		this.argString = string.Empty;
		this.ldcTokenName = string.Empty;
		this.ldcTokenArg = string.Empty;
	}
}

/// <summary>
/// Each kind except None and LDCToken matches one arg field of the same type. LDCToken uses
/// ldcTokenName and ldcTokenArg instead.
/// </summary>
[Serializable]
public enum CWTEAD_SENDMESSAGE_ARG
{
	None,
	String,
	Int,
	Float,
	Boolean,
	GameObject,
	Transform,
	LDCToken
}
