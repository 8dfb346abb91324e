/*
 * Keeps a capped number of pooled enemies in play. Each fixed step it first refreshes the static
 * playerInAttackZone from attackZone's bounds, then runs a countdown. When the countdown expires,
 * it drops dead, inactive or destroyed enemies from its list and, if fewer than maxEnemies remain,
 * spawns a random prefab at a random spawn point from the "EnemiesPool" pool.
 */
using UnityEngine;
using System.Collections.Generic;

// Spawns enemies from the "EnemiesPool" at the spawn points, keeping at most maxEnemies alive.
[System.Serializable]
public class Spawner : MonoBehaviour {
	public static Spawner com;
	public static bool playerInAttackZone = true;
	
	public int maxEnemies = 5;
	public Transform[] enemyPrefabs = new Transform[0];
	public Transform[] spawnPoints = new Transform[0];
	public float spawnEveryXSecs = 5;
	public Collider attackZone; // when set, AIs only go for the player while he is inside it
	
	private float countdown;
	private List<AI_ActorController> spawned = new List<AI_ActorController>();
	
	public virtual void Awake () {
		com = this;
		playerInAttackZone = true;
	}
	
	public virtual void OnDestroy () { playerInAttackZone = true; }
	
	public virtual void FixedUpdate () {
		if (attackZone != null && Actors.player != null) { playerInAttackZone = attackZone.bounds.Contains(Actors.player.position); }
		
		countdown -= Time.fixedDeltaTime;
		// A failed check leaves the countdown at or below zero, so a spawn is tried on the very
		// next step where prefabs, points and the pool all exist.
		if (countdown > 0 || enemyPrefabs.Length == 0 || spawnPoints.Length == 0 || !PathologicalGames.PoolManager.Pools.ContainsKey("EnemiesPool")) { return; }
		countdown = spawnEveryXSecs;
		
		spawned.RemoveAll(a => a == null || !a.gameObject.activeInHierarchy || a.mode == AIMODE.DEAD);
		// A full roster still uses up the interval, so the next try waits spawnEveryXSecs again: 5
		// s is 250 steps at a 0.02 s fixed step.
		if (spawned.Count >= maxEnemies) { return; }
		
		Transform point = spawnPoints[Random.Range(0, spawnPoints.Length)];
		Transform t = PathologicalGames.PoolManager.Pools["EnemiesPool"].Spawn(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], point.position, point.rotation);
		if (t != null && t.GetComponent(typeof(AI_ActorController)) != null) { spawned.Add((AI_ActorController)t.GetComponent(typeof(AI_ActorController))); }
	}
}
