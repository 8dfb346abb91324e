/*
 * Runs a list of inspector-set events against the Engine key store, by default once at Start.
 * RunEvents walks each entry. DoActions runs only when CheckEventKeyConditions passes on the main
 * key and DoSecondaryConditions passes on the extra key lists. It then writes a string or int key
 * and fires the chosen PBAchievement calls. Separately, RequestCounterCallback hooks
 * CounterCallback into an ObjectivesUI counter, so the counter reads a clamped int from the key
 * store.
 */
using UnityEngine;

[System.Serializable] public class PlayerPrefsEvents : MonoBehaviour
{
	[Header("Event Setup")]
	public PlayerPrefsEventsClass[] events;

	[Header("Event Handling")]

	public  bool playAtStart = true;
	/// <summary>
	/// When set, RunEvents destroys the whole GameObject, not just this component, after its pass.
	/// </summary>
	public  bool deleteAfterChecking = true;
	
	[Header("Objectives - Counter Callbacks")]

	public  string playerPrefIntToUseAsObjectiveCounterCallback = string.Empty;
	public  int defaultIntToReturnInCallback;
	public  int minIntToReturnInCallback;
	public  int maxIntToReturnInCallback = 1000;
	
	public virtual void Start ()
	{
		if(playAtStart)
			RunEvents();
	}
	
	public virtual void RunEvents ()
	{

		if(events!=null && events.Length > 0)
		{
			foreach(PlayerPrefsEventsClass ev in events)
			{
				if(ev!=null)
				{
					Debug.Log("PLAYERPREFS EVENTS - Checking: " + ev.description);
					if(CheckEventKeyConditions(ev) == true && DoSecondaryConditions(ev) == true)
						DoActions(ev);
				}
			}
		}
		
		if(deleteAfterChecking)
			Destroy(gameObject);
	}
	
	public virtual bool CheckEventKeyConditions (PlayerPrefsEventsClass e)
	{
		// A missing key fails every condition, passLogicIfKeyExists included.
		if(Engine.HasKey(e.getPlayerPrefsKey) == true)
		{	
			if(e.passLogicIfKeyExists == true)
				return true;
				
			// Passes on equality, or on greater-or-equal when passLogicInIntIfEqualOrGreater is
			// set; e.g. WhenIntCounterEquals 3 with a stored 5 passes only with that flag.
			if((e.condition == PlayerPrefsEventsConditionType.ComparePlayerPrefInt && Engine.GetInt(e.getPlayerPrefsKey) == e.WhenIntCounterEquals) || (e.passLogicInIntIfEqualOrGreater == true && e.condition == PlayerPrefsEventsConditionType.ComparePlayerPrefInt && Engine.GetInt(e.getPlayerPrefsKey) >= e.WhenIntCounterEquals))
				return true;
				
			if(e.condition == PlayerPrefsEventsConditionType.ComparePlayerPrefString && Engine.GetString(e.getPlayerPrefsKey) == e.whenStringEquals)
				return true;

		}
		
		return false; 
	}
	
	public virtual bool DoSecondaryConditions (PlayerPrefsEventsClass e)
	{
		// Every key listed here must be absent, then every key in theseKeysDoExist must be
		// present; the first failing key returns false, and empty lists pass.
		if(e.theseKeysNoNotAlreadyExist!=null && e.theseKeysNoNotAlreadyExist.Length > 0)
		{
			foreach(string s in e.theseKeysNoNotAlreadyExist)
			{
				if(Engine.HasKey(s) == true)
				{
					Debug.Log("PLAYERPREFS EVENTS - Logic failed because Key Exists: " + s);
					return false;
				}
			}
		}
		
		if(e.theseKeysDoExist!=null && e.theseKeysDoExist.Length > 0)
		{	
			foreach(string t in e.theseKeysDoExist)
			{
				if(!Engine.HasKey(t))
				{
					Debug.Log("PLAYERPREFS EVENTS - Logic failed because Key does not exist: " + t);
					return false;
				}
			}
		}
		
		return true;
	}
	
	public virtual void DoActions (PlayerPrefsEventsClass e)
	{
		if(e.action == PlayerPrefsEventsActionType.SavePlayerPrefsString)
		{
			if(Engine.HasKey(e.setPlayerPrefsName) == true)
				Engine.DeleteKey(e.setPlayerPrefsName);
				
			Engine.SetString(e.setPlayerPrefsName, e.setString);
		}

		if(e.action == PlayerPrefsEventsActionType.SavePlayerPrefsInt)
		{
			// A missing key counts as 0.
			int ss = 0;
			if(Engine.HasKey(e.setPlayerPrefsName) == true)
				ss = Engine.GetInt(e.setPlayerPrefsName);
						
			// With both add and subtract at zero the stored value is replaced by setInt; otherwise
			// setInt is ignored, e.g. stored 4, addToInt 2, subtractFromInt 1 saves 5.
			if(e.addToInt == 0 && e.subtractFromInt == 0)
				ss = e.setInt;
			else
			{
				ss = ss + e.addToInt;
				ss = ss - e.subtractFromInt;
			}

			if(Engine.HasKey(e.setPlayerPrefsName) == true)
				Engine.DeleteKey(e.setPlayerPrefsName);
								
			Engine.SetInt(e.setPlayerPrefsName, ss);
		}
		
		// Achievement flags fire whatever the action type, after any key write.
		if(e.awardAchievement1)
			PBAchievement.CheckPBDifficultyAchievement(true);

		if(e.awardAchievement2)
			PBAchievement.Achievement2Complete(true);

		if(e.awardAchievement3)
			PBAchievement.Achievement3Complete(true);
	}
	
	public virtual void RequestCounterCallback (int objectiveID)
	{
		// objectiveID must be below the objectives array length, or no callback is set.
		if(typeof(ObjectivesUI) != null && ObjectivesUI.com != null && ObjectivesUI.com.objectives != null && ObjectivesUI.com.objectives.Length > objectiveID)
		{
			print("PLAYER PREFS EVENTS: Setting Counter Callback.");
			ObjectivesUI.com.objectives[objectiveID].counter.valueCallback = CounterCallback;
		}
	}
	
	public virtual int CounterCallback ()
	{
		// A stored 1500 with the default max of 1000 returns 1000; a missing key returns the
		// default unclamped.
		if(playerPrefIntToUseAsObjectiveCounterCallback!=string.Empty && Engine.HasKey(playerPrefIntToUseAsObjectiveCounterCallback) == true)
		{
			return Mathf.Clamp(Engine.GetInt(playerPrefIntToUseAsObjectiveCounterCallback), minIntToReturnInCallback, maxIntToReturnInCallback);
		}
		else
		{
			return defaultIntToReturnInCallback;
		}
	}
}
	
