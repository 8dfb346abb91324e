/*
 * Moves a projectile each physics step, decides what it struck, deals damage through Damager.Hit,
 * spawns hit effects and then removes itself once its sound has finished. OnEnable starts the
 * Setup coroutine, which resets per-shot state, may end the shot at once when a short raycast in
 * front of the source finds something, and plays the firing sound. FixedUpdate then either flies
 * the bullet to a preset point (PlayerHitOverride) or schedules a timed Done and calls
 * CheckCollisions, which tests scene bounds and the Actors registries in a fixed order and stops
 * at the first hit. Done only hides the bullet and sets destroyWhenAudioIsOver; the despawn into
 * the AmmoPool pool, or Destroy, happens later in FixedUpdate once the sound is over.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Bullet : global::UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Passed unchanged to every Damager.Hit call this bullet makes, on direct and splash hits
	/// alike.
	/// </summary>
	public HIT_STYLE hitStyle = HIT_STYLE.BULLET;

	/// <summary>
	/// When true, a struck AI_ActorController is told to use explosive death physics before the
	/// damage is dealt, on direct hits and on splash hits.
	/// </summary>
	public bool useExplosianPhysicsOnDeathHit;

	/// <summary>
	/// Multiplier handed to UseExplosianPhysicsOnDeath together with the impact position.
	/// </summary>
	public float explosivePhysicsForceMultiplier = 1f;

	public global::UnityEngine.AudioClip clip;

	public float clipVolume = 1f;

	public float clipPitch = 1f;

	/// <summary>
	/// Replaces clip for one shot when set; Setup plays it in preference to clip.
	/// </summary>
	public global::UnityEngine.AudioClip overrideAudioClip;

	/// <summary>
	/// Zero means clipPitch is used; any nonzero value replaces it. Reset to zero when a pooled
	/// bullet is despawned.
	/// </summary>
	public float overrideAudioPitch;

	/// <summary>
	/// Zero means clipVolume is used; any nonzero value replaces it. Reset to zero when a pooled
	/// bullet is despawned.
	/// </summary>
	public float overrideVolume;

	/// <summary>
	/// When true, the custom hitbox bounds checks on actors and NPCs are skipped, so proximity
	/// alone decides an enemy or non-threat hit.
	/// </summary>
	public bool ignoreCustomHitboxes;

	/// <summary>
	/// Chooses how FixedUpdate removes the bullet: despawned into the AmmoPool pool with its
	/// per-shot audio overrides cleared, or destroyed outright.
	/// </summary>
	public bool fromPool;

	/// <summary>
	/// The shooter. Without a source, Setup skips its cover raycast and CheckCollisions only tests
	/// the static and dynamic cover lists.
	/// </summary>
	public global::UnityEngine.Transform source;

	/// <summary>
	/// Filled in Setup from the source's Alliance component, or FRIEND when the source is the
	/// player; direct and splash hits skip objects of this alliance.
	/// </summary>
	public ALLIANCE sourceAlliance;

	/// <summary>
	/// Lets the player be hit when the source lacks ENEMY status, provided target is the player.
	/// </summary>
	public bool fromTurretOrMachine;

	/// <summary>
	/// Converted to a lifetime in FixedUpdate unless it is zero or alwaysUseNativeTimeToDieValue is
	/// set.
	/// </summary>
	public float range;

	public global::UnityEngine.Transform target;

	public Damager targetDamager;

	/// <summary>
	/// Forward speed; each physics step moves the bullet speed * deltaTime * 4 units.
	/// </summary>
	public float speed = 10f;

	/// <summary>
	/// Inspector speed captured in Awake, so Setup can restore it on every enable after capping
	/// non-player bullets.
	/// </summary>
	private float originalSpeed = 10f;

	public float damage = 10f;

	/// <summary>
	/// Distance below which an actor, turret, breakable or the player counts as hit; the test is
	/// strict, so 0 never hits.
	/// </summary>
	public float proximity = 2f;

	public bool alwaysUseNativeTimeToDieValue;

	/// <summary>
	/// Seconds until the scheduled Done; overwritten from range in FixedUpdate unless range is zero
	/// or alwaysUseNativeTimeToDieValue is set.
	/// </summary>
	public float timeToDie = 2f;

	public float pushStrength = 5f;

	public float pushTime = 2f;

	public bool critical;

	public float rigidBodyForce = 35f;

	public float characterRigidBodyForce = 1000f;

	/// <summary>
	/// Percent chance, with stealthBonus added, that RandomizeStealthHit reports a stealth hit.
	/// </summary>
	public float detectionChance = 1f;

	public float stealthBonus;

	public bool onlyHitObjectsInFrontOfSource;

	/// <summary>
	/// Radius around the directly hit object for DoSplashDamage; at 0 nothing qualifies, because a
	/// distance is never below 0.
	/// </summary>
	public float splashDamageRadius;

	/// <summary>
	/// DoSplashDamage uses this to leave out the directly hit object (its target argument) and, in
	/// the player check, the player when the player is the source.
	/// </summary>
	public bool dontSplashOnSource = true;

	public bool splashOnPlayer;

	public bool applySplashDamageOnSameAlliance;

	public bool onlySplashDamageObjectsInFrontOfSource;

	public global::UnityEngine.GameObject hitPrefab;

	public global::UnityEngine.GameObject hitPrefabWhenPlayerShoots;

	/// <summary>
	/// When true, hit prefabs in Setup, PlayerHitOverride and the cover checks need
	/// playerHitMadeContact; see ShouldPrefabBeCreated.
	/// </summary>
	public bool onlyCreatePrefabIfRaycastHit = true;

	public bool facePlayerWhenPrefabIsCreated;

	/// <summary>
	/// Name of a PoolManager pool; when non-empty and registered, effects are spawned from that
	/// pool instead of being instantiated.
	/// </summary>
	public string hitPrefabFromPool = string.Empty;

	public bool createPrefabOnMiss;

	public bool CreatePrefabOnHittingScenery;

	/// <summary>
	/// Added to the bullet position when a scenery hit prefab is spawned in CheckCollisions.
	/// </summary>
	public global::UnityEngine.Vector3 prefabOffsetWhenHittingScene = new global::UnityEngine.Vector3(0f, -1f, 0f);

	/// <summary>
	/// Set on a registered hit; FixedUpdate reads it to decide whether createPrefabOnMiss applies.
	/// </summary>
	public bool didHit;

	/// <summary>
	/// Percent chance per Damager.Hit call that the hit stuns, rolled in RandomizeStunnedHit.
	/// </summary>
	public float chanceToStun;

	public float stunDuration = 4f;

	public bool forceRotationOfSourceAtStart;

	public bool dontHitPlayerIfHesRolling;

	/// <summary>
	/// Layers that block the line from the bullet to an enemy or non-threat; a blocked line means
	/// no hit on that object.
	/// </summary>
	public global::UnityEngine.LayerMask moveLayerMask;

	/// <summary>
	/// Layers tested by the short raycast in front of the source in Setup.
	/// </summary>
	public global::UnityEngine.LayerMask coverLayerMask;

	/// <summary>
	/// Receives the Linecast result in CheckCollisions; only whether the line was blocked is used.
	/// </summary>
	public global::UnityEngine.RaycastHit movementHit;

	private global::UnityEngine.TrailRenderer tr;

	private global::UnityEngine.RaycastHit coverHit;

	/// <summary>
	/// Scratch copy of the cover renderer bounds currently being tested.
	/// </summary>
	private global::UnityEngine.Bounds newBounds;

	/// <summary>
	/// Result of the stealth roll for this shot, forwarded to every Damager.Hit call.
	/// </summary>
	private bool stealthBullet;

	/// <summary>
	/// True once the timed Done has been scheduled, or when Setup already ended the shot, so
	/// FixedUpdate does not schedule it again.
	/// </summary>
	private bool invoke;

	/// <summary>
	/// Set by Done; stops movement and collision checks and lets FixedUpdate remove the bullet once
	/// its audio is over.
	/// </summary>
	private bool destroyWhenAudioIsOver;

	/// <summary>
	/// Records that Setup already spawned a hit prefab, so the scenery prefab is not spawned a
	/// second time.
	/// </summary>
	private bool createdSetupPrefab;

	public bool debug;

	/// <summary>
	/// Must be true before FixedUpdate removes the bullet; set once the firing sound is started, or
	/// when there is no clip at all.
	/// </summary>
	private bool audioPlayed;

	[global::UnityEngine.HeaderAttribute("Player Bullet Override Values")]
	public bool forcePlayerBulletsToLookAtCrosshair = true;

	/// <summary>
	/// When set, FixedUpdate bypasses normal movement and collision and flies the bullet to
	/// playerHitPoint; Done clears this and the five fields below.
	/// </summary>
	public bool playerHitOverride;

	public Damager playerHitDamagerOverride;

	public global::UnityEngine.Vector3 playerHitPoint = global::UnityEngine.Vector3.zero;

	public global::UnityEngine.Transform playerHitTransform;

	/// <summary>
	/// Required by ShouldPrefabBeCreated when onlyCreatePrefabIfRaycastHit is set, and by the
	/// scenery prefab branch in Setup.
	/// </summary>
	public bool playerHitMadeContact;

	/// <summary>
	/// When true, MoveTransformToCustomHitPoint moves spawned effects to playerHitPoint.
	/// </summary>
	public bool usePlayerHitPoint;

	/// <summary>
	/// Last effect spawned by PlayerHitOverride, kept so it can be turned toward the player.
	/// </summary>
	private global::UnityEngine.Transform tempPrefab;

	/// <summary>
	/// Scratch direction written by IsSecondObjectBehindFirst on each call.
	/// </summary>
	private global::UnityEngine.Vector3 tisoibf_ToTarget = global::UnityEngine.Vector3.zero;

	/// <summary>
	/// Rolls a number from 0 to 100 and reports a stealth hit when it does not exceed
	/// detectionChance + bonus.
	/// </summary>
	public virtual bool RandomizeStealthHit(float bonus)
	{
		float value = global::UnityEngine.Random.Range(0f, 100f);
		int result;
		// With detectionChance 1 and bonus 0, a roll of 0.7 gives true and a roll of 40 gives
		// false, so about one shot in a hundred.
		if (!(value > detectionChance + bonus))
		{
			if (debug)
			{
				global::UnityEngine.Debug.Log("STEALTH HIT!");
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Turns the renderer back on and stores the configured speed once per instance; per-shot
	/// resets live in Setup.
	/// </summary>
	public virtual void Awake()
	{
		if (renderer != null)
		{
			renderer.enabled = true;
		}
		originalSpeed = speed;
	}

	/// <summary>
	/// Runs on every enable, including each reuse from a pool, so Setup resets per-shot state for
	/// every shot.
	/// </summary>
	public virtual void OnEnable()
	{
		StartCoroutine(Setup());
	}

	/// <summary>
	/// Prepares one shot: aims and caps speed, resets hit state, rolls stealth, may end the shot
	/// early via a raycast in front of the source, then plays the firing sound once.
	/// </summary>
	public virtual IEnumerator Setup()
	{
		// Constant true; comparisons written as x == b just test that x is true.
		bool b = true;
		if (forcePlayerBulletsToLookAtCrosshair && (source == Actors.player) && (AnimationAimHelper.com != null) && (AnimationAimHelper.com.playerBulletTarget != null))
		{
			transform.LookAt(AnimationAimHelper.com.playerBulletTarget.transform);
		}
		// The player keeps the full speed; other shooters are capped, so originalSpeed 10 becomes
		// 5 and 3 stays 3.
		if (source == Actors.player)
		{
			speed = originalSpeed;
		}
		else
		{
			speed = global::UnityEngine.Mathf.Min(originalSpeed, 5f);
		}
		// Re-shown here because Done hides the renderer and a pooled bullet comes back with it
		// hidden.
		if (renderer != null)
		{
			renderer.enabled = true;
		}
		// Waits one frame, then aims again, likely because source and position are assigned by the
		// spawner after OnEnable.
		yield return null;
		if (forcePlayerBulletsToLookAtCrosshair && (source == Actors.player) && (AnimationAimHelper.com != null) && (AnimationAimHelper.com.playerBulletTarget != null))
		{
			transform.LookAt(AnimationAimHelper.com.playerBulletTarget.transform);
		}
		// Cleared per shot, since a pooled bullet keeps the value from its previous use.
		didHit = false;
		if (source != null)
		{
			if (source.GetComponent(typeof(Alliance)) != null)
			{
				sourceAlliance = (source.GetComponent(typeof(Alliance)) as Alliance).alliance;
			}
			else if (source == Actors.player)
			{
				sourceAlliance = ALLIANCE.FRIEND;
			}
		}
		if (forceRotationOfSourceAtStart && (source != null))
		{
			transform.rotation = source.rotation;
		}
		if (tr != null)
		{
			tr.enabled = true;
		}
		// A bullet that deals no damage is never reported as critical.
		if (damage == 0f)
		{
			critical = false;
		}
		// During the first 2 seconds after a level load the stealth roll, alarm and invoke reset
		// are skipped and the earlier values stay.
		if (!(global::UnityEngine.Time.timeSinceLevelLoad <= 2f))
		{
			destroyWhenAudioIsOver = false;
			if (renderer != null)
			{
				renderer.enabled = true;
			}
			stealthBullet = RandomizeStealthHit(stealthBonus);
			// Only player shots that fail the stealth roll raise an audio alarm at the bullet
			// position.
			if (!stealthBullet && source == Actors.player)
			{
				Actors.Alarm(transform.position, ALARM_TYPE.AUDIO);
			}
			// Lets FixedUpdate schedule the timed Done for this shot.
			invoke = false;
		}
		// Casts 2.5 units along the source's forward from 1 unit above its pivot; any hit on
		// coverLayerMask ends the shot here, whatever was struck.
		if (source != null && !playerHitOverride)
		{
			createdSetupPrefab = false;
			if (global::UnityEngine.Physics.Raycast(source.position + new global::UnityEngine.Vector3(0f, 1f, 0f), source.forward, out coverHit, 2.5f, coverLayerMask.value))
			{
				GameObject coverObject = coverHit.transform.gameObject;
				// Actors and turrets tagged this way take damage only through the matching branch
				// below; other tagged objects just end the shot.
				if (coverObject.tag == "Actors" || coverObject.tag == "Turret")
				{
					if (coverObject.GetComponent(typeof(Alliance)) != null)
					{
						Alliance alliance = coverObject.GetComponent(typeof(Alliance)) as Alliance;
						// Damage needs a different alliance, the front-cone test when
						// onlyHitObjectsInFrontOfSource is set, and an AI_ActorController that is
						// not DEAD.
						if ((alliance.alliance != sourceAlliance) && ((!onlyHitObjectsInFrontOfSource) || IsSecondObjectBehindFirst(source, coverHit.transform)) && (coverObject.GetComponent(typeof(AI_ActorController)) != null))
						{
							AI_ActorController actorController = coverObject.GetComponent(typeof(AI_ActorController)) as AI_ActorController;
							if ((actorController != null) && (actorController.mode != AIMODE.DEAD) && (coverObject.GetComponent(typeof(Damager)) != null))
							{
								if (useExplosianPhysicsOnDeathHit == b)
								{
									actorController.UseExplosianPhysicsOnDeath(transform.position, explosivePhysicsForceMultiplier);
								}
								Damager damager = coverObject.GetComponent(typeof(Damager)) as Damager;
								// A fresh stun roll happens on each Hit call, so splash targets
								// can be stunned independently of the main target.
								damager.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
								// The effect comes from the named pool when one is registered,
								// otherwise it is instantiated and parented to the struck object.
								if ((hitPrefab != null) && ShouldPrefabBeCreated() == b)
								{
									if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
									{
										global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
										MoveTransformToCustomHitPoint(hitTrans);
										// A pooled effect is not parented; DespawnShurikenEffects
										// is instead told to follow the struck transform through
										// its AttachToTransform coroutine.
										if ((hitTrans != null) && hitTrans.GetComponent(typeof(DespawnShurikenEffects)) != null)
										{
											DespawnShurikenEffects despawnShurikenEffects = hitTrans.GetComponent(typeof(DespawnShurikenEffects)) as DespawnShurikenEffects;
											despawnShurikenEffects.attachTo = coverHit.transform;
											despawnShurikenEffects.StartCoroutine("AttachToTransform");
										}
									}
									else
									{
										global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
										hitObject.transform.parent = coverHit.transform;
										MoveTransformToCustomHitPoint(hitObject.transform);
									}
									createdSetupPrefab = true;
								}
								// The struck object is passed as the splash centre, so
								// dontSplashOnSource keeps it from being damaged twice.
								DoSplashDamage(coverHit.transform);
								// Applies characterRigidBodyForce along the bullet's forward at
								// its position; runs only when rigidBodyForce is positive.
								if (coverHit.transform.rigidbody != null && rigidBodyForce > 0f)
								{
									coverHit.transform.rigidbody.AddForceAtPosition(transform.forward * characterRigidBodyForce, transform.position);
								}
							}
						}
					}
					else if (coverObject.GetComponent(typeof(NPC)) != null)
					{
						// NPCs with Alliance components take the branch above; this one covers
						// NPCs without Alliance, and only while health is above zero, with no
						// alliance check.
						NPC npc = coverObject.GetComponent(typeof(NPC)) as NPC;
						if ((npc != null) && npc.damage.health > 0 && coverObject.GetComponent(typeof(Damager)) != null)
						{
							Damager damager2 = coverObject.GetComponent(typeof(Damager)) as Damager;
							damager2.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
							if ((hitPrefab != null) && ShouldPrefabBeCreated() == b)
							{
								if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
								{
									global::UnityEngine.Transform hitTrans2 = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
									MoveTransformToCustomHitPoint(hitTrans2);
									if ((hitTrans2 != null) && hitTrans2.GetComponent(typeof(DespawnShurikenEffects)) != null)
									{
										DespawnShurikenEffects despawnShurikenEffects2 = hitTrans2.GetComponent(typeof(DespawnShurikenEffects)) as DespawnShurikenEffects;
										despawnShurikenEffects2.attachTo = coverHit.transform;
										despawnShurikenEffects2.StartCoroutine("AttachToTransform");
									}
								}
								else
								{
									global::UnityEngine.GameObject hitObject2 = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
									hitObject2.transform.parent = coverHit.transform;
									MoveTransformToCustomHitPoint(hitObject2.transform);
								}
								createdSetupPrefab = true;
							}
						}
					}
				}
				else if (coverObject.GetComponent(typeof(TurretAI)) != null)
				{
					// Objects without the Actors or Turret tag still take damage here when they
					// carry a TurretAI with health left and a Damager.
					TurretAI turretAI = coverObject.GetComponent(typeof(TurretAI)) as TurretAI;
					if ((turretAI != null) && turretAI.health > 0 && (turretAI.damager != null))
					{
						turretAI.damager.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
						if ((hitPrefab != null) && ShouldPrefabBeCreated() == b)
						{
							if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
							{
								global::UnityEngine.Transform hitTrans3 = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
								MoveTransformToCustomHitPoint(hitTrans3);
								if ((hitTrans3 != null) && hitTrans3.GetComponent(typeof(DespawnShurikenEffects)) != null)
								{
									DespawnShurikenEffects despawnShurikenEffects3 = hitTrans3.GetComponent(typeof(DespawnShurikenEffects)) as DespawnShurikenEffects;
									despawnShurikenEffects3.attachTo = coverHit.transform;
									despawnShurikenEffects3.StartCoroutine("AttachToTransform");
								}
							}
							else
							{
								global::UnityEngine.GameObject hitObject3 = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
								hitObject3.transform.parent = coverHit.transform;
								MoveTransformToCustomHitPoint(hitObject3.transform);
							}
							createdSetupPrefab = true;
						}
					}
				}
				// Spawns the scenery effect only if nothing above created one and
				// playerHitMadeContact is true.
				if (CreatePrefabOnHittingScenery == b && !createdSetupPrefab && hitPrefab != null && playerHitMadeContact == b)
				{
					if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
					{
						global::UnityEngine.Transform hitTrans4 = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
						MoveTransformToCustomHitPoint(hitTrans4);
						MoveTransformToCustomHitPoint(hitTrans4);
					}
					else
					{
						global::UnityEngine.GameObject hitObject4 = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
						hitObject4.transform.parent = coverHit.transform;
						MoveTransformToCustomHitPoint(hitObject4.transform);
					}
					createdSetupPrefab = true;
				}
				if (debug)
				{
					global::UnityEngine.Debug.Log("BULLET: Ending early! Collided with scene object: " + coverHit.transform.name);
				}
				// Setting invoke stops FixedUpdate from scheduling a timed Done; didHit stays
				// false, so createPrefabOnMiss still applies on removal.
				invoke = true;
				Done();
			}
		}
		// Each override wins only when set: with overrideVolume 0 and clipVolume 0.8, the clip
		// plays at 0.8.
		if (!audioPlayed && (clip != null || overrideAudioClip != null))
		{
			AudioFX.Play((!(overrideAudioClip != null)) ? clip : overrideAudioClip, (overrideVolume != 0f) ? overrideVolume : clipVolume, (overrideAudioPitch != 0f) ? overrideAudioPitch : clipPitch, transform.position);
			audioPlayed = true;
			yield break;
		}
		// With no clip at all the sound is treated as finished, so FixedUpdate is free to remove
		// the bullet.
		if (clip == null && overrideAudioClip == null)
		{
			audioPlayed = true;
		}
	}

	/// <summary>
	/// Rolls 0 to 100 afresh on each call; with chanceToStun 25 a roll of 25 or less stuns, about a
	/// quarter of calls.
	/// </summary>
	public virtual bool RandomizeStunnedHit()
	{
		float value = global::UnityEngine.Random.Range(0f, 100f);
		return ((!(value > chanceToStun)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Flies the bullet straight at playerHitPoint and, on arrival, applies the preset hit instead
	/// of searching for targets.
	/// </summary>
	public virtual void PlayerHitOverride()
	{
		bool b = true;
		// Moves at the same speed * deltaTime * 4 rate as CheckCollisions, but toward a point
		// instead of along forward.
		this.transform.position = global::UnityEngine.Vector3.MoveTowards(this.transform.position, playerHitPoint, speed * global::UnityEngine.Time.deltaTime * 4f);
		// Arrival means within 0.1 units; didHit keeps the hit from running twice if this is
		// called again before Done takes effect.
		if (!didHit && !(global::UnityEngine.Vector3.Distance(this.transform.position, playerHitPoint) >= 0.1f))
		{
			// Damage, force and splash happen only when a damager was supplied; the effect below
			// is spawned either way.
			if (playerHitDamagerOverride != null)
			{
				if (useExplosianPhysicsOnDeathHit == b && playerHitTransform != null && playerHitTransform.GetComponent(typeof(AI_ActorController)) != null)
				{
					(playerHitTransform.GetComponent(typeof(AI_ActorController)) as AI_ActorController).UseExplosianPhysicsOnDeath(playerHitTransform.position, explosivePhysicsForceMultiplier);
				}
				if (playerHitDamagerOverride != null)
				{
					playerHitDamagerOverride.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, this.transform, RandomizeStunnedHit(), stunDuration);
				}
				if (playerHitTransform.gameObject.rigidbody != null && rigidBodyForce > 0f)
				{
					playerHitTransform.gameObject.rigidbody.AddForceAtPosition(this.transform.forward * characterRigidBodyForce, this.transform.position);
				}
				DoSplashDamage(playerHitTransform);
			}
			// hitPrefab takes priority; hitPrefabWhenPlayerShoots is used only when hitPrefab is
			// unset. Both spawn at playerHitPoint, not at the bullet.
			if (hitPrefab != null && ShouldPrefabBeCreated() == b)
			{
				if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
				{
					tempPrefab = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, playerHitPoint, this.transform.rotation);
				}
				else
				{
					tempPrefab = ((global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(hitPrefab, playerHitPoint, this.transform.rotation)).transform;
				}
				if (facePlayerWhenPrefabIsCreated == b && Actors.player != null)
				{
					tempPrefab.LookAt(Actors.player);
				}
			}
			else if (hitPrefabWhenPlayerShoots != null && ShouldPrefabBeCreated() == b)
			{
				if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
				{
					tempPrefab = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefabWhenPlayerShoots.transform, playerHitPoint, this.transform.rotation);
				}
				else
				{
					tempPrefab = ((global::UnityEngine.GameObject)global::UnityEngine.Object.Instantiate(hitPrefabWhenPlayerShoots, playerHitPoint, this.transform.rotation)).transform;
				}
				if (facePlayerWhenPrefabIsCreated == b && Actors.player != null)
				{
					tempPrefab.LookAt(Actors.player);
				}
			}
			// Done clears playerHitOverride, so the next FixedUpdate goes through the normal path,
			// which waits for the sound and removes the bullet.
			didHit = true;
			Done();
		}
	}

	/// <summary>
	/// True when onlyCreatePrefabIfRaycastHit is off, or when it is on and playerHitMadeContact is
	/// true; false only for on with no contact.
	/// </summary>
	public virtual bool ShouldPrefabBeCreated()
	{
		bool b = true;
		return ((!onlyCreatePrefabIfRaycastHit || (onlyCreatePrefabIfRaycastHit == b && playerHitMadeContact == b)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Does nothing unless usePlayerHitPoint is set; then moves the effect to playerHitPoint and
	/// may turn it toward the player.
	/// </summary>
	public virtual void MoveTransformToCustomHitPoint(global::UnityEngine.Transform t)
	{
		bool b = true;
		if (t != null && usePlayerHitPoint == b)
		{
			t.position = playerHitPoint;
			if (facePlayerWhenPrefabIsCreated == b && Actors.player != null)
			{
				t.LookAt(Actors.player);
			}
		}
	}

	/// <summary>
	/// Each physics step either runs the player-hit path or schedules the lifetime once, moves and
	/// tests collisions, and removes the bullet after Done once its sound is over.
	/// </summary>
	public virtual void FixedUpdate()
	{
		bool b = true;
		if (playerHitOverride == b)
		{
			PlayerHitOverride();
		}
		else
		{
			if (!invoke)
			{
				invoke = true;
				// Range is clamped to 100..1000 and divided by 200: range 300 lives 1.5 s, range
				// 50 lives 0.5 s, range 2000 lives 5 s.
				if (range != 0f && !alwaysUseNativeTimeToDieValue)
				{
					timeToDie = global::UnityEngine.Mathf.Clamp(range, 100f, 1000f) * 1f / 100f / 2f;
				}
				// The timed Done ends a shot that hit nothing; removal still waits for the audio
				// check below.
				Invoke("Done", timeToDie);
			}
			if (!destroyWhenAudioIsOver)
			{
				CheckCollisions();
			}
			// Removal needs Done to have run and audioPlayed set; with an AudioSource, it must
			// also have stopped playing.
			if (destroyWhenAudioIsOver && (audio == null && audioPlayed || audio != null && audioPlayed && !audio.isPlaying))
			{
				// Spawns an effect at the bullet when nothing was registered as hit, including a
				// shot ended by Setup's raycast.
				if (createPrefabOnMiss == b && !didHit && hitPrefab != null)
				{
					if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
					{
						global::UnityEngine.Transform t = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, this.transform.position, this.transform.rotation);
						MoveTransformToCustomHitPoint(t);
					}
					else
					{
						global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, this.transform.position, this.transform.rotation) as global::UnityEngine.GameObject;
						MoveTransformToCustomHitPoint(hitObject.transform);
					}
				}
				// Clears per-shot audio state before the bullet goes back into the AmmoPool pool,
				// since the next shot reuses this instance.
				if (fromPool)
				{
					overrideAudioClip = null;
					overrideAudioPitch = 0f;
					overrideVolume = 0f;
					audioPlayed = false;
					PathologicalGames.PoolManager.Pools["AmmoPool"].Despawn(transform);
				}
				else
				{
					global::UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Advances the bullet, then tests static cover, dynamic cover, the player, enemies,
	/// non-threats, turrets and breakables in that order; the first hit calls Done and stops.
	/// </summary>
	public virtual void CheckCollisions()
	{
		bool b = true;
		if (!destroyWhenAudioIsOver)
		{
			// At speed 5 and a fixed step of 0.02 s, the bullet moves 0.4 units per call; a thin
			// target can be passed over between steps.
			this.transform.Translate(global::UnityEngine.Vector3.forward * (speed * global::UnityEngine.Time.deltaTime * 4f));
			// Cover is hit when the bullet position lies inside the renderer bounds of a cover
			// transform; cover without a renderer is skipped.
			if (Actors.cover != null)
			{
				global::UnityEngine.Transform[] cover = Actors.cover;
				int length = cover.Length;
				for (int i = 0; i < length; i++)
				{
					if (cover[i] != null)
					{
						if (cover[i].renderer != null)
						{
							newBounds = cover[i].renderer.bounds;
						}
						if ((!destroyWhenAudioIsOver) && cover[i] != null && cover[i].renderer != null && newBounds.Contains(transform.position))
						{
							if (CreatePrefabOnHittingScenery && hitPrefab != null && ShouldPrefabBeCreated() == b)
							{
								if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
								{
									global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position + prefabOffsetWhenHittingScene, transform.rotation);
									MoveTransformToCustomHitPoint(hitTrans);
								}
								else
								{
									global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position + prefabOffsetWhenHittingScene, transform.rotation) as global::UnityEngine.GameObject;
									MoveTransformToCustomHitPoint(hitObject.transform);
								}
							}
							didHit = true;
							Done();
							return;
						}
					}
				}
			}
			// Same as static cover, but the hit object's rigidbody is also pushed by
			// rigidBodyForce.
			if (Actors.dynamicCover != null)
			{
				global::UnityEngine.Transform[] dynamicCover = Actors.dynamicCover;
				int length2 = dynamicCover.Length;
				for (int j = 0; j < length2; j++)
				{
					if (dynamicCover[j] != null)
					{
						if (dynamicCover[j].renderer != null)
						{
							newBounds = dynamicCover[j].renderer.bounds;
						}
						if ((!destroyWhenAudioIsOver) && dynamicCover[j] != null && dynamicCover[j].renderer != null && newBounds.Contains(transform.position))
						{
							if (dynamicCover[j].gameObject.rigidbody != null && rigidBodyForce > 0f)
							{
								dynamicCover[j].gameObject.rigidbody.AddForceAtPosition(transform.forward * rigidBodyForce, transform.position);
							}
							if (CreatePrefabOnHittingScenery && hitPrefab != null && ShouldPrefabBeCreated() == b)
							{
								if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
								{
									global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position + prefabOffsetWhenHittingScene, transform.rotation);
									MoveTransformToCustomHitPoint(hitTrans);
								}
								else
								{
									global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position + prefabOffsetWhenHittingScene, transform.rotation) as global::UnityEngine.GameObject;
									MoveTransformToCustomHitPoint(hitObject.transform);
								}
							}
							didHit = true;
							Done();
							return;
						}
					}
				}
			}
			// Hits the player when all hold: player exists, not rolling if that matters, source is
			// ENEMY or a turret aimed at the player, front-cone test if required, source is not
			// the player, and within proximity.
			if ((source != null) && Actors.player != null && (!dontHitPlayerIfHesRolling || (dontHitPlayerIfHesRolling && CameraRelativeControl.com != null && !CameraRelativeControl.com.rolling)) && ((source != null && source.GetComponent(typeof(Alliance)) != null && (source.GetComponent(typeof(Alliance)) as Alliance).status == ALLIANCE_STATUS.ENEMY) || (fromTurretOrMachine == b && target == Actors.player)) && ((!onlyHitObjectsInFrontOfSource) || IsSecondObjectBehindFirst(source, Actors.player)) && !destroyWhenAudioIsOver && source != Actors.player && !(global::UnityEngine.Vector3.Distance(Actors.player.position, transform.position) >= proximity))
			{
				Damager damager = (Damager)Actors.player.gameObject.GetComponent(typeof(Damager));
				damager.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
				// The player effect spawns 1 unit above the player's pivot and ignores
				// ShouldPrefabBeCreated and MoveTransformToCustomHitPoint.
				if (hitPrefab != null)
				{
					if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
					{
						PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, Actors.player.position + new global::UnityEngine.Vector3(0f, 1f, 0f), this.transform.rotation);
					}
					else
					{
						global::UnityEngine.Object.Instantiate(hitPrefab, Actors.player.position + new global::UnityEngine.Vector3(0f, 1f, 0f), this.transform.rotation);
					}
				}
				didHit = true;
				Done();
				return;
			}
			// An enemy counts only if it is within proximity, not the source, and the line from
			// the bullet to 1 unit above it is clear of moveLayerMask.
			if ((source != null) && Actors.enemies != null)
			{
				global::UnityEngine.Transform[] enemies = Actors.enemies;
				int length3 = enemies.Length;
				for (int k = 0; k < length3; k++)
				{
					if (!destroyWhenAudioIsOver && (enemies[k] != null) && (enemies[k] != source) && !(global::UnityEngine.Vector3.Distance(enemies[k].position, transform.position) >= proximity) && (!onlyHitObjectsInFrontOfSource || IsSecondObjectBehindFirst(source, enemies[k])) && !global::UnityEngine.Physics.Linecast(transform.position, enemies[k].position + new global::UnityEngine.Vector3(0f, 1f, 0f), out movementHit, moveLayerMask.value) && enemies[k].GetComponent(typeof(AI_ActorController)) != null)
					{
						AI_ActorController actorController = enemies[k].GetComponent(typeof(AI_ActorController)) as AI_ActorController;
						// The actor must be alive, have a Damager, contain the bullet in its
						// custom hitbox unless ignored or absent, and be of another alliance.
						if ((actorController != null) && (actorController.mode != AIMODE.DEAD) && (enemies[k].GetComponent(typeof(Damager)) != null) && (ignoreCustomHitboxes == b || actorController.references.customHitBoxBounds == null || (actorController.references.customHitBoxBounds != null && actorController.references.customHitBoxBounds.bounds.Contains(transform.position))) && (actorController.GetComponent(typeof(Alliance)) == null || (actorController.GetComponent(typeof(Alliance)) as Alliance).alliance != sourceAlliance))
						{
							if (useExplosianPhysicsOnDeathHit == b)
							{
								actorController.UseExplosianPhysicsOnDeath(transform.position, explosivePhysicsForceMultiplier);
							}
							Damager damager2 = (Damager)enemies[k].GetComponent(typeof(Damager));
							damager2.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
							if (hitPrefab != null)
							{
								if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
								{
									global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, enemies[k].position + new global::UnityEngine.Vector3(0f, 1f, 0f), transform.rotation);
									MoveTransformToCustomHitPoint(hitTrans);
								}
								else
								{
									global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, enemies[k].position + new global::UnityEngine.Vector3(0f, 1f, 0f), transform.rotation) as global::UnityEngine.GameObject;
									MoveTransformToCustomHitPoint(hitObject.transform);
								}
							}
							if (enemies[k].gameObject.rigidbody != null && rigidBodyForce > 0f)
							{
								enemies[k].gameObject.rigidbody.AddForceAtPosition(this.transform.forward * characterRigidBodyForce, this.transform.position);
							}
							// Splash centres on the enemy, so dontSplashOnSource keeps it from
							// being hit a second time.
							DoSplashDamage(enemies[k]);
							didHit = true;
							Done();
							return;
						}
					}
				}
			}
			// Same tests as enemies, but actors here get no force or splash, and the effect spawns
			// at the bullet, not above the target.
			if ((source != null) && (Actors.nonThreats != null))
			{
				global::UnityEngine.Transform[] nonThreats = Actors.nonThreats;
				int length4 = nonThreats.Length;
				for (int l = 0; l < length4; l++)
				{
					if (!destroyWhenAudioIsOver && (nonThreats[l] != null) && (nonThreats[l] != source) && !(global::UnityEngine.Vector3.Distance(nonThreats[l].position, transform.position) >= proximity) && (!onlyHitObjectsInFrontOfSource || IsSecondObjectBehindFirst(source, nonThreats[l])) && !global::UnityEngine.Physics.Linecast(transform.position, nonThreats[l].position + new global::UnityEngine.Vector3(0f, 1f, 0f), out movementHit, moveLayerMask.value))
					{
						if (nonThreats[l].GetComponent(typeof(AI_ActorController)) != null)
						{
							AI_ActorController actorController = nonThreats[l].GetComponent(typeof(AI_ActorController)) as AI_ActorController;
							if ((actorController != null) && actorController.mode != AIMODE.DEAD && (nonThreats[l].GetComponent(typeof(Damager)) != null) && (ignoreCustomHitboxes == b || actorController.references.customHitBoxBounds == null || (actorController.references.customHitBoxBounds != null && actorController.references.customHitBoxBounds.bounds.Contains(transform.position))) && (actorController.GetComponent(typeof(Alliance)) == null || (actorController.GetComponent(typeof(Alliance)) as Alliance).alliance != sourceAlliance))
							{
								if (useExplosianPhysicsOnDeathHit == b)
								{
									actorController.UseExplosianPhysicsOnDeath(transform.position, explosivePhysicsForceMultiplier);
								}
								Damager damager3 = (Damager)nonThreats[l].GetComponent(typeof(Damager));
								damager3.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
								if (hitPrefab != null)
								{
									if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
									{
										global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
										MoveTransformToCustomHitPoint(hitTrans);
									}
									else
									{
										global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
										MoveTransformToCustomHitPoint(hitObject.transform);
									}
								}
								didHit = true;
								Done();
								return;
							}
						}
						else if (nonThreats[l].GetComponent(typeof(NPC)) != null)
						{
							// Non-threats without an AI_ActorController fall back to NPC, which
							// uses its damage component for health and hitbox bounds.
							NPC npc = nonThreats[l].GetComponent(typeof(NPC)) as NPC;
							if ((npc != null) && npc.damage.health > 0 && (nonThreats[l].GetComponent(typeof(Damager)) != null) && (ignoreCustomHitboxes == b || npc.damage.customHitBoxBounds == null || (npc.damage.customHitBoxBounds != null && npc.damage.customHitBoxBounds.bounds.Contains(transform.position))) && (npc.GetComponent(typeof(Alliance)) == null || (npc.GetComponent(typeof(Alliance)) as Alliance).alliance != sourceAlliance))
							{
								Damager damager4 = (Damager)nonThreats[l].GetComponent(typeof(Damager));
								damager4.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
								if (hitPrefab != null)
								{
									if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
									{
										global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
										MoveTransformToCustomHitPoint(hitTrans);
									}
									else
									{
										global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
										MoveTransformToCustomHitPoint(hitObject.transform);
									}
								}
								didHit = true;
								Done();
								return;
							}
						}
					}
				}
			}
			// Turrets need only proximity, the optional front-cone test and a damager; there is no
			// line-of-sight or alliance check.
			if ((source != null) && Actors.turretAIs != null)
			{
				TurretAI[] turretAIs = Actors.turretAIs;
				int length5 = turretAIs.Length;
				for (int m = 0; m < length5; m++)
				{
					if (!destroyWhenAudioIsOver && (turretAIs[m] != null) && (turretAIs[m].transform != source) && !(global::UnityEngine.Vector3.Distance(turretAIs[m].transform.position, transform.position) >= proximity) && (!onlyHitObjectsInFrontOfSource || IsSecondObjectBehindFirst(source, turretAIs[m].transform)) && (turretAIs[m].damager != null))
					{
						turretAIs[m].damager.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
						if (hitPrefab != null)
						{
							if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
							{
								global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
								MoveTransformToCustomHitPoint(hitTrans);
							}
							else
							{
								global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
								MoveTransformToCustomHitPoint(hitObject.transform);
							}
						}
						didHit = true;
						Done();
						return;
					}
				}
			}
			// Breakables are any registered transform with a Damager within proximity; break here
			// ends the method just like return in the loops above.
			if ((source != null) && Actors.breakables != null)
			{
				global::UnityEngine.Transform[] breakables = Actors.breakables;
				int length6 = breakables.Length;
				for (int n = 0; n < length6; n++)
				{
					if (!destroyWhenAudioIsOver && breakables[n] != null && breakables[n] != source && !(global::UnityEngine.Vector3.Distance(breakables[n].position, transform.position) >= proximity) && (!onlyHitObjectsInFrontOfSource || IsSecondObjectBehindFirst(source, breakables[n])) && breakables[n].GetComponent(typeof(Damager)) != null)
					{
						Damager damager5 = (Damager)breakables[n].GetComponent(typeof(Damager));
						damager5.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
						if (hitPrefab != null)
						{
							if (hitPrefabFromPool != string.Empty && PathologicalGames.PoolManager.Pools.ContainsKey(hitPrefabFromPool))
							{
								global::UnityEngine.Transform hitTrans = PathologicalGames.PoolManager.Pools[hitPrefabFromPool].Spawn(hitPrefab.transform, transform.position, transform.rotation);
								MoveTransformToCustomHitPoint(hitTrans);
							}
							else
							{
								global::UnityEngine.GameObject hitObject = global::UnityEngine.Object.Instantiate(hitPrefab, transform.position, transform.rotation) as global::UnityEngine.GameObject;
								MoveTransformToCustomHitPoint(hitObject.transform);
							}
						}
						didHit = true;
						Done();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends the shot without removing it: clears the player-hit preset, hides the renderer and
	/// hands removal to FixedUpdate.
	/// </summary>
	public virtual void Done()
	{
		playerHitOverride = false;
		playerHitDamagerOverride = null;
		playerHitPoint = global::UnityEngine.Vector3.zero;
		playerHitTransform = null;
		playerHitMadeContact = false;
		usePlayerHitPoint = false;
		// From here on movement and collision checks stop, and FixedUpdate removes the bullet once
		// audio allows.
		destroyWhenAudioIsOver = true;
		if (renderer != null)
		{
			renderer.enabled = false;
		}
	}

	/// <summary>
	/// Hits every Damager in Actors.list within splashDamageRadius of the target with the full
	/// bullet damage, then optionally the player.
	/// </summary>
	public virtual void DoSplashDamage(global::UnityEngine.Transform target)
	{
		bool b = true;
		if (source != null && Actors.list != null && Actors.list.Length > 0)
		{
			GameObject[] list = Actors.list;
			int length = list.Length;
			int i = 0;
			while (i < length)
			{
				// With radius 3, an actor 2 units from the target is hit and one 3 units away is
				// not; same-alliance actors are skipped unless applySplashDamageOnSameAlliance is
				// set.
				if (list[i] != null && list[i].GetComponent(typeof(Damager)) != null && ((!dontSplashOnSource) || (dontSplashOnSource && list[i] != target.gameObject)) && ((!(global::UnityEngine.Vector3.Distance(target.position, list[i].transform.position) >= splashDamageRadius)) && ((!onlySplashDamageObjectsInFrontOfSource) || IsSecondObjectBehindFirst(source, list[i].transform)) && ((!dontSplashOnSource) || (dontSplashOnSource && list[i].transform != target)) && (applySplashDamageOnSameAlliance == b || list[i].GetComponent(typeof(Alliance)) == null || ((list[i].GetComponent(typeof(Alliance)) as Alliance).alliance != sourceAlliance))))
				{
					Damager damager = list[i].GetComponent(typeof(Damager)) as Damager;
					// Objects whose Damager sets ignoreSplashDamage are left out even when in
					// range.
					if (damager != null && !damager.ignoreSplashDamage)
					{
						if (useExplosianPhysicsOnDeathHit == b && list[i].GetComponent(typeof(AI_ActorController)) != null)
						{
							(list[i].GetComponent(typeof(AI_ActorController)) as AI_ActorController).UseExplosianPhysicsOnDeath(transform.position, explosivePhysicsForceMultiplier);
						}
						damager.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
						if (list[i].rigidbody != null && rigidBodyForce > 0f)
						{
							list[i].rigidbody.AddForceAtPosition(transform.forward * characterRigidBodyForce, transform.position);
						}
					}
				}
				i++;
			}
			// The player takes splash only when splashOnPlayer is set, within the radius, and not
			// the source when dontSplashOnSource is set.
			if (splashOnPlayer == b && (!dontSplashOnSource || (dontSplashOnSource == b && Actors.player != source)) && !(global::UnityEngine.Vector3.Distance(target.position, Actors.player.position) >= splashDamageRadius) && Actors.player.GetComponent(typeof(Damager)) != null && ((!onlySplashDamageObjectsInFrontOfSource) || IsSecondObjectBehindFirst(source, Actors.player)))
			{
				Damager damager2 = (Damager)Actors.player.GetComponent(typeof(Damager));
				if (damager2 != null && !damager2.ignoreSplashDamage)
				{
					damager2.Hit(damage, source, true, pushStrength, pushTime, critical, false, hitStyle, stealthBullet, transform, RandomizeStunnedHit(), stunDuration);
				}
			}
		}
	}

	/// <summary>
	/// Returns true when secondObject lies within 60 degrees of firstObject's forward direction,
	/// measured from firstObject's position.
	/// </summary>
	public virtual bool IsSecondObjectBehindFirst(global::UnityEngine.Transform firstObject, global::UnityEngine.Transform secondObject)
	{
		tisoibf_ToTarget = (secondObject.position - firstObject.position).normalized;
		// Both vectors are unit length, so the dot is the cosine: straight ahead gives 1 and true,
		// 90 degrees off gives 0 and false, and exactly 60 degrees gives 0.5 and false.
		return ((!(global::UnityEngine.Vector3.Dot(tisoibf_ToTarget, firstObject.forward) <= 0.5f)) ? 1 : 0) != 0;
	}
}
