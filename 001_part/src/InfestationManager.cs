/*
 * Runs a kill-count mission. Start swaps the spawner's enemy cap for its own, records the player's
 * kill total as a baseline, and starts two repeating calls: one each second counts kills since
 * that baseline, and one every five seconds takes over the enemy controllers in Actors.enemyAICs.
 * Taken-over controllers have their targeting flags saved into a fixed array, then are forced to
 * target only the player without line of sight. At the kill target it spawns the completion
 * object, restores the cap and each saved controller's flags, optionally kills those enemies, and
 * destroys itself. The repeating calls are only started when a Spawner exists.
 */
using UnityEngine;

[System.Serializable]
public class InfestationManagerEnemies {
	public AI_ActorController aic;
	public bool onlyTargetPlayer;
	public bool useLineOfSight;
}

[System.Serializable]
public class InfestationManager : MonoBehaviour {
	[Header("Setup Infestation Settings")]
	public int maxEnemies = 12;
	public int howManyEnemiesDoWeNeedToKill = 50;
	public bool killAllEnemiesAtEnd = true;
	
	[Header("GameObjects")]
	public GameObject missionCompleteLDC;
	
	int oldCount;
	int howManyEnemiesHasThePlayerAlreadyKilled = 0;
	int enemiesKilled = 0;
	/// <summary>
	/// Sized to maxEnemies in Start. Each slot holds one controller plus its original targeting
	/// flags, so they can be put back later.
	/// </summary>
	InfestationManagerEnemies[] enemies;
	
	void  Awake (){
		gameObject.name = "INFESTATION MISSION";
	}

	void  Start (){
		if (Spawner.com != null){
			oldCount = Spawner.com.maxEnemies;
			Spawner.com.maxEnemies = maxEnemies;
			if (Actors.theActors != null) howManyEnemiesHasThePlayerAlreadyKilled = Actors.playerKills;
			enemiesKilled = 0;
			enemies = new InfestationManagerEnemies[maxEnemies];	
			InvokeRepeating ("UpdateEnemiesKilled", 1, 1);
			InvokeRepeating ("MakeEnemiesChasePlayer", 5,5);
		}else Debug.LogWarning ("INFESTATION MANAGER: Cannot find Spawner!");
	}
	
	void UpdateEnemiesKilled(){
		// Only kills made after Start count; e.g. 20 kills at Start and playerKills now 70 gives
		// 50, which meets the default target.
		if (Actors.theActors != null) enemiesKilled = Actors.playerKills - howManyEnemiesHasThePlayerAlreadyKilled;
		if (enemiesKilled >= howManyEnemiesDoWeNeedToKill){
			if (missionCompleteLDC != null) Instantiate (missionCompleteLDC);
			// Restored here before Destroy, and OnDestroy restores it again.
			if (Spawner.com != null) Spawner.com.maxEnemies = oldCount;
			RevertEnemySettings ();
			Destroy (gameObject);
		}
	}
	
	void MakeEnemiesChasePlayer(){		
		if (Actors.enemyAICs != null && Actors.enemyAICs.Length > 0)
		foreach (AI_ActorController actor in Actors.enemyAICs)
		if (actor != null) AddActorToEnemiesList (actor);
	}
	
	void AddActorToEnemiesList(AI_ActorController actor){
		if (actor != null){
			// Stays -1 until the first slot that is unset or whose controller reference is null,
			// as with a destroyed enemy.
			int freeSpot = -1;
			
			//Find Free Slot and ensure this actor isn't already in list.
			int index = 0;
			if (enemies != null && enemies.Length > 0)
			foreach (InfestationManagerEnemies enemy in enemies){
				if (enemy == null || enemy.aic == null){
					if (freeSpot == -1){
						freeSpot = index;
						continue;
					}
				}
				
				//Ensure this actor is not already in list.
				if (enemy != null && actor != null && enemy.aic == actor) return;
				
				index ++;
			}
			
			//If Spot Free = Add Actor Here.
			if (freeSpot >= 0){
				enemies[freeSpot] = new InfestationManagerEnemies();
				enemies[freeSpot].aic = actor;
				// The originals are saved before being overridden so RevertEnemySettings can put
				// them back.
				enemies[freeSpot].onlyTargetPlayer = actor.attacking.onlyTargetPlayer;
				enemies[freeSpot].useLineOfSight = actor.attacking.useLineOfSight;
				actor.attacking.onlyTargetPlayer = true;
				actor.attacking.useLineOfSight = false;
			}else if (freeSpot == -1){
				Debug.Log ("INFESTATION MANAGER: Cancelling Enemy Chase Invoke");
				CancelInvoke ("MakeEnemiesChasePlayer");
			}
		}
	}
	
	void RevertEnemySettings(){
		int affectedCount = 0;
		if (enemies != null && enemies.Length > 0)
		foreach (InfestationManagerEnemies enemy in enemies)
		if (enemy != null && enemy.aic != null){
			enemy.aic.attacking.onlyTargetPlayer = enemy.onlyTargetPlayer;
			enemy.aic.attacking.useLineOfSight = enemy.useLineOfSight;
			// Only living enemies are killed, so ones already dead or at zero health are skipped.
			if (killAllEnemiesAtEnd && enemy.aic.mode != AIMODE.DEAD && enemy.aic.stats.health > 0) enemy.aic.PlayerCutsceneInstantKill (0);
			affectedCount ++;
		}
		
		Debug.Log ("INFESTATION MANAGER: " + affectedCount + " Enemy AICs Reverted!");
	}
	
	/// <summary>
	/// Points the objective at objectiveID to this mission's kill count and sets its completion
	/// value to the kill target. An index not below the objective count does nothing.
	/// </summary>
	void RequestCounterCallback(int objectiveID){
		if (typeof(ObjectivesUI) != null
		&& ObjectivesUI.com != null
		&& ObjectivesUI.com.objectives != null
		&& ObjectivesUI.com.objectives.Length > objectiveID){
			ObjectivesUI.com.objectives[objectiveID].counter.valueCallback = CounterCallback;
			ObjectivesUI.com.objectives[objectiveID].counter.setCompleteAt = howManyEnemiesDoWeNeedToKill;
		}
	}
	
	int CounterCallback(){
		return enemiesKilled;
	}
	
	/// <summary>
	/// Also puts the cap back when the mission object is destroyed before completion.
	/// </summary>
	void OnDestroy(){
		if (Application.isPlaying && Spawner.com != null) Spawner.com.maxEnemies = oldCount;
	}
}
