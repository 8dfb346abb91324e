/*
 * Makes a spawned dazed marker follow the stunned character's head, and removes it once the stun
 * ends or the character is gone or dead.
 */
using UnityEngine;

public class DazedPrefab : MonoBehaviour {
	public AI_ActorController aic;
	public PlayerController pc;
	/// <summary>
	/// Keeps the marker hidden for its first half second.
	/// </summary>
	float countdown=0.5f;

	void FixedUpdate()
	{
		if(countdown>0)
		{
			countdown-=Time.deltaTime;
			renderer.enabled=false;
		}else{
		// An AI target takes priority: when both are set, the player fields are ignored.
		if(aic!=null)
		{
			renderer.enabled=true;
			// Spins 45 degrees per second about Y and sits 0.3 units above the head.
			transform.Rotate(new Vector3(0,45,0)*Time.deltaTime);
			if(aic.criticalDamage.headTransform!=null)
				transform.position=aic.criticalDamage.headTransform.position+new Vector3(0,0.3f,0);

			if(!aic.behaviour.stunned || aic.mode==AIMODE.DEAD)
				Destroy(gameObject);

		}else if(pc!=null){
			renderer.enabled=true;
			transform.Rotate(new Vector3(0,45,0)*Time.deltaTime);
			if(pc.attachPoints.head!=null)
				transform.position=pc.attachPoints.head.position+new Vector3(0,0.3f,0);

			if(!pc.stun.stunned || pc.stats.health<=0)
				Destroy(gameObject);
		}else{
			Destroy(gameObject);
		}}
	}
}
