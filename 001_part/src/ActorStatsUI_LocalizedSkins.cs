using UnityEngine;

// This class allows different language keys for languages that require a separate font skin for Unicode
[System.Serializable]
public class ActorStatsUI_LocalizedSkins {
	public string english 	= "UI/ActorStats/ActorStats - Unicode";
	public string chinese 	= "UI/ActorStats/ActorStats - Unicode";
	public string korean 	= "UI/ActorStats/ActorStats - Unicode";
	public string japanese 	= "UI/ActorStats/ActorStats - Unicode";
	public string german 	= "UI/ActorStats/ActorStats - Unicode";
	public string french 	= "UI/ActorStats/ActorStats - Unicode";
	public string spanish 	= "UI/ActorStats/ActorStats - Unicode";
	public string italian 	= "UI/ActorStats/ActorStats - Unicode";
	public string portuguese = "UI/ActorStats/ActorStats - Unicode";
	public string russian 	= "UI/ActorStats/ActorStats - Unicode";
}
