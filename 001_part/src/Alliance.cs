using UnityEngine;

public enum ALLIANCE { FRIEND, NEUTRAL, ENEMY, BREAKABLE, OTHER_NEUTRAL_A, OTHER_NEUTRAL_B, OTHER_NEUTRAL_C, HOMELAND_VILLAGERS, HOMELAND_WARRIORS, TINHEADS, RAIDERS }

// FRIEND and ENEMY are the names the readers test; Alliances.Determine answers FRIENDLY and HOSTILE.
public enum ALLIANCE_STATUS { ALLIED, VERY_FRIENDLY, FRIENDLY, NEUTRAL, HOSTILE, BREAKABLE, FRIEND = FRIENDLY, ENEMY = HOSTILE }

// The faction of an actor, NPC or target; Actors refreshes its status on each rescan.
[System.Serializable]
public class Alliance : MonoBehaviour {
	public ALLIANCE alliance;
	public ALLIANCE_STATUS status;
	
	public virtual void Start () {
		status = Alliances.Determine(alliance);
	}
}
