/*
 * Points a set of AI enemies at the player, either from Start when targetPlayerAtStart is set or
 * whenever TargetPlayerNow is called.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemiesTargetPlayer : MonoBehaviour {
	public AI_ActorController[] enemies;
	public bool targetPlayerAtStart;
	private Transform player;
	
	public void Start(){
		if((PlayerController.pc != null)){
			// Cached once here; if PlayerController.pc is null at this point, later targeting
			// hands each enemy a null Transform.
			player = PlayerController.pc.transform;
		}
		if(targetPlayerAtStart){
			TargetPlayerNow();
		}
	}
	
	public void TargetPlayerNow(){
		if((enemies != null)){
			if(enemies.Length > 0){
				foreach(AI_ActorController c in enemies){		
					if((c != null)){
						c.attacking.target = null;
						c.attacking.attackThisTargetFirst = player;
						c.attacking.onlyTargetPlayer = true;
					}
				}
			}
		}
		
	}
}
