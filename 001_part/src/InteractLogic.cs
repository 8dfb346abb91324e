/*
 * Plain serializable data record holding an array of InteractLogicStatements conditions and a set
 * of action fields, with defaults set in its constructor. Apart from the constructor it has no
 * methods, so it only stores settings and does not act on them.
 */
using UnityEngine;

[System.Serializable]
public class InteractLogic {

	
	public string description;
	
	
	public InteractLogicStatements[] conditions;
		
	
	public LOCALIZED_INTERACTIONS replaceInteraction;
	public bool destroyInteraction;
	public bool destroyGameObject;
		
	public string loadLevel;
	public string loadLevelPositionCode;
	
	public DialogController startDialog;
		
	
	public GameObject dialogToInstantiate;
	
	
	public bool stopInteractionWhileInstantiatedDialogExists;
	
	
	public string sendMessageTo;
	public GameObject sendMessageToGo;
	public string sendMessageFunctionName;
	
	
	
	public INTERACT_PLAYERPREFS_ACTION playerPrefsAction;
	public string playerPrefsKey;
	public string playerPrefsStringArg;
	public int playerPrefsIntArg;
	public float playerPrefsFloatArg;
	
	
	
	public Loot doLoot;
	
	public DialogController[] randomDialogPlay;
	public int currentRandomDialog;

	public string[] destroyGameObjects;
	public GameObject[] createGameObjects;
	public GameObject[] createGameObjectsAtLocalTransform;
	
	/// <summary>
	/// NonSerialized flags are not saved with the object, so each is false after construction or
	/// deserialization.
	/// </summary>
	[System.NonSerialized]
	public bool destroyGameObjectsOpenFlag;
	[System.NonSerialized]	
	public bool createGameObjectsOpenFlag;	
	[System.NonSerialized]
	public bool createGameObjectsAtLocalTransformOpenFlag;


	[System.NonSerialized]	
	public bool randomDialogPlayOpenFlag;
	
	public InteractLogic() {
		
		this.description = "Conditional Event";
		
		// The single slot starts as null, because a new array of a class type is filled with null
		// rather than with constructed elements.
		this.conditions = new InteractLogicStatements[1];
		this.replaceInteraction = LOCALIZED_INTERACTIONS.IGNORE;
		this.loadLevel = string.Empty;
		this.loadLevelPositionCode = string.Empty;
		this.stopInteractionWhileInstantiatedDialogExists = true;
		this.playerPrefsAction = INTERACT_PLAYERPREFS_ACTION.None;
		this.playerPrefsKey = "NAME_OF_KEY";
		this.playerPrefsStringArg = string.Empty;

		// Arrays start empty instead of null, so code reading Length or looping over them sees
		// zero elements.
		this.randomDialogPlay = new DialogController[0];
		this.destroyGameObjects = new string[0];
		this.createGameObjects = new GameObject[0];
		this.createGameObjectsAtLocalTransform = new GameObject[0];
	}
	
}
