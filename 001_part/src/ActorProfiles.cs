/*
 * A shared table of named stat sets: the last ActorProfiles to wake registers itself as com, and
 * Find searches only that one's profiles.
 */
using UnityEngine;

[System.Serializable]
public class ActorProfile {
	public string actorName = string.Empty;
	public float health = 50;
	public float maxHealth = 50;
	public float damage = 10;
}

// Per-name stats that override an actor's own when it uses actor profiles.
[System.Serializable]
public class ActorProfiles : MonoBehaviour {
	static ActorProfiles com;
	public ActorProfile[] profiles = new ActorProfile[0];
	
	public virtual void Awake () { com = this; }
	
	/// <summary>
	/// Returns the first profile whose actorName matches exactly, skipping null entries; null when
	/// no ActorProfiles has woken or nothing matches.
	/// </summary>
	public static ActorProfile Find (string actorName) {
		if (com != null) {
			foreach (ActorProfile p in com.profiles) {
				if (p != null && p.actorName == actorName) { return p; }
			}
		}
		return null;
	}
}
