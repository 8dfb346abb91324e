using UnityEngine;
using System.Collections;

// A pooled particle effect: follows attachTo while its particles play, then goes back to its pool (the SpawnPool it was spawned under).
[System.Serializable]
public class DespawnShurikenEffects : MonoBehaviour {
	public Transform attachTo;
	
	public virtual IEnumerator AttachToTransform () {
		Component[] systems = GetComponentsInChildren(typeof(ParticleSystem));
		bool alive = true;
		while (alive) {
			if (attachTo != null) { transform.position = attachTo.position; }
			yield return null;
			alive = false;
			foreach (ParticleSystem ps in systems) {
				if (ps != null && ps.IsAlive()) { alive = true; }
			}
		}
		attachTo = null;
		PathologicalGames.SpawnPool pool = transform.parent != null ? (PathologicalGames.SpawnPool)transform.parent.GetComponent(typeof(PathologicalGames.SpawnPool)) : null;
		if (pool != null) { pool.Despawn(transform); }
		else { Destroy(gameObject); }
	}
}
