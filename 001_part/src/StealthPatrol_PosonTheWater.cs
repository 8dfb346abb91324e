/*
 * Counts poisoned boilers and completes the objective once four have been poisoned. The count can
 * also feed an objectives UI counter through a callback, so the counter shows the live value.
 */
using UnityEngine;

public class StealthPatrol_PosonTheWater : MonoBehaviour{
	[Header("Poisoned Water")]
	public int  poisonedWaterCount=0;
	bool		allPoisonedFlag;
	public GameObject[] createTheseObjectsWhenAllWaterIsPoisoned=new GameObject[0];

	//-POSION BOILERS-----------------------------------------------
	public void DoPoisonBoiler()
	{
		// The count keeps rising after the objective completes, so a fifth call leaves the counter
		// at 5.
		poisonedWaterCount++;

		// The fourth call sets the token and spawns the completion objects; the flag keeps later
		// calls from doing it again.
		if(poisonedWaterCount>=4 && !allPoisonedFlag)
		{
		allPoisonedFlag=true;

		if(DialogUI.dui!=null)
			DialogUI.SetToken("Local Variable 10", 30);//set complete token to true

		CreateObjects(createTheseObjectsWhenAllWaterIsPoisoned);
		}
	}

	//-OBJECT TRACKING COUNTER--------------------------------------
	public	void	RequestCounterCallback(int objectiveID)
	{
	Debug.Log("!!! THIS HAPPENED !!!");
	// Only objective IDs below the objectives array length get the callback. Larger IDs are
	// ignored.
	if(typeof(ObjectivesUI)!=null)
	 if(ObjectivesUI.com!=null)
	  if(ObjectivesUI.com.objectives!=null)
	   if(ObjectivesUI.com.objectives.Length>objectiveID){
		print("STEALTH PATROL - POSION THE WATER: Setting Counter Callback.");
		ObjectivesUI.com.objectives[objectiveID].counter.valueCallback=CounterCallback;
	}}
	
	int		CounterCallback()
	{
		return poisonedWaterCount;
	}

	//-CREATE OBJECTS-----------------------------------------------
	public void CreateObjects(GameObject[] gos){
		if(gos!=null && gos.Length>0){
			foreach(GameObject go in gos){
				if(go!=null)
					Instantiate(go);
			}
		}
	}
}
