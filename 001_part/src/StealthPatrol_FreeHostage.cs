/*
 * Drives the free-the-hostage objective by keeping its progress in DialogUI tokens. Finding the
 * key sets token 4. HandleCage then either opens the cage or spawns the handling objects. OpenCage
 * runs once: it opens the door, turns the listed enemies on neutral targets and has the hostage
 * follow the player. It then polls every half second whether the hostage is close enough to the
 * exit and writes the result to token 10.
 */
using UnityEngine;

public class StealthPatrol_FreeHostage : MonoBehaviour{
	//-CAGE--------------------------------------------------------
	[Header  ("Hostage")]
	public AI_ActorController hostage;
	
	[Header  ("Cage")]
	public GameObject cageDoorController;
	public GameObject[]	createTheseGameObjectsWhenHandlingCage  =new GameObject[0];
	public GameObject[]	createTheseObjectsWhenCageIsOpened      =new GameObject[0];
	public GameObject[]	createTheseObjectsWhenCageKeyIsFound    =new GameObject[0];
	/// <summary>
	/// Latches the first FoundCageKey call, so repeat calls spawn nothing more.
	/// </summary>
	bool					foundCageKeyOnce				=false;
	public AI_ActorController[] enemiesToTargetHostage;

	public void FoundCageKey()
	{
		if(!foundCageKeyOnce)
		{
		foundCageKeyOnce=true;
		
		CreateObjects(createTheseObjectsWhenCageKeyIsFound);

		// HandleCage reads this token as 1 to mean the key is held and the cage may open.
		DialogUI.SetToken("Local Variable 4", 1);
		}
	}

	//-HANDLE CAGE--------------------------------------------------
	bool	cageOpenLimiter;
	/// <summary>
	/// Without the key, this only spawns the handling objects while token 5 is still 0, so nothing
	/// is spawned once the cage is open.
	/// </summary>
	public void HandleCage()
	{
		if(DialogUI.dui!=null)
		{
		//if cage key was found, open the cage
		if(DialogUI.GetTokenAsFloat("Local Variable 4")==1)
			OpenCage();
		//otherwise, handle the cage
		else if(DialogUI.GetTokenAsFloat("Local Variable 5")==0)//Cage is Open token
		{
			CreateObjects(createTheseGameObjectsWhenHandlingCage);
		}
		}
	}

	//-OPEN CAGE----------------------------------------------------
	public void OpenCage()
	{
	// The latch stops a second call from spawning everything again and from stacking a second
	// repeating distance check.
	if(!cageOpenLimiter)
		{
		cageOpenLimiter=true;

		DialogUI.SetToken("Local Variable 5", 1);//Cage is Open token

		if(cageDoorController!=null)
			cageDoorController.SendMessage("MakeSureDoorIsOpen",SendMessageOptions.DontRequireReceiver);

		CreateObjects(createTheseObjectsWhenCageIsOpened);

		if(enemiesToTargetHostage!=null && enemiesToTargetHostage.Length>0)
		{
			foreach(AI_ActorController aic in enemiesToTargetHostage)
			{
			if(aic!=null)
			   aic.attacking.targetNeutralAICs=true;
			}
		}

		if(hostage!=null)
			hostage.behaviour.showHealthAsAllyAlways=true;

		// Must run before the repeating distance check starts, so the hostage is already heading
		// after the player when proximity is measured.
		PlayerFollowAI();

		InvokeRepeating("TrackDistanceBetweenHostageAndExit",0.5f,0.5f);
		}
	}

	//-BLOW UP------------------------------------------------------
	///<summary> Call this function to make the hostage explode. </summary>
	public void BlowUpHostage()
	{
		if(hostage!=null)
			hostage.InflictDamage(99999999,0,0,null,false,true,false,null,false,0,HIT_STYLE.FIRE);
	}

	//-CREATE OBJECTS-----------------------------------------------
	public void CreateObjects(GameObject[] gos){
		// Null or empty arrays do nothing and null entries are skipped. Each prefab is
		// instantiated with its own stored position and rotation.
		if(gos!=null && gos.Length>0){
			foreach(GameObject go in gos){
				if(go!=null)
					Instantiate(go);
			}
		}
	}

	//-PLAYER FOLLOW AI---------------------------------------------
	public void PlayerFollowAI()
	{
	Debug.Log("STEALTH PATROL - FREE HOSTAGE: Player Follow AI");
	if(hostage!=null){ if (hostage.references!=null){	if (hostage.references.nai!=null){ if (Actors.player!=null){
		hostage.references.nai.state = NAV_AI_STATE.FOLLOW;
		hostage.references.nai.followState.target = Actors.player;
		// Only this first call sets the nav target. The three-second update re-asserts just the
		// state and the follow target.
		hostage.references.nai.nav.target = Actors.player; 
		hostage.references.nai.nav.countdown = 0.001f;
		// Repeats every three seconds, so the hostage returns to following the player if anything
		// else changes its state.
		InvokeRepeating("PlayerFollowAIUpdate",3,3);
	}}}}
	}

	public void PlayerFollowAIUpdate()
	{
	if(hostage!=null){ if (hostage.references!=null){	if (hostage.references.nai!=null){ if (Actors.player!=null){
		hostage.references.nai.state = NAV_AI_STATE.FOLLOW;
		hostage.references.nai.followState.target = Actors.player;
	}}}}
	}

	//-TRACK DISTANCE TO EXIT---------------------------------------
	[Header  ("Hostage Proximity To Exit")]
	public Transform exitPoint;
	public float hostageMustBeWithinXDistanceOfExit =5;
	/// <summary>
	/// Runs every 0.5 s after the cage opens and rewrites the token each time. With the default 5,
	/// a hostage 4 units from the exit sets it to 30, and stepping out to 6 units sets it back to
	/// 0.
	/// </summary>
	public void TrackDistanceBetweenHostageAndExit()
	{
	if(hostage!=null
	 && exitPoint!=null
	 && DialogUI.dui!=null
	 && Vector3.Distance(hostage.transform.position,exitPoint.position)<=hostageMustBeWithinXDistanceOfExit){
			DialogUI.SetToken("Local Variable 10", 30);//set complete token to true
		}else{
			DialogUI.SetToken("Local Variable 10", 0);//set complete token to false
		}
	}

	//-HOSTAGE DIED-------------------------------------------------
	bool	deathLimiter;
	[Header  ("When Hostage Dies")]
	public GameObject[]	createTheseObjectsWhenHostageDies=new GameObject[0];
	public void HostageDied()
	{
		// Latches so that repeated death reports spawn the death objects only once.
		if(!deathLimiter)
		{
		deathLimiter=true;

		CreateObjects(createTheseObjectsWhenHostageDies);
		}
	}
}
