/*
 * Plain serializable data with no methods: firing timing, damage and hit effects, projectile
 * speed, range and push, muzzle and particle effects, audio overrides and label overrides. The
 * runtime counters fireCountdown and muzzleCounter sit beside these settings.
 */
using UnityEngine;

// A weapon's settings and firing state, for AI actors, turrets and the player's weapons.
[System.Serializable]
public class WeaponClass {
	public float fireCountdown;
	public float fireEveryXsecs = 1;
	public float delayBeforeFiring;
	
	public float damage = 10;
	public float criticalBonus;
	public float chanceToStun;
	public float stunDuration;
	public float stealthChance;
	public HIT_STYLE hitStyle;
	
	public float speed = 10;
	public float range = 10;
	public float pushStrength;
	public float pushTime;
	public Transform projectilePrefab;
	public Transform launchPoint;
	public bool usePlayerRaycastSystem;
	
	public GameObject[] muzzleObjects = new GameObject[0];
	public float muzzleTime = 0.1f;
	/// <summary>
	/// Paired with muzzleTime as the per-weapon counter for how long the muzzle objects show.
	/// </summary>
	public float muzzleCounter;
	public ParticleSystem particleSystem;
	public AudioSource particleSystemAudio;
	
	public AudioClip overrideAudioClip;
	public float overrideAudioPitch;
	public float overrideVolume;
	
	public int meleeAmmoID = -1;
	public string replaceFirstShotDelayLabel = string.Empty;
	public string replaceReloadingLabel = string.Empty;
	public string replaceAimingLabel = string.Empty;
}
