/*
 * An NPC's damage state and tuning, editable in the inspector: health and status flags, blood
 * effect references and groups of game objects used around death.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC_Damage
{
	public bool invulnerable;
	public float health = 50f;
	public bool dead;
	public bool isCowering;
	public float cowerWhenHealthReaches = 10f;
	public Transform bloodPlane;
	public Transform bloodProjector;
	public Renderer customHitBoxBounds;
	public GameObject[] permanantCorpseOptimization;
	public GameObject[] createGameObjectsWhenDeadAtTransform;
	public GameObject[] createGameObjectsWhenKilledByPlayer;
	public GameObject[] createGameObjectsWhenKilledByAnyoneElse;
}
