/*
 * Tracks an item-collection mission. Start randomly destroys items from itemList until
 * listShouldBeReducedDownTo remain, refreshes Interaction, and starts a Track check that runs each
 * second. FoundItem raises the found count. When Track sees that count reach itemsRequired, it
 * clears the objectives and instantiates each completion object once. An objective counter can
 * read itemsFound through RequestCounterCallback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LocatePatrolCounter : MonoBehaviour {
	//Select How Many Items Need To Be Collected To Complete Mission.
	[Header("Item Counter")]
	public int itemsRequired = 3;
	public int itemsFound = 0;
	/// <summary>
	/// Lets completion fire only once, even though Track keeps repeating.
	/// </summary>
	bool done = false;
	
	[Header("Items")]
	public GameObject[] itemList = new GameObject[0];
	public int listShouldBeReducedDownTo = 5; //If more than 5 gameObjects in list, randomly delete some.
	
	//Do Things When Event Completed.
	[Header("Events")]
	public GameObject[] createGameObjectsWhenAllItemsFound = new GameObject[0];
	
	void  Start (){
		// A limit of zero or below becomes 1, so trimming keeps at least one entry.
		if (listShouldBeReducedDownTo <= 0) listShouldBeReducedDownTo = 1;
		if (itemList != null && itemList.Length > listShouldBeReducedDownTo){
			//Randomly Delete until we have the exact amount of items needed.
			UnityScript.Lang.Array copy = new UnityScript.Lang.Array ((IEnumerable)itemList);
			// E.g. 8 items and a limit of 5: three random entries are destroyed and removed,
			// leaving 5 in itemList.
			while ((copy).length > listShouldBeReducedDownTo){
				int index = Random.Range (0, copy.length);
				if (copy[index] as GameObject != null){
					Destroy (copy[index] as GameObject);
				}
				(copy).RemoveAt(index);
			}
			
			itemList = copy.ToBuiltin (typeof(GameObject)) as GameObject[];
		}
		
		if (Interaction.com != null) Interaction.com.UpdateObjectsNow ();
		InvokeRepeating ("Track", 1,1);
	}
	
	void FoundItem(){
		itemsFound ++;
	}
	
	void Track(){
		// Uses >= so extra finds past the requirement still complete the mission.
		if (!done && itemsFound >= itemsRequired){
			done = true;
			if (typeof(ObjectivesUI) != null) ObjectivesUI.ClearObjectives ();	
			if (createGameObjectsWhenAllItemsFound != null && createGameObjectsWhenAllItemsFound.Length > 0)
			foreach (GameObject go in createGameObjectsWhenAllItemsFound)
			if (go != null) Instantiate (go);
		}
	}

	void RequestCounterCallback(int objectiveID){
		 	Debug.Log ("!!! THIS HAPPENED !!!");
		if (typeof(ObjectivesUI) != null
			&& ObjectivesUI.com != null
			&& ObjectivesUI.com.objectives != null
			&& ObjectivesUI.com.objectives.Length > objectiveID){
			print ("PLAYER PREFS EVENTS: Setting Counter Callback.");
			// Only the value source is set here; the counter's completion value is left as it is.
			ObjectivesUI.com.objectives[objectiveID].counter.valueCallback = CounterCallback;
		}
	}
	
	int CounterCallback(){
		return itemsFound;
	}

}
