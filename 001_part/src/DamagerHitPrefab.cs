/*
 * Serialized hit-effect settings: prefabs to spawn, attack kinds to skip, and a position offset.
 */
using UnityEngine;

[System.Serializable]
public class DamagerHitPrefab {
	public Transform[] thePrefab = new Transform[0];
	public bool dontShowOnRangedAttack;
	public bool dontShowOnMeleeAttack;
	public float x_offset;
	public float y_offset;
	public float z_offset;
}
