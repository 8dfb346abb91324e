/*
 * Every two seconds of physics time, compares each NPC listed in Actors.nonThreats with its
 * distance to the player. It enables the NPC component within maxDistance and disables it beyond
 * that.
 */
using UnityEngine;

[System.Serializable]
public class SafeZones : MonoBehaviour {
	
	public float maxDistance = 50;
	public float counter = 2;
	
	public virtual void  FixedUpdate (){
		// counter counts down by fixedDeltaTime and resets to 2, so the distance checks run about
		// once every two seconds.
		if(counter <= 0) {
			counter = 2;
			NPC npc;
			foreach (Transform t in Actors.nonThreats) {
				if(t != null && t.GetComponent(typeof(NPC)) as NPC != null) {
					npc = t.GetComponent(typeof(NPC)) as NPC;
					if(Vector3.Distance(Actors.player.position, t.position) <= maxDistance) {
						if(npc.anim.enabled) t.gameObject.SetActive(true);
						npc.enabled = true;
					} else {
						// With anim enabled, the object is activated, then deactivated again if it
						// has at least one child.
						if(npc.anim.enabled) {
							t.gameObject.SetActive(true);
							foreach (Transform child in t) {
								t.gameObject.SetActive(false);
							}
						}
						npc.enabled = false;
					}
				}	
			}
		} else counter -= Time.fixedDeltaTime;
	}
	
	public virtual void Main (){}
}
