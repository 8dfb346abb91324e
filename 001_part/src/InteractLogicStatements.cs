/*
 * Serializable data for one condition: a logic type, a PlayerPrefs key, operator and typed
 * arguments, plus a token, operator and compare string.
 */
using UnityEngine;

[System.Serializable]
public class InteractLogicStatements {
	
	public INTERACT_LOGIC_TYPE logicType;
		
	public string ppKey;
	public INTERACT_LOGIC_OPERATOR ppOperator;
	public string stringArg;
	public float floatArg;
	public int intArg;
	
	public int token;
	/// <summary>
	/// The @ prefix lets the keyword operator serve as a field name.
	/// </summary>
	public DS_LOGIC_OPERATOR @operator;
	public string compare;
	
	public InteractLogicStatements() {
		this.logicType = INTERACT_LOGIC_TYPE.PrefString;
		this.ppKey = "ENTER_KEY";
		this.ppOperator = INTERACT_LOGIC_OPERATOR.Exists;
		this.stringArg = string.Empty;
		
		this.@operator = DS_LOGIC_OPERATOR.Equals;
		this.compare = string.Empty;
	}
	
}