[System.Serializable]
public class PlayerPrefsEventsClass
{
        // THIS CLASS ENABLES YOU TO SET CONDITIONS WHEN CERTAIN
        // PLAYER PREFERENCES CHECKS SHOULD BE MADE. ADD THIS
        // SCRIPT TO ANY OBJECT AND TYPE IN YOUR CONDITIONS.
        // WHEN THE LEVEL LOADS IT WILL SCAN YOUR CONDITIONS.

	[Header("Event Description")]
	public string description = "The Event Description";
	
	[Header("STEP 1 - Type Of PlayerPrefs Key To Load:")]
	public PlayerPrefsEventsConditionType condition = PlayerPrefsEventsConditionType.ComparePlayerPrefInt;
	
	[Header("STEP 2 - Compare The PlayerPrefs Key")]
	public string getPlayerPrefsKey = string.Empty;
	/// <summary>
	/// Makes the mere presence of getPlayerPrefsKey enough, skipping the int and string
	/// comparisons.
	/// </summary>
	public bool passLogicIfKeyExists;
	public bool passLogicInIntIfEqualOrGreater;
	public int WhenIntCounterEquals;
	public string whenStringEquals = string.Empty;
	
	[Header("STEP 3 - Extra Conditions")]
	public string[] theseKeysNoNotAlreadyExist = new string[0];
	public string[] theseKeysDoExist = new string[0];
	
	[Header("STEP 4 - PlayerPrefs Actions")]
	public PlayerPrefsEventsActionType action = PlayerPrefsEventsActionType.None;
	/// <summary>
	/// Target key for both save actions; which of the value fields below is used depends on action.
	/// </summary>
	public string setPlayerPrefsName = string.Empty;
	public string setString = string.Empty;
	public int setInt;
	public int addToInt;
	public int subtractFromInt;

	[Header("STEP 5 - Achievement Actions")]
	public  bool awardAchievement1;
	public  bool awardAchievement2;
	public  bool awardAchievement3;
}
