/*
 * Drives an NPC built on legacy Animation: Start assigns clip loop modes, layers and speeds,
 * creates a rotation helper and sets up optional rigidbody waypoint walking. Each physics step,
 * FixedUpdate picks a facing target from the dialog UI's shared flags, eases the body toward the
 * helper, walks waypoints when no dialog runs and chooses talk, idle or walk. InflictDamage is the
 * only place that sets the dead flag; from then on FixedUpdate plays the die clip, grows the blood
 * plane and finally strips components and destroys itself. Start must run first, because every
 * facing branch writes to the helper it creates.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class NPC : MonoBehaviour {

	public Animation anim;
	
	public NPC_Animations animations;
	public NPC_Movement movement;
	public NPC_Options options;
	public NPC_Damage damage;
	public NPC_Audio sounds;

	public virtual void Start () {
		// When Engine.HasKey reports the configured key, the NPC is destroyed and none of the
		// setup below runs.
		if(options.destroyNPCIfThisKeyExistsAtStart != string.Empty) {
			if(Engine.HasKey(options.destroyNPCIfThisKeyExistsAtStart) == true) {
				Destroy(gameObject);
				return;
			}
		}
	
		// An empty dialog idle name falls back to the normal idle clip and speed, so the indexing
		// below uses the idle clip for it.
		if(animations.idleDuringDialogs == string.Empty) {
			animations.idleDuringDialogs = animations.idle;
			animations.idleDuringDialogSpeed = animations.idleSpeed;
		}
	
		// Looping clips repeat, while hit and die clamp on their last frame so the pose holds
		// after they finish.
		anim[animations.idle].wrapMode = WrapMode.Loop;
		anim[animations.idleDuringDialogs].wrapMode = WrapMode.Loop;
		anim[animations.walk].wrapMode = WrapMode.Loop;
		anim[animations.talk].wrapMode = WrapMode.Loop;
		anim[animations.hit].wrapMode = WrapMode.ClampForever;
		anim[animations.cower].wrapMode = WrapMode.Loop;
		anim[animations.die].wrapMode = WrapMode.ClampForever;
		
		// Idle, dialog idle and walk share layer 1 and SyncLayer keeps them in step; talk, hit,
		// cower and die sit on higher layers, which legacy Animation favours when blending.
		anim[animations.idle].layer = 1;
		anim[animations.idleDuringDialogs].layer = 1;
		anim[animations.walk].layer = 1;
		anim.SyncLayer(1);
		
		anim[animations.talk].layer = 2;
		anim[animations.hit].layer = 3;
		anim[animations.cower].layer = 4;
		anim[animations.die].layer = 5;
		
		anim[animations.idle].speed = animations.idleSpeed;
		anim[animations.idleDuringDialogs].speed = animations.idleDuringDialogSpeed;
		anim[animations.walk].speed = animations.walkSpeed;
		anim[animations.talk].speed = animations.talkSpeed;
		anim[animations.hit].speed = animations.hitSpeed;
		anim[animations.cower].speed = animations.cowerSpeed;
		anim[animations.die].speed = animations.dieSpeed;
		
		// An override clip already named in options goes on layer 10, above every other layer used
		// here, and holds its final pose.
		if(options.applyOverrideAnimation != string.Empty) {
			anim[options.applyOverrideAnimation].speed = 1f;
			anim[options.applyOverrideAnimation].layer = 10;
			anim[options.applyOverrideAnimation].wrapMode = WrapMode.ClampForever;
			anim.Play(options.applyOverrideAnimation);
		}
		
		// The FMV build destroys the blood plane and keeps the projector; other builds drop the
		// projector and hide the plane until death shows and grows it.
		if(Engine.build == ENGINEBUILD.FMV) {
			if(damage.bloodPlane != null) Destroy(damage.bloodPlane.gameObject);
		} else {
			if(damage.bloodProjector != null) damage.bloodProjector = null;
			if(damage.bloodPlane != null) damage.bloodPlane.renderer.enabled = false;
		}
		
		// The helper is a child that receives the look-at rotations; FixedUpdate lerps the body
		// toward it, so turning never snaps. The start rotation is kept for the idle reset.
		GameObject rotHelp = new GameObject();
		rotHelp.name = "RotationHelper - " + gameObject.name;
		rotHelp.transform.parent = transform;
		rotHelp.transform.position = transform.position;
		rotHelp.transform.rotation = transform.rotation;
		movement.rotHelper = rotHelp.transform;
		movement.startRotation = transform.rotation;
		
		// set up capsule collider here
		if(GetComponent<CapsuleCollider>() != null) {
			// The original capsule size is stored so FixedUpdate can swap in the FMV radius during
			// dialogs and restore it afterwards.
			movement.cc = GetComponent<CapsuleCollider>();
			movement.originalCapsuleColliderRadius = movement.cc.radius;
			movement.originalCCHeight = movement.cc.height;
		}
		
		// Waypoint setup runs only when no rigidbody exists yet and indexes waypoints[0], so the
		// array must be non-empty. shouldUseWayPoints keeps the configured choice while the 0.75 s
		// proximity check toggles useWayPoints, and frozen rotation leaves turning to code.
		if(movement.useWayPoints == true && gameObject.rigidbody == null) {
			movement.shouldUseWayPoints = movement.useWayPoints;
			InvokeRepeating("StopWalkingIfTooCloseToPlayer", 0.75f, 0.75f);
			Rigidbody rb = gameObject.AddComponent<Rigidbody>();
			rb.constraints = RigidbodyConstraints.FreezeRotation;
			// Re-parents the first waypoint's grandparent under the WayPoints object when that
			// object is found, otherwise to the scene root.
			if(movement.waypoints[0].parent.parent != null) {
				if(GameObject.Find("Engine/Core Systems/Actors/WayPoints") != null) movement.waypoints[0].parent.parent = GameObject.Find("Engine/Core Systems/Actors/WayPoints").transform; else movement.waypoints[0].parent.parent = null;
			}
		}
		
		if(damage.customHitBoxBounds != null) damage.customHitBoxBounds.enabled = false;
 	}
 	
	/// <summary>
	/// Runs only with more than one waypoint, a non-null current waypoint and a rigidbody.
	/// </summary>
	public virtual void NPCMove () {
		if(movement.waypoints.Length > 1 && movement.waypoints[movement.currentWaypoint] != null && gameObject.rigidbody != null) {
			// The velocity change is the wanted forward speed minus the current velocity, clamped
			// on X and Z with Y zeroed so gravity is untouched. Example: walkSpeed 1.5 facing +Z
			// with velocity (0, -2, 0.5) gives (0, 0, 1.0), so horizontal speed becomes 1.5.
			Vector3 velocity = transform.forward * movement.walkSpeed - rigidbody.velocity;
			velocity.x = Mathf.Clamp(velocity.x, -10, 10);
			velocity.z = Mathf.Clamp(velocity.z, -10, 10);
			velocity.y = 0;
			rigidbody.AddForce(velocity, ForceMode.VelocityChange);
			// The helper aims at the waypoint with pitch and roll flattened, and the body turns
			// toward it by at most 180 degrees per second.
			movement.rotHelper.LookAt(movement.waypoints[movement.currentWaypoint]);
			Vector3 helperAngles = movement.rotHelper.localEulerAngles;
			helperAngles.x = 0;
			helperAngles.z = 0;
			movement.rotHelper.localEulerAngles = helperAngles;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, movement.rotHelper.rotation, 180 * Time.deltaTime);
			rigidbody.rotation = transform.rotation;
			
			// Within waypointThreshold the route advances and wraps: with three waypoints, index 2
			// goes back to 0.
			if(Vector3.Distance(transform.position, movement.waypoints[movement.currentWaypoint].position) < movement.waypointThreshold) {
				if(movement.currentWaypoint < movement.waypoints.Length-1) movement.currentWaypoint += 1; else movement.currentWaypoint = 0;
			}
		}
	}
	
	public virtual void NPCStop () {
		if(rigidbody != null) {
			// Only a non-kinematic rigidbody is halted. Walk is stopped only once callers' blends
			// have faded its weight below 0.2, so it does not cut off abruptly.
			if(!rigidbody.isKinematic) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
				if(anim[animations.walk].weight < 0.2f) {
					anim.Stop(animations.walk);
				}
			}
		}
	}
	
	public virtual void ApplyOverrideAnimation (string newAnimationName) {
		// The previous override is cleared first so one clip holds layer 10; an empty name only
		// clears it.
		if(options.applyOverrideAnimation != string.Empty) {
			RemoveOverrideAnimation();
		}
		
		if(newAnimationName != string.Empty) {
			options.applyOverrideAnimation = newAnimationName;
			anim[newAnimationName].speed = 1f;
			anim[newAnimationName].layer = 10;
			anim[newAnimationName].wrapMode = WrapMode.ClampForever;
			anim[options.applyOverrideAnimation].enabled = true;
			anim.Play(newAnimationName);
		}
	}
	
	public virtual void RemoveOverrideAnimation () {
		// Zeroing the weight, stopping and disabling the clip releases its clamped pose, and the
		// empty name marks that no override is active.
		if(options.applyOverrideAnimation != string.Empty) {
			anim[options.applyOverrideAnimation].weight = 0;
			anim.Stop(options.applyOverrideAnimation);
			anim[options.applyOverrideAnimation].enabled = false;
			options.applyOverrideAnimation = string.Empty;
		}
	}
	
	public virtual void StopWalkingIfTooCloseToPlayer () {
		// Distance is measured on the XZ plane, so height differences are ignored. Nothing changes
		// while a dialog runs or when waypoints were not configured.
		if(damage.dead == false) {
			if(movement.shouldUseWayPoints == true && Actors.player != null && DialogUI.ended == true) {
				if(Vector2.Distance(new Vector2(Actors.player.position.x, Actors.player.position.z), new Vector2(transform.position.x, transform.position.z)) <= movement.stopWalkingIfPlayerIsWithinProximity) {
					movement.useWayPoints = false;
					movement.lookAtPlayer = true;
				} else {
					movement.useWayPoints = true;
					movement.lookAtPlayer = false;
				}
			}
		}
	}
	
	public virtual void FixedUpdate () {
		if(damage.dead == false) {
			// During dialogs the capsule takes the FMV radius and grows by half the radius
			// difference, e.g. radius 0.5 to 0.3 with height 2 gives height 2.1; after dialogs
			// both originals return.
			if(DialogUI.ended == false && movement.cc != null && movement.cc.radius != movement.fmvCapsuleColliderRadius && movement.cc.height != movement.originalCCHeight + ((movement.originalCapsuleColliderRadius - movement.fmvCapsuleColliderRadius) * 0.5f)) {
				movement.cc.radius = movement.fmvCapsuleColliderRadius;
				movement.cc.height = movement.originalCCHeight + ((movement.originalCapsuleColliderRadius - movement.fmvCapsuleColliderRadius) * 0.5f);
			} else if(DialogUI.ended == true && movement.cc != null && movement.cc.radius != movement.originalCapsuleColliderRadius && movement.cc.height != movement.originalCCHeight) {
				movement.cc.radius = movement.originalCapsuleColliderRadius;
				movement.cc.height = movement.originalCCHeight;
			}
			
			// Facing is a priority chain and the first matching branch wins. Every look branch
			// zeroes local X and Z, so the NPC only yaws.
			if(movement.lookAtPlayer == true || (DialogUI.ended == false && DialogUI.npcShouldTalk == this)) { // lookup at player
				if(DialogUI.talkLookAt != null && DialogUI.talkLookAt != gameObject.transform) movement.rotHelper.LookAt(DialogUI.talkLookAt); else movement.rotHelper.LookAt(Actors.player);
				Vector3 angles = movement.rotHelper.localEulerAngles;
				angles.x = 0;
				angles.z = 0;
				movement.rotHelper.localEulerAngles = angles;
			} else if(DialogUI.ended == false && options.duringCutscenesUseDialogLookAt == true && DialogUI.talkLookAt != null && DialogUI.talkLookAt != gameObject.transform) {
				movement.rotHelper.LookAt(DialogUI.talkLookAt);
				Vector3 angles = movement.rotHelper.localEulerAngles;
				angles.x = 0;
				angles.z = 0;
				movement.rotHelper.localEulerAngles = angles;
			} else if(DialogUI.ended == false && DialogUI.interactionActor == gameObject.transform) { // face lookup npc if they're the one being interacted with
				movement.rotHelper.LookAt(Actors.player);
				Vector3 angles = movement.rotHelper.localEulerAngles;
				angles.x = 0;
				angles.z = 0;
				movement.rotHelper.localEulerAngles = angles;
			} else if(movement.lookAtPlayer == false && movement.lookAtTransform != null && DialogUI.ended == false && DialogUI.npcShouldTalk != this) { // look at lookat object & fixed camera
				movement.rotHelper.LookAt(movement.lookAtTransform);
				Vector3 angles = movement.rotHelper.localEulerAngles;
				angles.x = 0;
				angles.z = 0;
				movement.rotHelper.localEulerAngles = angles;
			} else if(DialogUI.ended == false) {
				Vector3 angles = movement.rotHelper.localEulerAngles;
				angles.x = 0; // maintain rotation
				angles.y = 0; // maintain rotation
				angles.z = 0;
				movement.rotHelper.localEulerAngles = angles;
			} else if(DialogUI.ended == true && movement.useWayPoints == true && MissionThreadUI.showing == false) { // do way point movement
				NPCMove();
			} else { // do idle
				if(movement.lookAtTransform != null && DialogUI.ended == true) {
					movement.rotHelper.LookAt(movement.lookAtTransform);
					Vector3 angles = movement.rotHelper.localEulerAngles;
					angles.x = 0;
					angles.z = 0;
					movement.rotHelper.localEulerAngles = angles;
				} else if(DialogUI.ended == true) {
					movement.rotHelper.rotation = movement.startRotation;
				}
			}
			
			// Time.deltaTime equals the fixed step here; at 0.02 s each step closes 8% of the
			// remaining angle.
			transform.rotation = Quaternion.Lerp(transform.rotation, movement.rotHelper.rotation, Time.deltaTime*4);
			
			// Dialogs and the mission thread stop the NPC, and only the NPC named as speaker plays
			// talk. With neither those nor a mini dialog present, no animation is changed here.
			if(DialogUI.ended == false || MissionThreadUI.showing == true) {
				if(DialogUI.npcShouldTalk == this) {
					anim.CrossFade(animations.talk);
					anim.Blend(animations.cower, 0);
					anim.Blend(animations.walk, 0);
					NPCStop();
				} else {
					anim.CrossFade(animations.idleDuringDialogs);
					anim.Blend(animations.talk, 0);
					anim.Blend(animations.walk, 0);
					NPCStop();
				}
			} else if(MiniDialogUI.com != null) {
				if(MiniDialogUI.com.npcToTalk == this) {
					anim.CrossFade(animations.talk);
					anim.Blend(animations.cower, 0);
					NPCStop();
				} else if(movement.useWayPoints) {
					anim.CrossFade(animations.walk);
					anim.Blend(animations.talk, 0);
				} else {
					anim.CrossFade(animations.idle);
					anim.Blend(animations.talk, 0);
				}
			}
		} else if(damage.dead == true) {
			anim.CrossFade(animations.die);
			anim.Blend(animations.idle, 0);
			// Idle is fully stopped only once its blend weight has fallen below 0.25.
			if(anim[animations.idle].weight < 0.25f) {
				anim.Stop(animations.idle);
			}
			
			if(damage.bloodPlane != null) {
				// Each step moves the plane's scale a fraction of the way toward 2 while its X
				// scale is under 2.
				if(damage.bloodPlane.localScale.x < 2) {
					damage.bloodPlane.renderer.enabled = true;
					damage.bloodPlane.localScale = Vector3.Lerp(damage.bloodPlane.localScale, new Vector3(2, 2, 2), Time.fixedDeltaTime);
				}
			}
			
			// Once the die clip passes one second and optimization entries exist, the listed
			// objects, collider, helper components and Animation are destroyed, then this
			// component, so this method stops running.
			if(damage.permanantCorpseOptimization.Length > 0 && anim[animations.die].time > 1) {
				int i;
				for (i = 0; i < damage.permanantCorpseOptimization.Length; i++) {
					if(damage.permanantCorpseOptimization[i] != null) {
						Destroy(damage.permanantCorpseOptimization[i]);
					}
				}
				
				if(collider != null) {
					Destroy(collider);
				}
				
				if(GetComponent<FMV_CamPoints>() != null) {
					Destroy(GetComponent<FMV_CamPoints>());
				}
				
				if(GetComponent<Alliance>() != null) {
					Destroy(GetComponent<Alliance>());
				}
				
				if(GetComponent<Damager>() != null) {
					Destroy(GetComponent<Damager>());
				}
				
				Destroy(anim);
				Destroy(this);
			}
		}
	}
	
	public virtual void DieWithCritical () {
		// Damage of health plus 100 with critical set; critical zeroes health anyway. The overload
		// without an attacker counts as a kill by anyone else.
		InflictDamage(damage.health + 100, true, true, null);
	}
	
	public virtual void DieWithCritical (Transform attacker) {
		InflictDamage(damage.health + 100, true, true, attacker);
	}
	
	/**
	*  Inflict damage to the npc. if the damage exceeds the health left the npc dies.
	*/
	public virtual void InflictDamage (float theDamage, bool critical, bool stealthHit, Transform attacker) {
		// Hits are ignored while invulnerable or already dead, so death effects fire once.
		if(damage.invulnerable == false && damage.dead == false) {
			damage.health -= theDamage;
			
			// Cowering is checked before a critical hit zeroes health. Example: health 30, cower
			// at 10, damage 25 gives 5, which cowers and then plays hit because 5 is above 0.
			if(damage.health <= damage.cowerWhenHealthReaches) {
				anim.CrossFade(animations.cower);
				damage.isCowering = true;
			}
			
			if(critical == true) {
				damage.health = 0;
			}
			
			if(damage.health <= 0) {
				// Death objects spawn at the NPC's position and rotation; null entries are
				// skipped.
				if(damage.dead == false && damage.createGameObjectsWhenDeadAtTransform.Length > 0) { // create objects only once
					int i;
					for (i = 0; i < damage.createGameObjectsWhenDeadAtTransform.Length; i++) {
						if(damage.createGameObjectsWhenDeadAtTransform[i] != null) {
							GameObject newTrans = (GameObject)Instantiate(damage.createGameObjectsWhenDeadAtTransform[i]);
							newTrans.transform.position = transform.position;
							newTrans.transform.rotation = transform.rotation;
						}
					}
				}
				
				damage.dead = true;
				// Tagging as a corpse and disabling the collider happen before the audio,
				// interaction and PlayerPrefs side effects.
				gameObject.tag = "Corpse";
				anim.CrossFade(animations.die);
				CreateBloodProjector();
				
				if(collider != null) {
					collider.enabled = false;
				}
				
				BattleAudioDie();
				
				if(options.destroyInteractionOnDeath != null) {
					Destroy(options.destroyInteractionOnDeath);
				}
				
				if(options.setPlayerPrefIntsWhenKilled != null && options.setPlayerPrefIntsWhenKilled.Length > 0) {
					int ppi;
					
					for (ppi = 0; ppi < options.setPlayerPrefIntsWhenKilled.Length; ppi++) {
						if(options.setPlayerPrefIntsWhenKilled[ppi] != null) Engine.SetInt(options.setPlayerPrefIntsWhenKilled[ppi].keyToSet, options.setPlayerPrefIntsWhenKilled[ppi].value);
					}
				}
				
				// Only a kill whose attacker is the player's transform spawns the player list; a
				// null attacker falls through to the other list.
				if(attacker != null && attacker == Actors.player) {
					if(damage.createGameObjectsWhenKilledByPlayer != null && damage.createGameObjectsWhenKilledByPlayer.Length > 0) { // killed by player callbacks
						int i1;
						for (i1 = 0; i1 < damage.createGameObjectsWhenKilledByPlayer.Length; i1++) {
							if(damage.createGameObjectsWhenKilledByPlayer[i1] != null) {
								Instantiate(damage.createGameObjectsWhenKilledByPlayer[i1]);
							}
						}
					}
				} else {
					if(damage.createGameObjectsWhenKilledByAnyoneElse != null && damage.createGameObjectsWhenKilledByAnyoneElse.Length > 0) { // killed by anyone other than the player callbacks
						int i2;
						for (i2 = 0; i2 < damage.createGameObjectsWhenKilledByAnyoneElse.Length; i2++) {
							if(damage.createGameObjectsWhenKilledByAnyoneElse[i2] != null) {
								Instantiate(damage.createGameObjectsWhenKilledByAnyoneElse[i2]);
							}
						}
					}
				}
			} else {
				BattleAudioHit();
				anim.CrossFade(animations.hit);
			}
		}
	}
	
	public virtual void BattleAudioHit () {
		if(sounds.battleAudio != null && sounds.hit.Length > 0) {
			// Random.Range with ints excludes the upper bound, so the index is already 0 to
			// Length-1 and the clamp is an extra bound; a null clip plays nothing.
			AudioClip battleClip = sounds.hit[Mathf.Clamp(Random.Range(0, sounds.hit.Length), 0, sounds.hit.Length-1)];
			
			if(battleClip != null) {
				sounds.battleAudio.clip = battleClip;
				sounds.battleAudio.pitch = sounds.pitch;
				sounds.battleAudio.Play();
			}
		}
	}
	
	public virtual void BattleAudioDie () {
		if(sounds.battleAudio != null && sounds.die.Length > 0) {
			AudioClip battleClip = sounds.die[Mathf.Clamp(Random.Range(0, sounds.die.Length), 0, sounds.die.Length-1)];
			
			if(battleClip != null) {
				sounds.battleAudio.clip = battleClip;
				sounds.battleAudio.pitch = sounds.pitch;
				sounds.battleAudio.Play();
			}
		}
	}
	
	public virtual void CreateBloodProjector () {
		if(damage.bloodProjector != null) {
			if(PoolManager.Pools.ContainsKey("BloodPool")) {
				// The projector spawns 5 cm above the NPC; rotating 90 degrees about X turns its
				// forward axis to point down. The BloodPool pool is used when registered,
				// otherwise a plain Instantiate.
				PoolManager.Pools["BloodPool"].Spawn(damage.bloodProjector, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(90, 0, 0));
			} else {
				Instantiate(damage.bloodProjector, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(90, 0, 0));
			}
		}
	}

}
