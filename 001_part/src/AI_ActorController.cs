/*
 * Runs one AI-driven actor. Awake collects the ragdoll bones under boneRoot and snapshots their
 * physics setup. Start wires references, animation layers, difficulty and the spawn-fade
 * materials, and OnSpawned returns a pooled actor to that fresh state. Each physics step,
 * FixedUpdate advances the fade-in, tracks the dominant animation, shows dismemberment, counts
 * down timers and turns zero health into a death pose or ragdoll, then a growing floor blood pool
 * and HandleDeath. TimedFixedUpdate picks stun, flee, idle or Attacking, which scans for the
 * nearest target and then fires or swings. InflictDamage and KilledFromBack lower health; mode and
 * stats.health are the state every part reads.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0618
#pragma warning disable 0168

[System.Serializable]
public partial class AI_ActorController : MonoBehaviour {
    /// <summary>
    /// Key passed to ActorProfiles.Find in Start, and the name handed to the achievement calls and
    /// to ActorStatsUI when this actor's health is shown.
    /// </summary>
    public string actorName="Zombie";
    /// <summary>
    /// Image copied into ActorStatsUI alongside the health values, both for the enemy display in
    /// InflictDamage and the ally display in FixedUpdate.
    /// </summary>
    public Texture2D actorPortrait=null;
    /// <summary>
    /// When true, Start replaces health, maxHealth and both damage values with those of the profile
    /// found under actorName. It runs before the difficulty multipliers, so those multipliers scale
    /// the profile numbers.
    /// </summary>
    public bool useActorProfiles=true;
    /// <summary>
    /// State read by FixedUpdate and TimedFixedUpdate. IDLE runs the stun, flee and attack logic,
    /// HIT plays the hit reaction, and DEAD runs the corpse and floor-blood sequence.
    /// </summary>
    public AIMODE mode;
    public AI_References references;
    public AI_Behaviour behaviour;
    public AI_Attacking attacking;
    public AI_Stats stats;
    public WeaponClass weapon;
    public AI_Anim animations;
    public AI_Controller_Simple_EnemyAudio audioSetup;
    public AICriticalDamage criticalDamage;
    /// <summary>
    /// Holds the spawn fade-in state and the scene keys that decide in Start whether this actor is
    /// removed.
    /// </summary>
    public AI_Spawned spawned;
    /// <summary>
    /// Rewards and side effects applied when the actor dies, mainly through OnPlayerKill and the
    /// tail of InflictDamage.
    /// </summary>
    public AI_OnPlayerKill onKill;
    public AI_AC_Events events;
    /// <summary>
    /// Enables Debug.Log tracing in the spawn, ragdoll and sound paths.
    /// </summary>
    public bool debug= false;
    /// <summary>
    /// Suppresses the waypoint lines drawn in OnDrawGizmosSelected.
    /// </summary>
    public bool hideGizmos= false;
    
    /// <summary>
    /// Set by UseExplosianPhysicsOnDeath and consumed by SetupRigidbodyDeath. InflictDamage clears
    /// it when a hit leaves the actor alive, so only a killing blast throws the ragdoll.
    /// </summary>
    private bool useExplosianForceOnDeath= false;
    /// <summary>
    /// World position used as the origin of the death explosion force.
    /// </summary>
    private Vector3 useExplosianForceOnDeathVector3= Vector3.zero;
    /// <summary>
    /// Scales the base explosion force of 300 applied to each ragdoll part.
    /// </summary>
    private float explosivePhysicsForceMultiplier= 1f;
    /// <summary>
    /// Index of the clip last chosen by the PlayAudioSetupSound coroutine.
    /// </summary>
    private int playAudioRandomizer;
    /// <summary>
    /// While true, PlayAudioSetupSound plays nothing new. It is set only when a sound is played
    /// with the lock flag and is released as soon as the source is found not playing.
    /// </summary>
    private bool audiosourceIsLocked=false;
    
    /// <summary>
    /// Makes sure the TalkShareFix coroutine starts once per conversation. FixedUpdate clears it
    /// when the talk animation is no longer current.
    /// </summary>
    private bool talkShakeFix= false;
    
    /// <summary>
    /// Candidate list for the enemy scan in Attacking, refreshed from Actors on every scan
    /// according to targetNeutralAICs.
    /// </summary>
    private Transform[] cachedEnemyTransforms = new Transform[0];
    
    /// <summary>
    /// Armed whenever Attacking ends with no target, so that the taunt sound plays once when the
    /// next target is acquired.
    /// </summary>
    private bool readyForTaunt= false;
    /// <summary>
    /// Armed while the player is the target, so that the lost-target sound plays once when the
    /// target becomes null.
    /// </summary>
    private bool readyForLostTarget= false;
    
    /// <summary>
    /// Grants the kill rewards. Cash is a random amount between half and all of cashToGivePlayer,
    /// truncated to int: with 100 the float draw lies in 50–100, so 50 to 100 is added. A
    /// NotificationScreen on a new empty GameObject shows the amount.
    /// </summary>
    public virtual void OnPlayerKill () {
        if (onKill.cashToGivePlayer > 0) {
        	GameObject go = new GameObject();
        	NotificationScreen screen = (NotificationScreen)go.AddComponent(typeof(NotificationScreen));
        	// cashToGivePlayer is a float here, so the float overload of Random.Range is used and
        	// its result is truncated by the cast.
        	int amount = (int)Random.Range(onKill.cashToGivePlayer/2, onKill.cashToGivePlayer);
        	screen.notificationType = NOTIFICATION_TYPE.RECEIVEMONEY;
        	screen.notificationArgument = amount.ToString();
            // Cash is stored through PlayerInventory as an ammo type.
            PlayerInventory.AddAmmo((int)PLAYERAMMOTYPE.CASH, amount);
        }
        
        // Each non-null entry is instantiated at the world origin with no rotation, so these
        // prefabs are expected to place themselves.
        if (onKill.createTheseObjectsOnlyIfKilledByPlayer != null && onKill.createTheseObjectsOnlyIfKilledByPlayer.Length > 0) {
            foreach (Transform go in onKill.createTheseObjectsOnlyIfKilledByPlayer) {
                if (go != null) {
                    Object.Instantiate(go, Vector3.zero, Quaternion.identity);
                }
            }
        }
        
        // Records the loot key once. Start destroys the actor whenever this key already exists, so
        // after such a kill the actor no longer appears in that scene.
        if (spawned.useLootSceneKey != string.Empty) {
        	if (!Engine.HasKey(spawned.useLootSceneKey)) {
        		Engine.SetInt(spawned.useLootSceneKey, 1);
        	}
        }
        	
        	
        	
        // Counts this kill in the shared Actors total.
        if (typeof(Actors) != null) { Actors.playerKills++; }
    }
    
    /// <summary>
    /// Editor-only drawing: a red line joins each consecutive pair of waypoints, skipping pairs
    /// with a missing end, and the last point is joined back to the first unless the route reverses
    /// at its end.
    /// </summary>
    public virtual void OnDrawGizmosSelected () {
        Gizmos.color = Color.red;
        if (behaviour.wayPoints.Length>1  && !hideGizmos) {
            for (int index = 0; index < behaviour.wayPoints.Length - 1; index++) {
                if (behaviour.wayPoints[index+1] != null && behaviour.wayPoints[index] != null) {
                    Gizmos.DrawLine(behaviour.wayPoints[index].position, behaviour.wayPoints[index+1].position);
                }   
            }
            
            if (!behaviour.reverseAtEnd && behaviour.wayPoints.Length>1) {
                Gizmos.DrawLine(behaviour.wayPoints[behaviour.wayPoints.Length-1].position, behaviour.wayPoints[0].position);
            }
        }
    }
    /// <summary>
    /// Takes a snapshot of every ragdoll part's Rigidbody, box or capsule collider and
    /// CharacterJoint settings into rigidbodySetup, so SetupRigidbodyDeath can destroy those
    /// components and rebuild them later. Awake calls it once, after it has filled rigidbodyParts.
    /// </summary>
    public virtual void BackupRigidbodySetup () {
        if (references.rigidbodyParts.Length>0) {
        	references.rigidbodySetup = new AI_RBOT[references.rigidbodyParts.Length];
        	// Advances only for non-null parts, so entries stay aligned with the same skipping in
        	// RestoreRigidbodySetup.
        	int newParentIndex = 0;
            
            foreach (Transform tt in references.rigidbodyParts) {
                if (tt != null) {
                	references.rigidbodySetup[newParentIndex] = new AI_RBOT();
                     
                    if (tt.rigidbody) {
                    references.rigidbodySetup[newParentIndex].hasRigidbody=true;
                	// Position is stored as an offset from the actor: a part at (1,2,3) on an
                	// actor at (1,0,0) is kept as (0,2,3). RestoreRigidbodySetup adds it back onto
                	// the actor's position at death time.
                	references.rigidbodySetup[newParentIndex].rigidbodyPosition = tt.rigidbody.position - transform.position;
                	// Rotation is stored with the actor's rotation removed. Restoring multiplies
                	// that rotation back on, so the part keeps the same pose relative to the actor
                	// wherever the actor has turned.
                	references.rigidbodySetup[newParentIndex].rigidbodyRotation = tt.rigidbody.rotation * Quaternion.Inverse(transform.rotation);
                	references.rigidbodySetup[newParentIndex].mass = tt.rigidbody.mass;
                	references.rigidbodySetup[newParentIndex].drag = tt.rigidbody.drag;
                	references.rigidbodySetup[newParentIndex].angularDrag = tt.rigidbody.angularDrag;
                	}
                	
                	
                	
                	// A part can record both a box and a capsule. They share the center field, so
                	// a capsule overwrites a box's center, and RestoreRigidbodySetup rebuilds only
                	// the box in that case.
                	if ((BoxCollider)tt.GetComponent(typeof(BoxCollider)) != null) {
                	    references.rigidbodySetup[newParentIndex].hasBoxCollider=true;
                		BoxCollider bc = (BoxCollider)tt.GetComponent(typeof(BoxCollider));
                		references.rigidbodySetup[newParentIndex].center = bc.center;
                		references.rigidbodySetup[newParentIndex].size = bc.size;
                	}
                	if ((CapsuleCollider)tt.GetComponent(typeof(CapsuleCollider)) != null) {
                	    references.rigidbodySetup[newParentIndex].hasCapsuleCollider=true;
                		CapsuleCollider cc = (CapsuleCollider)tt.GetComponent(typeof(CapsuleCollider));
                		references.rigidbodySetup[newParentIndex].center = cc.center;
                		references.rigidbodySetup[newParentIndex].radius = cc.radius;
                		references.rigidbodySetup[newParentIndex].height = cc.height;
                		references.rigidbodySetup[newParentIndex].direction = cc.direction;
                	}
                	
                	
                	
                	if ((CharacterJoint)tt.GetComponent(typeof(CharacterJoint)) != null) {
                	    references.rigidbodySetup[newParentIndex].hasCharacterJoint=true;
                		CharacterJoint chj = (CharacterJoint)tt.GetComponent(typeof(CharacterJoint));
                		// The connected body is kept as its Transform, because the Rigidbody
                		// itself is destroyed before the restore. RestoreRigidbodySetup reads the
                		// new Rigidbody back from this Transform.
                		references.rigidbodySetup[newParentIndex].connectedBody = chj.connectedBody.transform;
                		references.rigidbodySetup[newParentIndex].swingAxis = chj.swingAxis;
                		references.rigidbodySetup[newParentIndex].lowTwistLimit = chj.lowTwistLimit;
                		references.rigidbodySetup[newParentIndex].highTwistLimit = chj.highTwistLimit;
                		references.rigidbodySetup[newParentIndex].swing1Limit = chj.swing1Limit;
                		references.rigidbodySetup[newParentIndex].swing2Limit = chj.swing2Limit;
                		references.rigidbodySetup[newParentIndex].connectedAnchor = chj.connectedAnchor;
                		// Stops the engine from recalculating the anchor, so the recorded
                		// connectedAnchor stays the value that is rebuilt.
                		chj.autoConfigureConnectedAnchor=false;
                	}
                    
                    newParentIndex++;
                }
            }
        }
    }
    
    /// <summary>
    /// Adds fresh Rigidbody, collider and joint components to each part from the snapshot. It runs
    /// only when the snapshot has exactly one entry per part, and it reads the snapshot in the same
    /// non-null order in which it was written.
    /// </summary>
    public virtual void RestoreRigidbodySetup () {
        if (references.rigidbodyParts.Length>0 && references.rigidbodySetup.Length == references.rigidbodyParts.Length) {
            int newParentIndex = 0;
        
            foreach (Transform tt in references.rigidbodyParts) {
                if (tt != null) {
                	if (references.rigidbodySetup[newParentIndex].hasRigidbody) {
                		Rigidbody rb = (Rigidbody)tt.gameObject.AddComponent(typeof(Rigidbody));
                		// Places the part at the stored offset from the actor's current position,
                		// so the ragdoll appears where the actor died rather than where it stood
                		// in Awake.
                		rb.position = transform.position + references.rigidbodySetup[newParentIndex].rigidbodyPosition;
                		rb.rotation = references.rigidbodySetup[newParentIndex].rigidbodyRotation * transform.rotation;
                		rb.mass = references.rigidbodySetup[newParentIndex].mass;
                		rb.drag = references.rigidbodySetup[newParentIndex].drag;
                		rb.angularDrag = references.rigidbodySetup[newParentIndex].angularDrag;
                	}
                	
                	
                	
                	if (references.rigidbodySetup[newParentIndex].hasBoxCollider) {
                		BoxCollider bc = (BoxCollider)tt.gameObject.AddComponent(typeof(BoxCollider));
                		bc.center = references.rigidbodySetup[newParentIndex].center;
                		bc.size = references.rigidbodySetup[newParentIndex].size;
                	}
                	else if (references.rigidbodySetup[newParentIndex].hasCapsuleCollider) {
                		CapsuleCollider cc = (CapsuleCollider)tt.gameObject.AddComponent(typeof(CapsuleCollider));
                		cc.center = references.rigidbodySetup[newParentIndex].center;
                		cc.radius = references.rigidbodySetup[newParentIndex].radius;
                		cc.height = references.rigidbodySetup[newParentIndex].height;
                		cc.direction = references.rigidbodySetup[newParentIndex].direction;
                	}
                	
                	
                	
                	if (references.rigidbodySetup[newParentIndex].hasCharacterJoint) {
                		CharacterJoint chj = (CharacterJoint)tt.gameObject.AddComponent(typeof(CharacterJoint));
                		// Looks up the Rigidbody that the restore added to the connected part.
                		// Parts earlier in the list already have theirs, and later parts get
                		// theirs further down this same loop.
                		chj.connectedBody = references.rigidbodySetup[newParentIndex].connectedBody.rigidbody;
                		chj.swingAxis = references.rigidbodySetup[newParentIndex].swingAxis;
                		chj.lowTwistLimit = references.rigidbodySetup[newParentIndex].lowTwistLimit;
                		chj.highTwistLimit = references.rigidbodySetup[newParentIndex].highTwistLimit;
                		chj.swing1Limit = references.rigidbodySetup[newParentIndex].swing1Limit;
                		chj.swing2Limit = references.rigidbodySetup[newParentIndex].swing2Limit;
                		// Auto-configure is switched off before the anchor is assigned, so the
                		// assigned value is kept.
                		chj.autoConfigureConnectedAnchor=false;
                		chj.connectedAnchor = references.rigidbodySetup[newParentIndex].connectedAnchor;
                	}
                    
                    newParentIndex++;
                }
            }
        }
    }
    
    /// <summary>
    /// Arms the ragdoll explosion for the next death. Nothing is applied here; SetupRigidbodyDeath
    /// applies the force, and a surviving hit in InflictDamage disarms it.
    /// </summary>
    public virtual void UseExplosianPhysicsOnDeath (Vector3 pos, float forceMultiplier) {
        useExplosianForceOnDeath=true;
        useExplosianForceOnDeathVector3=pos;
        explosivePhysicsForceMultiplier=forceMultiplier;
    }
    
    /// <summary>
    /// Ragdoll death, started once from FixedUpdate. It removes every joint, Rigidbody and Collider
    /// on the parts, waits a frame, rebuilds them from the snapshot as live physics, and hands the
    /// parts to a RigidbodyTimeOut. Then it optionally blows the body apart over three frames.
    /// </summary>
    public virtual IEnumerator SetupRigidbodyDeath () {
        bool dbTrue=true;
        
        if (debug) { Debug.Log("SetupRigidbodyDeath - Part 1"); }
        // The actor's own body is frozen so it cannot move or collide against the ragdoll that
        // replaces it.
        GetComponent<Rigidbody>().isKinematic = true;
                
        int i = 0;
        while(i<references.rigidbodyParts.Length) {
        	// The joint is removed before the Rigidbody, because a CharacterJoint requires the
        	// Rigidbody on its own object.
        	if ((CharacterJoint)references.rigidbodyParts[i].GetComponent(typeof(CharacterJoint)) != null) { Destroy ((CharacterJoint)references.rigidbodyParts[i].GetComponent(typeof(CharacterJoint))); }
        	if ((Rigidbody)references.rigidbodyParts[i].GetComponent(typeof(Rigidbody)) != null) { Destroy ((Rigidbody)references.rigidbodyParts[i].GetComponent(typeof(Rigidbody))); }
    		if ((Collider)references.rigidbodyParts[i].GetComponent(typeof(Collider)) != null) { Destroy ((Collider)references.rigidbodyParts[i].GetComponent(typeof(Collider))); }
    		i++;
    	}
    	
    	// Destroy takes effect only at the end of the frame. Waiting one frame lets the old
    	// components disappear before RestoreRigidbodySetup adds new ones of the same types.
    	yield return 0;
    	
    	if (debug) { Debug.Log("SetupRigidbodyDeath - Part 2"); }
        RestoreRigidbodySetup();
        
        int j = 0;
        // Makes each rebuilt part a dynamic, colliding body that starts at rest and is woken, so
        // it falls from the death pose instead of keeping any earlier motion.
        while (j < references.rigidbodyParts.Length) {
            if (references.rigidbodyParts[j].collider != null) { references.rigidbodyParts[j].collider.enabled = true; }
            if (references.rigidbodyParts[j].rigidbody != null) {
                references.rigidbodyParts[j].rigidbody.isKinematic=false;
                references.rigidbodyParts[j].rigidbody.detectCollisions=true;
                references.rigidbodyParts[j].rigidbody.velocity=Vector3.zero;
                references.rigidbodyParts[j].rigidbody.angularVelocity=Vector3.zero;
        	    references.rigidbodyParts[j].rigidbody.WakeUp();
            }
            j++;
        }
        
        //Add RigidbodyTimeOut
        RigidbodyTimeOut rto = (RigidbodyTimeOut)gameObject.AddComponent(typeof(RigidbodyTimeOut));
        rto.timeOut=5;
        rto.children=references.rigidbodyParts;
        rto.isActive=true;
        
        //add Blood to floor
        if (criticalDamage.currentFloorBlood != null) { criticalDamage.currentFloorBlood.gameObject.AddComponent(typeof(BloodToFloor)); }
    	
    	// In a coroutine, yielding a number only waits one frame, not that many seconds.
    	yield return 5;
    	
    	//Explode Body Outwards
        if (useExplosianForceOnDeath==dbTrue) {
            // The explosion is applied on three consecutive frames. With a multiplier of 2 and an
            // explosiveRigidbodyEffectModifier of 1, each part gets a force of 600 each frame from
            // the recorded origin, with radius 1000 and upward modifier 3.
            int loop = 3;
            while (loop > 0) {
                loop--;
            
                foreach (Transform tt in references.rigidbodyParts) {
                    if (tt != null && tt.rigidbody != null) {
                        tt.rigidbody.AddExplosionForce ((300 * explosivePhysicsForceMultiplier) * criticalDamage.explosiveRigidbodyEffectModifier, useExplosianForceOnDeathVector3, 1000, 3);
                    }
                }
                
                yield return 0;
            }   
        }
        
        // Disarmed afterwards, so a later death without a blast does not reuse the old origin.
        useExplosianForceOnDeath=false;
    }
    
    /// <summary>
    /// Resets a pooled actor for reuse. It clears AI, stun and attack state, hides weapon effects
    /// and floor blood, puts the ragdoll parts back to sleeping kinematic bodies, restores every
    /// bone's local pose, resets mode, tag, health and idle animation, starts the transparent
    /// fade-in and plays the spawn sound.
    /// </summary>
    public virtual void OnSpawned () {  
        if (debug) { Debug.Log("OnSpawned AI_ActorController!"); }
		readyForLostTarget = false;
        readyForTaunt = false;
    	behaviour.stunned=false;
        behaviour.stunnedCountdown=0;
        
        // Aligns the aim helper with the body, so FireWeapon's one-degree facing check starts from
        // a matching rotation.
        references.rotHelper.rotation = transform.rotation;
        
        if (references.acc != null) { references.acc.Start(); }
        
        // Drops any target from a previous life, so Attacking starts from a clean scan.
        attacking.target=null;
        attacking.targetDamager=null;
        attacking.alarmFlag=false;
        behaviour.attacking=false;
        
        behaviour.dead=false;
        // Shows the weapon again; the comment in the code marks this as part of the reset.
        if (references.weaponRenderer != null) { references.weaponRenderer.gameObject.SetActive(true); } // reset!
        
        if (weapon.muzzleObjects.Length > 0) {
            foreach (GameObject go in weapon.muzzleObjects) {
                if (go != null) { go.SetActive(false); }
            }
        }
        if (weapon.particleSystem != null) {
            weapon.particleSystem.Stop();
            if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
        }
        
        // Floor blood returns to fully transparent, zero width and inactive. The DEAD branch of
        // FixedUpdate grows it back from this state.
        if (criticalDamage.floorBlood != null && criticalDamage.floorBlood.renderer != null) { 
            criticalDamage.floorBlood.renderer.material.color = new Color(criticalDamage.floorBlood.renderer.material.color.r, criticalDamage.floorBlood.renderer.material.color.g, criticalDamage.floorBlood.renderer.material.color.b, 0);
            criticalDamage.floorBlood.localScale = new Vector3(0, 1, 0); 
            criticalDamage.floorBlood.gameObject.SetActive(false); 
        }
        
        if (criticalDamage.floorBlood2 != null && criticalDamage.floorBlood2.renderer != null) { 
            criticalDamage.floorBlood2.renderer.material.color = new Color(criticalDamage.floorBlood2.renderer.material.color.r, criticalDamage.floorBlood2.renderer.material.color.g, criticalDamage.floorBlood2.renderer.material.color.b, 0);
            criticalDamage.floorBlood2.localScale = new Vector3(0, 1, 0); 
            criticalDamage.floorBlood2.gameObject.SetActive(false); 
        }
        
        references.rigidbodyActivated=false;
        
        // Velocity is cleared only on a dynamic body.
        if (!GetComponent<Rigidbody>().isKinematic) {
            GetComponent<Rigidbody>().velocity=Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
        }
        
        // Each ragdoll part is stopped while still dynamic, then made kinematic, non-colliding and
        // asleep, which matches what Awake did before the first life.
        foreach (Transform tt in references.rigidbodyParts) {
        	if (tt.collider != null) { tt.collider.enabled = false; }
        	if (tt.rigidbody != null) {
        	    if (!tt.rigidbody.isKinematic) {
        	    tt.rigidbody.velocity = Vector3.zero;
        	    tt.rigidbody.angularVelocity = Vector3.zero;
        	    }
        	    
        	    tt.rigidbody.isKinematic = true;
            	tt.rigidbody.detectCollisions = false;
            	tt.rigidbody.useGravity=true;
            	tt.rigidbody.Sleep();
            }
        }
        
        //reset Hit AC!
        if (references.acc != null) { 
            // The character controller is started near the top of this method and stopped here.
            // The comment in the code calls this resetting hit handling.
            references.acc.Stop();
        }
        
        //reset transforms!
        if (references.transformRebuilder != null && references.transformRebuilder.Length > 0) {
            // Puts every bone back to the local position, rotation and scale recorded in Awake.
            // This undoes ragdoll movement and the tiny scale given to severed limbs.
            foreach (AI_TR tr in references.transformRebuilder) {
                if (tr != null && tr.t != null) {
                    tr.t.localPosition = tr.localPosition;
                    tr.t.localRotation = tr.localRotation;
                    tr.t.localScale = tr.localScale;
                }
            }
        }
        
        mode=AIMODE.IDLE;
        // HandleDeath sets the tag to Corpse and disables the component, so both are undone here.
        gameObject.tag="Actors";
        enabled=true;
        
        stats.health=stats.maxHealth;
        if (references.anim != null) {
            references.anim.enabled=true;
            references.anim.Stop();
            // Requires the idle clip to exist on the Animation.
            references.anim.Play(animations.idle);
        }
        
        //Respawn with fade in
        if (Engine.options.shaders != ENGINELEVEL.LOW) {
        	spawned.wasSpawned=true;
        	spawned.countdown=1;
        	spawned.time=1;
        	spawned.opacity=0;
        
        	if (spawned.meshes != null && spawned.meshes.Length > 0) {
        	    foreach (AI_SpawnedMeshes sm in spawned.meshes) {
        	        if (sm != null && sm.theRenderer != null) {
        	            // Swaps in the transparent shader chosen in SetupSpawnedArray and sets
        	            // alpha to 0, which creates a per-renderer material instance.
        	            // RestoreFadeInShaders later destroys that instance.
        	            sm.theRenderer.material.shader = sm.transparentShader;
                        sm.theRenderer.material.color = new Color(sm.theRenderer.material.color.r, sm.theRenderer.material.color.g, sm.theRenderer.material.color.b, 0);    
        	        }
        	    }
        	}
        }
        
        
        PlayAudioSetupSound(audioSetup.spawned);
        
        if (references.miniMapRenderer != null) {
            references.miniMapRenderer.enabled=true;
        }
        
        // Re-arms the one-time event triggers and clears the dismemberment flags, so
        // CriticalDamage hides the stumps on its next step.
        events.playerHasBeenDetectedForTheFirstTime=false;
        events.playerHasAttackedForTheFirstTime=false;
        events.wasHitTheFirstTime=false;
        criticalDamage.rightLimbGone=false;
        criticalDamage.leftLimbGone=false;
        criticalDamage.headGone=false;
    }
    
    /// <summary>
    /// Runs before Start and OnSpawned, so the bone lists and physics snapshot exist before
    /// anything resets or ragdolls the actor. It does work only when a boneRoot is set and no parts
    /// were assigned by hand.
    /// </summary>
    public virtual void Awake () {
        references.rigidbodyActivated=false;
        
        if (references.boneRoot != null && references.rigidbodyParts.Length == 0) {
            UnityScript.Lang.Array ts = new UnityScript.Lang.Array();
            ts.Clear();
            UnityScript.Lang.Array ns = new UnityScript.Lang.Array();
            ns.Clear();
            UnityScript.Lang.Array rs = new UnityScript.Lang.Array();
            rs.Clear();
            
            // GetComponentsInChildren includes boneRoot itself, so the root bone is sorted and
            // recorded like any other.
            Component[] transforms = references.boneRoot.gameObject.GetComponentsInChildren(typeof(Transform));
            foreach (Transform t in transforms) {
                // Bones with a Rigidbody or Collider become ragdoll parts. They are made kinematic
                // with collisions and colliders off, so they do not disturb the living actor's
                // movement until death.
                if (t.GetComponent(typeof(Rigidbody)) != null || t.GetComponent(typeof(Collider)) != null) {
                    ts.Add(t);
                    if (t.GetComponent(typeof(Rigidbody)) != null) { 
                        t.rigidbody.isKinematic=true;
                        t.rigidbody.detectCollisions=false;
                    }
                    if (t.GetComponent(typeof(Collider)) != null) { t.collider.enabled=false; }
                }
                else {
                    // Every remaining bone becomes a biped part.
                    ns.Add(t);
                }
                
                // Every bone, with or without physics, is recorded with its local pose for
                // OnSpawned to restore.
                if (t != null) {
                    AI_TR tt = new AI_TR();
                    tt.t = t;
                    tt.localPosition = t.localPosition;
                    tt.localRotation = t.localRotation;
                    tt.localScale = t.localScale;
                    rs.Add(tt);
                }
            }
            
            // Each array is assigned only when it has entries, so an empty result leaves the
            // existing arrays unchanged.
            if (ts.length > 0) { references.rigidbodyParts = (Transform[])ts.ToBuiltin(typeof(Transform)); }
            if (ns.length > 0) { references.bipedParts = (Transform[])ns.ToBuiltin(typeof(Transform)); }
            if (rs.length > 0) { references.transformRebuilder = (AI_TR[])rs.ToBuiltin(typeof(AI_TR)); }
            
            // Taken while the ragdoll is still in its authored state, before any death has
            // modified it.
            BackupRigidbodySetup();
        }
    }
    
    /// <summary>
    /// One-time setup. It may destroy the actor based on scene keys, detects object pools, finds
    /// the speech source, Animation, player and shared components, configures animation layers,
    /// hides floor blood, builds the fade-in list, then applies actor profiles, difficulty and the
    /// salvage doubler to stats and rewards.
    /// </summary>
    public virtual void Start () {
    	//Setup Proximity from Scene if necessary!
        if (Scene.comp != null && attacking.useSceneDetectionDistances == true) { attacking.proximity = Scene.comp.actorDistances.actorDetectionDistance; }
        
        //First, look for attached looting container! Destroy if, in order to work!
        if (spawned.useLootSceneKey != string.Empty) {
        	// Destroy is deferred, so the rest of Start still runs on this frame even when the
        	// actor is removed here.
        	if (Engine.HasKey(spawned.useLootSceneKey)) {
        		Destroy(gameObject);
        	}
        }
        
        //Delete if key does NOT exist
        if (spawned.deleteIfKeysDoNotExist.Length > 0) {
    	    // The actor is removed if any non-empty key in this list is missing.
    	    foreach (string theKey in spawned.deleteIfKeysDoNotExist) {
    	        if (theKey != string.Empty && !Engine.HasKey(theKey)) {
    	            Destroy(gameObject);
    	        }
    	    }
    	}
        
        //Delete if key DOES exist
        if (spawned.deleteIfKeysExist.Length > 0) {
    	    // The actor is removed if any non-empty key in this list is present.
    	    foreach (string theKey in spawned.deleteIfKeysExist) {
    	        if (theKey != string.Empty && Engine.HasKey(theKey) == true) {
    	            Destroy(gameObject);
    	        }
    	    }
    	}
        
        //Setup Pool Availability
        if (PathologicalGames.PoolManager.Pools.ContainsKey ("BloodPool")) { references.bloodPoolFound = true; }
        else { references.bloodPoolFound = false; }
        
        if (PathologicalGames.PoolManager.Pools.ContainsKey ("LimbsPool")) { references.limbsPoolFound = true; }
        else { references.limbsPoolFound = false; }
        
        if (PathologicalGames.PoolManager.Pools.ContainsKey ("AmmoPool")) { references.ammoPoolFound = true; }
        else { references.ammoPoolFound = false; }
        
        //Setup Audio!
        if (audioSetup.isActive && audioSetup.useThisAudioSource == null) {
            // Only direct children are searched, and the last child with this exact name and an
            // AudioSource wins.
            foreach (Transform t in transform) {
                if (t != null && t.name == "AudioSource - Speech" && (AudioSource)t.GetComponent(typeof(AudioSource)) != null) {
                    audioSetup.useThisAudioSource = (AudioSource)t.GetComponent(typeof(AudioSource));
                }
            }
        }
        
        //Make sure these are at idle awesomeness!
        behaviour.stunned=false;
        behaviour.stunnedCountdown=0;
        
        //Full build uses the Blood Projector instead of the floor blood
        if (Engine.build == ENGINEBUILD.FULL) {
            if (criticalDamage.floorBlood != null) { Destroy(criticalDamage.floorBlood.gameObject); }
            if (criticalDamage.floorBlood2 != null) { Destroy(criticalDamage.floorBlood2.gameObject); }
        }
        
        //Else don't use the Blood Projector!
        else if (criticalDamage.bloodProjector != null) {
            criticalDamage.bloodProjector = null;
        }
        
        //cache handy self components! (for backwards compatibility ONLY since GetComponent now acts as a kind of cache!)
        if ((NavigationAI)GetComponent(typeof(NavigationAI)) != null) { references.nai = (NavigationAI)GetComponent(typeof(NavigationAI)); }
        // The respawner stays disabled during life. HandleDeath enables it with fadeOut set.
        if ((AI_Respawner)GetComponent(typeof(AI_Respawner)) != null) { 
            references.air = (AI_Respawner)GetComponent(typeof(AI_Respawner));
            references.air.enabled=false;
        }
        if ((Alliance)GetComponent(typeof(Alliance)) != null) { references.alliance = (Alliance)GetComponent(typeof(Alliance)); }
        if ((FMV_CamPoints)GetComponent(typeof(FMV_CamPoints)) != null) { references.fmvCamPoints = (FMV_CamPoints)GetComponent(typeof(FMV_CamPoints)); } //if attached can be used as FMV cam points!
        if ((ActorCharacterController)GetComponent(typeof(ActorCharacterController)) != null) { references.acc = (ActorCharacterController)GetComponent(typeof(ActorCharacterController)); }
        
        //cache stream emitters!
        if (criticalDamage.rightLimbStream != null && (ParticleEmitter)criticalDamage.rightLimbStream.GetComponent(typeof(ParticleEmitter)) != null) { criticalDamage.rightLimbStreamEmitter = (ParticleEmitter)criticalDamage.rightLimbStream.GetComponent(typeof(ParticleEmitter)); }
        if (criticalDamage.leftLimbStream != null && (ParticleEmitter)criticalDamage.leftLimbStream.GetComponent(typeof(ParticleEmitter)) != null) { criticalDamage.leftLimbStreamEmitter = (ParticleEmitter)criticalDamage.leftLimbStream.GetComponent(typeof(ParticleEmitter)); }
        if (criticalDamage.headStream != null && (ParticleEmitter)criticalDamage.headStream.GetComponent(typeof(ParticleEmitter)) != null) { criticalDamage.headStreamEmitter = (ParticleEmitter)criticalDamage.headStream.GetComponent(typeof(ParticleEmitter)); }
        
        //set the player!
        if (GameObject.Find("Player") != null) { references.thePlayer = GameObject.Find("Player").transform; }
        
        //find anim if necessary
        if (references.anim == null) { // MODEL MUST BE ON TOP OR ANIMATION WON'T BE FOUND WITH THIS SCRIPT!
            // Only direct children are searched, and the last match wins.
            foreach (Transform t in transform) {
                if (t != null && (Animation)t.GetComponent(typeof(Animation)) != null) {
                    references.anim = (Animation)t.GetComponent(typeof(Animation));
                }
            }
        }
        
        //move AWAY from Parent Container Gizmo!
        if (behaviour.wayPointParent != null) { 
            if (typeof(Actors) != null && Actors.WayPoints != null) { behaviour.wayPointParent.parent = Actors.WayPoints; }
            else { behaviour.wayPointParent.parent = null; }
        }
        
        //hide muzzle flashes!
        if (weapon.muzzleObjects.Length > 0) {
            foreach (GameObject go in weapon.muzzleObjects) {
                if (go != null) { go.SetActive(false); }
            }
        }
        if (weapon.particleSystem != null) {
            weapon.particleSystem.Stop();
            if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
        }
        
        //find enemyspeech component if necessary
        if (GameObject.Find("EnemySpeech") != null && (EnemySpeech)GameObject.Find("EnemySpeech").GetComponent(typeof(EnemySpeech)) != null) { audioSetup.enemySpeech = (EnemySpeech)GameObject.Find("EnemySpeech").GetComponent(typeof(EnemySpeech)); }
        
        //Setup A.I. - Animation stuff
        behaviour.fleeAfterAttackingCounter=0; //reset always!
        animations.currentDead=animations.dead; //sets default! IGNORE Randomize at start!
        
        // From here references.anim and the clips idle, walk, run, hit, talk, dead, deadHead and
        // the three limb clips must exist, because they are indexed without checks. The point-gun,
        // attack and stunned clips are checked first.
        references.anim.wrapMode = WrapMode.Loop;
        references.anim[animations.idle].layer = 1;
        references.anim[animations.idle].speed = animations.animationIdleSpeed * 1;
        references.anim[animations.walk].layer = 1;
        references.anim[animations.walk].speed = animations.animationWalkSpeed * 1;
        references.anim[animations.run].layer = 1;
        references.anim[animations.run].speed = animations.animationRunSpeed * 1;
        // Locomotion clips share layer 1 and are synced, so walk and run stay in step while
        // blending between them.
        references.anim.SyncLayer(1);
        
        // With the legacy Animation component, a higher layer takes weight before lower ones. Hit
        // at 10 and talk at 20 override locomotion, death at 99 overrides those, and the
        // severed-limb loops at 100–102 sit above death so the stumps keep animating on a corpse.
        references.anim[animations.hit].layer = 10;
        references.anim[animations.hit].speed = animations.animationHitSpeed;
        references.anim[animations.hit].wrapMode = WrapMode.Once;
        
        references.anim[animations.talk].layer = 20;
        references.anim[animations.talk].wrapMode = WrapMode.Loop;
        references.anim[animations.talk].speed = animations.animationTalkSpeed;
        
        references.anim[animations.dead].layer = 99;
        references.anim[animations.dead].speed = 0.8f;
        // ClampForever holds the last frame, so the corpse stays in its final pose.
        references.anim[animations.dead].wrapMode = WrapMode.ClampForever;
        
        references.anim[animations.deadHead].layer = 99;
        references.anim[animations.deadHead].speed = 0.8f;
        references.anim[animations.deadHead].wrapMode = WrapMode.ClampForever;
        
        references.anim[animations.rightLimbGone].layer = 100;
        references.anim[animations.rightLimbGone].wrapMode = WrapMode.Loop;
        
        references.anim[animations.leftLimbGone].layer = 101;
        references.anim[animations.leftLimbGone].wrapMode = WrapMode.Loop;
        
        references.anim[animations.headGone].layer = 102;
        references.anim[animations.headGone].wrapMode = WrapMode.Loop;
        
        // The point-gun clips on layers 6–8 sit above locomotion but below hit, so a hit reaction
        // overrides aiming.
        if (references.anim[animations.pointGunIdle] != null) { references.anim[animations.pointGunIdle].layer = 6; }
        if (references.anim[animations.pointGunWalk] != null) { references.anim[animations.pointGunWalk].layer = 7; }
        if (references.anim[animations.pointGunRun] != null) { references.anim[animations.pointGunRun].layer = 8; }
        
        if (animations.attacks.Length > 0) {
            foreach (string attack in animations.attacks) {
                if (references.anim[attack] != null) {
                    references.anim[attack].speed = animations.animationMeleeAttackSpeed;
                    // Melee attacks share layer 8 and hold their last frame. BackToIdle blends
                    // them to zero and stops the Animation.
                    references.anim[attack].layer = 8;
                    references.anim[attack].wrapMode = WrapMode.ClampForever;
                }
            }
        }
        
        if (references.anim[animations.stunned] != null) { 
            references.anim[animations.stunned].layer = 9;
            references.anim[animations.stunned].wrapMode = WrapMode.Loop;
        }
        
        //Setup Floor Blood
        if (criticalDamage.floorBlood != null && criticalDamage.floorBlood.renderer != null) { 
            criticalDamage.floorBlood.renderer.material.color = new Color(criticalDamage.floorBlood.renderer.material.color.r, criticalDamage.floorBlood.renderer.material.color.g, criticalDamage.floorBlood.renderer.material.color.b, 0);
            criticalDamage.floorBlood.localScale = new Vector3(0, 1, 0); 
            criticalDamage.floorBlood.gameObject.SetActive(false); 
        }
        
        if (criticalDamage.floorBlood2 != null && criticalDamage.floorBlood2.renderer != null) { 
            criticalDamage.floorBlood2.renderer.material.color = new Color(criticalDamage.floorBlood2.renderer.material.color.r, criticalDamage.floorBlood2.renderer.material.color.g, criticalDamage.floorBlood2.renderer.material.color.b, 0);
            criticalDamage.floorBlood2.localScale = new Vector3(0, 1, 0); 
            criticalDamage.floorBlood2.gameObject.SetActive(false); 
        }
        
        //Setup A.I. - Spawned MESH array!
        SetupSpawnedArray();
        
        
        
        //Setup Preferred Target
        if (attacking.findAttackThisTargetFirst != string.Empty && GameObject.Find(attacking.findAttackThisTargetFirst) != null) { attacking.attackThisTargetFirst = GameObject.Find(attacking.findAttackThisTargetFirst).transform; }
        
        //actor profiles
        if (useActorProfiles == true) {
            // Profile values replace health, maxHealth, stats.damage and weapon.damage.
            ActorProfile actorp = ActorProfiles.Find(actorName);
            if (actorp != null) {
                stats.health = actorp.health;
                stats.maxHealth = actorp.maxHealth;
                stats.damage = actorp.damage;
                weapon.damage = actorp.damage;
            }
        }
        
        //Setup Difficulty
        if (Engine.HasKey("Difficulty")) {
            int tempDifficulty = Engine.GetInt("Difficulty");
            if (tempDifficulty == 1) { //courage
                stats.maxHealth *= 1.75f;
                stats.health *= 1.75f;
                stats.damage *= 1.75f;
                weapon.damage *= 1.75f;
                // Example: a cash reward of 40 becomes 50 on difficulty 1 and 60 on difficulty 2.
                onKill.cashToGivePlayer = Mathf.Round(onKill.cashToGivePlayer * 1.25f);
                onKill.xpToGivePlayer = Mathf.Round(onKill.xpToGivePlayer * 1.25f);
            }
            else if (tempDifficulty == 2) { // Daredevil
                stats.maxHealth *= 2.5f;
                stats.health *= 2.5f;
                stats.damage *= 2.5f;
                weapon.damage *= 2.5f;
                onKill.cashToGivePlayer = Mathf.Round(onKill.cashToGivePlayer * 1.5f);
                onKill.xpToGivePlayer = Mathf.Round(onKill.xpToGivePlayer * 1.5f);
            }
        }
        
        //check for Double Salvage
        if (Engine.HasSalvageDoubler() == true) { onKill.cashToGivePlayer = onKill.cashToGivePlayer * 2; }
        
        //Show Minimap Renderer (if any)
        if (references.miniMapRenderer != null) {
            references.miniMapRenderer.enabled=true;
        }
        
        
        //Setup Events
        events.playerHasBeenDetectedForTheFirstTime=false;
        events.playerHasAttackedForTheFirstTime=false;
        
        //Enable Precise Continuous Collision Detection!
        if (Engine.build == ENGINEBUILD.FULL) { GetComponent<Rigidbody>().collisionDetectionMode=CollisionDetectionMode.ContinuousDynamic; }
        
        //hide custom hit box bounds if any!
        if (references.customHitBoxBounds != null) { references.customHitBoxBounds.enabled=false; }
    }
    
    /// <summary>
    /// Collects every Renderer in the actor's hierarchy except particle renderers into
    /// references.renderers and spawned.meshes. For each, it records the original material and
    /// shader, a transparent shader for fading and the highest opacity the fade may reach.
    /// </summary>
    public virtual void SetupSpawnedArray () {
        UnityScript.Lang.Array rendererList = new UnityScript.Lang.Array();
        rendererList.Clear();
        Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
    
        foreach (Transform tr in transforms) {
            // Particle renderers are excluded from the list.
            if ((Renderer)tr.GetComponent(typeof(Renderer)) != null && (ParticleRenderer)tr.GetComponent(typeof(ParticleRenderer)) == null) {
                rendererList.Add((Renderer)tr.GetComponent(typeof(Renderer)));
            }
        }
        
        if (rendererList.length > 0) {
            references.renderers = (Renderer[])rendererList.ToBuiltin(typeof(Renderer));
            spawned.meshes = new AI_SpawnedMeshes[rendererList.length];
       
            int index = 0;
            foreach (Renderer r in references.renderers) {
                if (r != null) {
                    // A null renderer leaves its slot null while index still advances, so slots
                    // stay aligned with references.renderers. RespawnFadeIn and
                    // RestoreFadeInShaders skip null slots.
                    spawned.meshes[index] = new AI_SpawnedMeshes();
                    spawned.meshes[index].theRenderer = r;
                    spawned.meshes[index].originalMaterial = r.sharedMaterial;
                    spawned.meshes[index].originalShader = r.sharedMaterial.shader;
                
                    // Skinned meshes at STANDARD or HIGH get the Transparent/Diffuse shader. All
                    // other renderers, and any renderer at LOW, get the mobile vertex-color
                    // transparent shader.
                    if ((Engine.options.shaders == ENGINELEVEL.STANDARD || Engine.options.shaders == ENGINELEVEL.HIGH) && spawned.meshes[index].theRenderer.gameObject.GetComponent(typeof(SkinnedMeshRenderer)) != null) {
                        spawned.meshes[index].transparentShader = Shader.Find("Transparent/Diffuse");
                    }
                    else {
                        spawned.meshes[index].transparentShader = Shader.Find("Mobile/Transparent/Vertex Color");
                    }
                
                    // A RespawnMatHelper caps the fade opacity per shader level. Without one, the
                    // fade reaches full opacity 1.
                    if (spawned.meshes[index].theRenderer.gameObject.GetComponent(typeof(RespawnMatHelper)) != null) {
                        RespawnMatHelper rmh = (RespawnMatHelper)spawned.meshes[index].theRenderer.gameObject.GetComponent(typeof(RespawnMatHelper));
                        if (Engine.options.shaders == ENGINELEVEL.LOW) {
                            spawned.meshes[index].maxOpacity = rmh.maxOpacityLow;
                        }
                        else if (Engine.options.shaders == ENGINELEVEL.STANDARD) {
                            spawned.meshes[index].maxOpacity = rmh.maxOpacityStandard;
                        }
                        else if (Engine.options.shaders == ENGINELEVEL.HIGH) {
                            spawned.meshes[index].maxOpacity = rmh.maxOpacityHigh;
                        }
                    }
                    else {
                        spawned.meshes[index].maxOpacity = 1;
                    }
                }
                
                index++;
            }
        }
    }
    
    /// <summary>
    /// Sets animations.current to the name of the enabled state with the greatest weight, skipping
    /// ignoreAnimationWhenCalculatingWeights. Starting from -1 lets a zero-weight enabled state
    /// still qualify, ties keep the first state found, and with nothing enabled the previous name
    /// stays.
    /// </summary>
    public virtual void GetCurrentAnimation () {
        if (references.anim != null) {
        	animations.bestWeight=-1;
        	foreach (AnimationState state in references.anim) {
        		if (state.enabled && state.weight > animations.bestWeight && state.name != animations.ignoreAnimationWhenCalculatingWeights) {
        			animations.bestWeight = state.weight;
        			animations.current = state.name;
        		}
        	}
        	
            // isMeleeAttacking is recalculated only when attack clips are configured; otherwise it
            // keeps its last value.
            if (animations.attacks != null && animations.attacks.Length > 0) {
                attacking.isMeleeAttacking=false; //assume false unless otherwise!
                foreach (string str in animations.attacks) {
                    if (animations.current == str) {
                        attacking.isMeleeAttacking=true;
                    }
                }   
            }     
        }
    }
    
    /// <summary>
    /// Stealth kill from behind. Health is set to zero first, so every dead-only step below runs.
    /// The player receives double XP and the OnPlayerKill rewards. A random death pose is chosen,
    /// gore is spawned, and one same-alliance witness within 50 units turns the whole alliance
    /// hostile.
    /// </summary>
    public virtual void KilledFromBack () {
        bool dbTrue= true;
        
        stats.health=0;
        
        //List to Achievements Controller
        if (stats.health <= 0 && references.alliance != null && GlobalAchievements.com != null) { GlobalAchievements.ProcessAchievementsEnemyUnitKilledLogic(actorName, true, references.alliance.status, true); }
        
        //create optional objects
        if (stats.health <= 0 && onKill.createTheseObjects.Length > 0) {
            foreach (GameObject go in onKill.createTheseObjects) {
                if (go != null) {
                    Object.Instantiate(go);
                }
            }
        }
        
        //find and delete objects
        if (stats.health <= 0 && onKill.findAndDestroyTheseObjects.Length > 0) {
            foreach (string str in onKill.findAndDestroyTheseObjects) {
                if (GameObject.Find(str) != null) {
                    GameObject go = GameObject.Find(str);
                    if (go != null) {
                        Destroy(go);
                    }
                }
            }
        }
        
        //Hide muzzle flashes!
        if (weapon.muzzleObjects.Length > 0 && weapon.muzzleObjects[0] != null && weapon.muzzleObjects[0].activeSelf) {
            foreach (GameObject go in weapon.muzzleObjects) {
                if (go != null) { go.SetActive(false); }
            }
        }
        if (weapon.particleSystem != null) {
            weapon.particleSystem.Stop();
            if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
        }
            
        // Twice the normal XP for this kill.
        XP.Gain(onKill.xpToGivePlayer*2); // given twice as much!
        
        if (typeof(Adrenaline) != null) { Adrenaline.Setup(); }
        
        // The int overload of Random.Range excludes its maximum, so this yields 1 or 2 and the
        // clamp leaves it unchanged. A 1 selects the head death pose with the first floor blood,
        // and a 2 selects the regular death pose with the second.
        criticalDamage.animationRandomizer = Mathf.Clamp(Random.Range(1, 3), 1, 2);
        
        if (criticalDamage.animationRandomizer == 1) {
            animations.currentDead=animations.deadHead; //sets default! IGNORE Randomize at start!
            references.anim.CrossFade(animations.deadHead);
            criticalDamage.currentFloorBlood = criticalDamage.floorBlood;
        }
        else {
            animations.currentDead=animations.dead; //sets default! IGNORE Randomize at start!
            references.anim.CrossFade(animations.dead);
            criticalDamage.currentFloorBlood = criticalDamage.floorBlood2;
        }
        
        stats.health=0;
        mode=AIMODE.DEAD;
        
        if (Engine.options != null && Engine.options.useGore == dbTrue) {
            CreateBloodProjector();
            if (references.bloodPoolFound) {
        	    // Stealth gore is spawned at the chest position, pooled when BloodPool exists.
        	    PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.stealthKillGore, criticalDamage.stealthKillChest.position, transform.rotation);
        	}
        	else {
        	    Transform temp = (Transform)Object.Instantiate(criticalDamage.stealthKillGore, criticalDamage.stealthKillChest.position, transform.rotation);
        	}
        }
        
        // Called regardless of who dealt the blow; this method itself has no check on the killer.
        OnPlayerKill();

        //set playerprefints on close
        if (onKill.setPlayerPrefIntOnKill != null && onKill.setPlayerPrefIntOnKill.Length > 0) {
            foreach (PlayerPrefIntSetup pp in onKill.setPlayerPrefIntOnKill) {
                if (pp != null && pp.key != string.Empty) {
                    Engine.SetInt(pp.key, pp.value);
                }
            }
        }
        
        //send messages
        if (onKill.sendMessages != null && onKill.sendMessages.Length > 0) {
            foreach (AIC_SendMessageOnKill pp in onKill.sendMessages) {
                if (pp != null && pp.goToFind != string.Empty && pp.functionName != string.Empty && GameObject.Find(pp.goToFind) != null) {
                    GameObject.Find(pp.goToFind).SendMessage(pp.functionName, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        
        //alert actors who saws crazy out of nowhere killing!
        if (typeof(Actors) != null && Actors.enemyAndNeutralAICs.Length > 0) {
            // The first same-alliance actor, other than this one, that can detect this actor and
            // stands strictly closer than 50 units sets the alliance status to 0. The method then
            // ends, so the minimap step below runs only when no witness was found.
            foreach (AI_ActorController t in Actors.enemyAndNeutralAICs) {
                if (t != null 
                    && t.references.alliance.alliance == references.alliance.alliance 
                    && t != this
                    && Actors.CanDetectTarget(transform, t.transform) == true
                    && !(Vector3.Distance(transform.position, t.transform.position) >= 50) //make it 50 meters so it can only attack within 50 meters of distance of the actor that "saw" the unit die from the back!
                ) { 
                    Debug.Log("AI_ACTORCONTROLLER: An actor of the same alliance saw the player kill someone from the back! ( The Actor who saw was: " + t.gameObject.name + " )");
                    if (typeof(Alliances) != null) { Alliances.SetAllianceStatus(references.alliance.alliance, 0); } //SET ALL unit of the alliance to the player to ENEMY status!
                    return; //CLOSE THIS, not needed!
                }
            }
        }
        
        if (references.miniMapRenderer != null) {
            references.miniMapRenderer.enabled=false;
        }
    }
    
    /// <summary>
    /// Shows the dazed effect at once, then after a quarter second sets stunned with the given
    /// duration. FixedUpdate counts the duration down, and TimedFixedUpdate plays the stunned loop
    /// until it reaches zero.
    /// </summary>
    public virtual IEnumerator StunInASec (float stunDuration) {
        //Visual FEEDBACK!
        if (typeof(Dazed) != null) { Dazed.CreateDazedObject(this); }
        
        yield return new WaitForSeconds (0.25f);
        
        behaviour.stunned=true;
        behaviour.stunnedCountdown=stunDuration;
    }
    
    /// <summary>
    /// Passes a damage value far above any health, ignores the hit cooldown and counts as a stealth
    /// hit. Through InflictDamage the kill therefore sets alarmFlag and grants XP without raising
    /// an audio alarm. An argument of 1 makes it a dismembering critical, subject to the gore
    /// setting.
    /// </summary>
    public virtual void PlayerCutsceneInstantKill (int critical) {
        //This is called only in attacking cutscenes where the kill is set to a blow received, so deal MASSIVE DMG with CRITICAL FLAG!
        InflictDamage(10000000, 1, 1, Actors.player, critical==1?true:false, true, true, Actors.player, false, 0, HIT_STYLE.BLADE);
    }
    
    /// <summary>
    /// Applies one hit. The main block runs only when the hit cooldown has elapsed or is ignored,
    /// the actor is alive, not waiting to spawn and not invincible. The alliance switch, sounds,
    /// health display and burn effect after it run on every call, and the kill rewards require the
    /// hit to have landed.
    /// </summary>
    public virtual void InflictDamage (int damage, float pushStrength, float pushTime, Transform enemy, bool critical, bool ignoreHitCooldown, bool stealthHit, Transform hitSource, bool stunned, float stunDuration, HIT_STYLE style) {
        bool dbTrue= true;
        bool hitTaken = false;
        
        // Unlike the other conditions, hitCooldown is restarted only by a played getting-hit sound
        // or by death, further down. Hits are therefore blocked for hitCooldownReset seconds only
        // after such a sound.
        if (((!ignoreHitCooldown && attacking.hitCooldown <= 0) || ignoreHitCooldown) && !(stats.health <= 0) && !animations.waitForSpawn && !stats.invincible) {
            hitTaken = true;
            //Flee If Hit if asked
            if (behaviour.fleeIfHit==true && references.nai != null) {
                references.nai.state = NAV_AI_STATE.FLEE;
                behaviour.fleeAfterAttackingCounter=0; //reset always!
                if (references.nai.fleeState.onlyFleeTemporarilyForDuration == true) { references.nai.fleeState.temporaryCountdown = references.nai.fleeState.temporaryDuration; }
            }
            // Copies the hit position into references.hitSource.
            if (hitSource != null) { references.hitSource.position = hitSource.position; }
            
            stats.health-=damage;
            
            //reset useExplosianForceOnDeath if health > 0
            if (!(stats.health <= 0) && useExplosianForceOnDeath == dbTrue) { useExplosianForceOnDeath=false; }
            
            //OVERRIDE critical if health is lower or equal to zero! Glitch fix!
            if (!(stats.health > 0) && criticalDamage.finalBlowIsAlwaysCritical) { critical=true; }
        
            // This XP is granted for any kill or critical by the player. The three critical
            // branches below grant onKill.xpToGivePlayer again, and a stealth kill grants it once
            // more.
            if (stats.health <= 0 || critical == true) {
                if (typeof(XP) != null && enemy == references.thePlayer) { XP.Gain(onKill.xpToGivePlayer); }
            }
            
            //hide muzzle flashes!
            if (weapon.muzzleObjects.Length > 0 && weapon.muzzleObjects[0] != null && weapon.muzzleObjects[0].activeSelf) {
                foreach (GameObject go in weapon.muzzleObjects) {
                    if (go != null) { go.SetActive(false); }
                }
            }
            if (weapon.particleSystem != null) {
                weapon.particleSystem.Stop();
                if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
            }
            
            //Stun if need to!
            if (stunned == true && behaviour.stunned == false && behaviour.canBeStunned == true) { StartCoroutine(StunInASec(stunDuration)); }
            
            //play the Hit animation only once the hit animation cooldown is over!
            if (!(behaviour.currentHitAnimationCooldown > 0)) {
                //make sure that the rewind of the hits animation works properly!
                behaviour.currentHitAnimationCooldown = behaviour.hitAnimationCooldown;
                if (mode == AIMODE.HIT) { references.anim.Rewind(animations.hit); }
                mode=AIMODE.HIT;
            }
            
            //Create Objects after being hit!
            if (enemy == references.thePlayer && events.wasHitTheFirstTime == false && events.createTheseObjectsWhenHitTheFirstTime != null && events.createTheseObjectsWhenHitTheFirstTime.Length > 0) {
                events.wasHitTheFirstTime = true;
                foreach (GameObject go in events.createTheseObjectsWhenHitTheFirstTime) {
                    if (go != null) {
                        Object.Instantiate(go);
                    }
                }
            }
            
            //Create Objects after being attacked!
            if (enemy == references.thePlayer && events.playerHasAttackedForTheFirstTime == false && events.createTheseObjectsWhenPlayerFirstAttacks != null && events.createTheseObjectsWhenPlayerFirstAttacks.Length > 0) {
                events.playerHasAttackedForTheFirstTime = true;
                foreach (GameObject go in events.createTheseObjectsWhenPlayerFirstAttacks) {
                    if (go != null) {
                        Object.Instantiate(go);
                    }
                }
            }
            
            // A kill by the player through a stealth hit sets alarmFlag without alerting others. A
            // non-stealth kill also raises an audio alarm at this actor's position through
            // Actors.Alarm.
            if (stats.health <= 0 || critical == true) {
                if (enemy == references.thePlayer) {
                    if (stealthHit) {
                        attacking.alarmFlag=true;
                        if (debug) { Debug.Log("SILENT KILL!"); }
                        XP.Gain(onKill.xpToGivePlayer); //normal!
                    }
                }
            }

            if (stats.health <= 0 || critical == true) {
                if (enemy == references.thePlayer && !stealthHit) {
                    attacking.alarmFlag=true;
                    Actors.Alarm(transform.position, ALARM_TYPE.AUDIO);
                }
            }
            
            //SETUP INITIAL!
            criticalDamage.randomizer = Random.Range(1, 4);
            criticalDamage.animationRandomizer = Mathf.Clamp(Random.Range(1, 3), 1, 2);
            // With gore off no critical happens. A critical blow that leaves health above zero
            // then becomes a normal hit.
            if (Engine.options != null && Engine.options.useGore == false) { critical = false; } // Block Critical Hits in low gore!
            
            // Plain death. The death pose is random, as in KilledFromBack. Gore parts spawn 0.75
            // below the head except for blunt or fire hits, and only in the editor or at a quality
            // level above 2.
            if (critical == false && !(stats.health > 0)) {
                //randomize while dying!
                if (criticalDamage.animationRandomizer == 1) {
                    animations.currentDead=animations.deadHead; 
                    references.anim.CrossFade(animations.deadHead);
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood;
                }
                else {
                    animations.currentDead=animations.dead; 
                    references.anim.CrossFade(animations.dead);
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood2;
                }
                
                //do a little gore before killing him!
                if (Engine.options != null && Engine.options.useGore == dbTrue && criticalDamage.goreParts != null && (style != HIT_STYLE.BLUNT && style != HIT_STYLE.FIRE) && (Application.isEditor || QualitySettings.GetQualityLevel() > 2)) {
                    if (references.bloodPoolFound) {
        			    PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.goreParts, criticalDamage.headTransform.position + new Vector3(0, -0.75f, 0), criticalDamage.headTransform.rotation);
        		    }
        		    else {
        		        Object.Instantiate(criticalDamage.goreParts, criticalDamage.headTransform.position + new Vector3(0, -0.75f, 0), criticalDamage.headTransform.rotation);
        		    }
                }
                
                stats.health=0;
                mode=AIMODE.DEAD;
                
                if (Engine.options != null && Engine.options.useGore == dbTrue) { CreateBloodProjector(); }
            }
            else if (critical == true && criticalDamage.randomizer == 1) { // dead, missing right limb!
                criticalDamage.rightLimbGone=true;
                if (references.bloodPoolFound) {
        			PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.rightLimbPrefab, criticalDamage.rightLimbTransform.position, criticalDamage.rightLimbTransform.rotation);
        		}
        		else {
        		    Object.Instantiate(criticalDamage.rightLimbPrefab, criticalDamage.rightLimbTransform.position, criticalDamage.rightLimbTransform.rotation);
        		}
                stats.health=0;
                mode=AIMODE.DEAD;
                
                CreateBloodProjector();
                
                //Adrenaline
                if (typeof(Adrenaline) != null && enemy == references.thePlayer) { Adrenaline.Setup(); }
                
                if (references.anim != null && criticalDamage.animationRandomizer == 1) {
                    references.anim.CrossFade(animations.dead);
                    animations.currentDead=animations.dead; 
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood;
                }
                else if (references.anim != null) {
                    references.anim.CrossFade(animations.deadHead);
                    animations.currentDead=animations.deadHead;
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood2;
                }
                
                //Adrenaline
                if (typeof(Adrenaline) != null && enemy == references.thePlayer) { Adrenaline.Setup(); }
                
                if (typeof(XP) != null && enemy == references.thePlayer) { XP.Gain(onKill.xpToGivePlayer); }
                
                //setup detachable
                if (criticalDamage.useDetachablePrefabs && criticalDamage.rightArmDetachable != null) {
                    // The detachable limb spawns 0.1 above the actor and receives a small burst of
                    // force 5 from one unit below it, radius 100, upward modifier 10.
                    Transform detachable = null;
                    if (references.limbsPoolFound) {
            		    detachable = PathologicalGames.PoolManager.Pools["LimbsPool"].Spawn(criticalDamage.rightArmDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
        		    }
        		    else {
        		        detachable = (Transform)Object.Instantiate(criticalDamage.rightArmDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
        		    }
                    if (detachable.rigidbody != null) { detachable.rigidbody.AddExplosionForce(5, transform.position - new Vector3(0, 1, 0), 100, 10); }
                    // The body is pushed only at a fixed step of 0.02 or less, or in the editor,
                    // and only by the player. Force is 7.5 plus 15 per strength point, so strength
                    // 2 gives 37.5, applied from a point up to 0.5 off-center on each axis.
                    if (Time.fixedDeltaTime <= 0.02f || Application.isEditor) {
                        if (rigidbody != null && enemy == references.thePlayer && PlayerController.pc != null) { rigidbody.AddExplosionForce(7.5f + (PlayerController.pc.skills.strength * 15), transform.position + new Vector3(-0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f)), 100, 3, ForceMode.Force); }
                    }
                }
            }
            else if (critical == true && criticalDamage.randomizer == 2) { // dead, missing left limb!
                criticalDamage.leftLimbGone=true;
                if (references.bloodPoolFound) {
        			PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.leftLimbPrefab, criticalDamage.leftLimbTransform.position, criticalDamage.leftLimbTransform.rotation);
        		}
        		else {
        		    Object.Instantiate(criticalDamage.leftLimbPrefab, criticalDamage.leftLimbTransform.position, criticalDamage.leftLimbTransform.rotation);
        		}
                stats.health=0;
                mode=AIMODE.DEAD;
                
                CreateBloodProjector();
                
                if (references.anim != null && criticalDamage.animationRandomizer == 1) {
                    references.anim.CrossFade(animations.dead);
                    animations.currentDead=animations.dead; 
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood;
                }
                else if (references.anim != null){
                    references.anim.CrossFade(animations.deadHead);
                    animations.currentDead=animations.deadHead; 
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood2;
                }
                
                //setup detachable
                if (criticalDamage.useDetachablePrefabs && criticalDamage.leftArmDetachable != null) {
                    Transform detachable = null;
                    if (references.limbsPoolFound) {
            		    detachable = PathologicalGames.PoolManager.Pools["LimbsPool"].Spawn(criticalDamage.leftArmDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
		            }
        		    else {
        			    detachable = (Transform)Object.Instantiate(criticalDamage.leftArmDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
        		    }
                    if (detachable.rigidbody != null) { detachable.rigidbody.AddExplosionForce(5, transform.position - new Vector3(0, 1, 0), 100, 10); }
                    if (Time.fixedDeltaTime <= 0.02f || Application.isEditor) { 
                        if (rigidbody != null && enemy == references.thePlayer && PlayerController.pc != null) { rigidbody.AddExplosionForce(7.5f + (PlayerController.pc.skills.strength * 15), transform.position + new Vector3(-0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f)), 100, 3, ForceMode.Force); }
                    }
                }
                
                //Adrenaline
                if (typeof(Adrenaline) != null && enemy == references.thePlayer) { Adrenaline.Setup(); }
                
                if (typeof(XP) != null && enemy == references.thePlayer) { XP.Gain(onKill.xpToGivePlayer); }
            }
            else if (critical == true && criticalDamage.randomizer >= 3) { // dead, missing head!
                criticalDamage.headGone=true;
                if (references.bloodPoolFound) {
        			PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.headPrefab, criticalDamage.headTransform.position, criticalDamage.headTransform.rotation);
        		}
        		else {
        		    Object.Instantiate(criticalDamage.headPrefab, criticalDamage.headTransform.position, criticalDamage.headTransform.rotation);
        		}
                stats.health=0;
                mode=AIMODE.DEAD;
                
                CreateBloodProjector();
                
                if (references.anim != null && criticalDamage.animationRandomizer == 1) {
                    references.anim.CrossFade(animations.dead);
                    animations.currentDead=animations.dead; 
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood;
                }
                else if (references.anim != null) {
                    references.anim.CrossFade(animations.deadHead);
                    animations.currentDead=animations.deadHead;
                    criticalDamage.currentFloorBlood = criticalDamage.floorBlood2;
                }
                
                //setup detachable
                if (criticalDamage.useDetachablePrefabs && criticalDamage.headDetachable != null) {
                    Transform detachable = null;
                    if (references.limbsPoolFound) {
            		    detachable = PathologicalGames.PoolManager.Pools["LimbsPool"].Spawn(criticalDamage.headDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
        		    }
        		    else {
        		        detachable = (Transform)Object.Instantiate(criticalDamage.headDetachable, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
        		    }
                    if (detachable.rigidbody != null) { detachable.rigidbody.AddExplosionForce(5, transform.position - new Vector3(0, 1, 0), 100, 10); }
                    if (Time.fixedDeltaTime <= 0.02f || Application.isEditor) {
                        if (rigidbody != null && enemy == references.thePlayer && PlayerController.pc != null) { rigidbody.AddExplosionForce(7.5f + (PlayerController.pc.skills.strength * 15), transform.position + new Vector3(-0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f), -0.5f + Random.Range(0f, 1f)), 100, 3, ForceMode.Force); }
                    }
                }
                
                //Adrenaline
                if (typeof(Adrenaline) != null && enemy == references.thePlayer) { Adrenaline.Setup(); }
                
                if (typeof(XP) != null && enemy == references.thePlayer) { XP.Gain(onKill.xpToGivePlayer); }
            }
            
            //Setup Global Achievements when hit by player!
            //move to bottom to synch with death since enemies die from the BACK from shooting!
            if (stats.health <= 0 && references.alliance != null && enemy == references.thePlayer && GlobalAchievements.com != null) {
                GlobalAchievements.ProcessAchievementsEnemyUnitHitLogic(actorName, references.alliance.status, false, stealthHit);
                GlobalAchievements.ProcessAchievementsEnemyUnitKilledLogic(actorName, critical, references.alliance.status, false);
            }
            else if (!(stats.health <= 0) && references.alliance != null && enemy == references.thePlayer && GlobalAchievements.com != null) {
                GlobalAchievements.ProcessAchievementsEnemyUnitHitLogic(actorName, references.alliance.status, stunned, stealthHit);
            }
        }
            
        //once hit the first time, make it hostile, then back to the alliance the user assigned it in the inspector!
        if (enemy == references.thePlayer && attacking.enableCanAttackIfHitByPlayer == true) {
            attacking.canAttack=true;
            if (behaviour.allianceIsChangedOnSwitch) { references.alliance.alliance = behaviour.allianceIsChangedOnSwitchTo; }
        }
        
        //Set and/or update Alliances depending on what they selected as the Behaviour after KILLING Player!
        if ((behaviour.ifKilledByPlayerAllianceBecomesEnemy && stats.health == 0) || behaviour.ifHitByPlayerAllianceBecomesEnemy) { 
            if (enemy == references.thePlayer && typeof(Alliances) != null) {
                if (behaviour.allianceIsChangedOnSwitch) {
                    Debug.Log("ALLIANCE UPDATE (via AIC): Player has caused a switch of alliances: " + references.alliance.alliance);
                    Alliances.SetAllianceStatus(behaviour.allianceIsChangedOnSwitchTo, 0);
                    ALLIANCE oldAlliance = references.alliance.alliance;
                    foreach (AI_ActorController t in Actors.enemyAndNeutralAICs) {
                        if (t != null && t.references.alliance.alliance == oldAlliance) { 
                            t.attacking.dontAttackPlayer=false;
                            t.references.alliance.alliance = behaviour.allianceIsChangedOnSwitchTo;
                        }
                    }
                }
                else {
                    Debug.Log("ALLIANCE UPDATE (via AIC): Player is now enemies with alliance: " + references.alliance.alliance);
                    Alliances.SetAllianceStatus(references.alliance.alliance, 0);
                    foreach (AI_ActorController t in Actors.enemyAndNeutralAICs) {
                        if (t != null && t.references.alliance.alliance == references.alliance.alliance) { t.attacking.dontAttackPlayer=false; }
                    }
                }
            }
        }
        
        //play sounds and stuff!
        if (stats.health <= 0) {
            PlayAudioSetupSound(audioSetup.death);
            attacking.hitCooldown=attacking.hitCooldownReset; //to ensure sounds go through first!
            
            if (references.miniMapRenderer != null) {
                references.miniMapRenderer.enabled=false;
            }
        }
        else if ((!ignoreHitCooldown && attacking.hitCooldown <= 0) || ignoreHitCooldown) {
            if (!(stats.health <= 0) && !animations.waitForSpawn && !stats.invincible && audioSetup.isActive && !(audioSetup.delay > 0)) {
                PlayAudioSetupSound(audioSetup.gettingHit);
                attacking.hitCooldown=attacking.hitCooldownReset;
            }
        }
        
        // Shows this actor's health in the enemy panel for 2 units of enemyShowTime.
        if ((behaviour.showHealthWhenPlayerHitsThisEnemy && enemy == references.thePlayer) || behaviour.showHealthWhenAnythingHitsThisEnemy) {
            if (ActorStatsUI.com != null) {
                ActorStatsUI.com.enemyHealth = stats.health;
                ActorStatsUI.com.enemyMaxHealth = stats.maxHealth;
                ActorStatsUI.com.enemyActorName = actorName;
                ActorStatsUI.com.enemyPortrait = actorPortrait;
                ActorStatsUI.com.enemyShowTime = 2;
            }
        }
        
        //burn!
        if (!(stats.health > 0) && (style == HIT_STYLE.FIRE || style == HIT_STYLE.EXPLOSIVE) && SFX.com != null) {
            if (references.bloodPoolFound) {
                Transform p = PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(SFX.com.burnedAlive, references.boneRoot.position, Quaternion.identity);
                if (p != null && (DespawnShurikenEffects)p.GetComponent(typeof(DespawnShurikenEffects)) != null) {
                    DespawnShurikenEffects sc = (DespawnShurikenEffects)p.GetComponent(typeof(DespawnShurikenEffects));
                    sc.attachTo = references.boneRoot;
                    sc.StartCoroutine("AttachToTransform");
                }
            }
            else {
                Transform p = (Transform)Object.Instantiate(SFX.com.burnedAlive, references.boneRoot.position, Quaternion.identity);
                if (p != null && (DespawnShurikenEffects)p.GetComponent(typeof(DespawnShurikenEffects)) != null) {
                    DespawnShurikenEffects sc = (DespawnShurikenEffects)p.GetComponent(typeof(DespawnShurikenEffects));
                    sc.attachTo = references.boneRoot;
                    sc.StartCoroutine("AttachToTransform");
                }
            }
        }
        
        //reward the player for the kill!
        if (hitTaken && (stats.health <= 0 || critical == true)) {
            if (enemy == references.thePlayer) {
                OnPlayerKill();
            }
        }
        
        //set playerprefints on close if the actor is dead!
        if (hitTaken && !(stats.health > 0) && onKill.setPlayerPrefIntOnKill != null && onKill.setPlayerPrefIntOnKill.Length > 0) {
            foreach (PlayerPrefIntSetup pp in onKill.setPlayerPrefIntOnKill) {
                if (pp != null && pp.key != string.Empty) {
                    Engine.SetInt(pp.key, pp.value);
                }
            }
        }
        
        //send messages
        if (hitTaken && !(stats.health > 0) && onKill.sendMessages != null && onKill.sendMessages.Length > 0) {
            foreach (AIC_SendMessageOnKill pp in onKill.sendMessages) {
                if (pp != null && pp.goToFind != string.Empty && pp.functionName != string.Empty && GameObject.Find(pp.goToFind) != null) {
                    GameObject.Find(pp.goToFind).SendMessage(pp.functionName, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        
        //create optional objects
        if (hitTaken && !(stats.health > 0) && onKill.createTheseObjects.Length > 0) {
            foreach (GameObject go in onKill.createTheseObjects) {
                if (go != null) {
                    Object.Instantiate(go);
                }
            }
        }
        
        //find and delete objects
        if (hitTaken && !(stats.health > 0) && onKill.findAndDestroyTheseObjects.Length > 0) {
            foreach (string str in onKill.findAndDestroyTheseObjects) {
                if (GameObject.Find(str) != null) {
                    GameObject go = GameObject.Find(str);
                    if (go != null) {
                        Destroy(go);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Starts the coroutine without locking, so the next request can interrupt this sound.
    /// </summary>
    public virtual void PlayAudioSetupSound (AI_Controller_Simple_EnemyAudio_Sound[] arr) { StartCoroutine(PlayAudioSetupSound(arr, false)); }
    
    /// <summary>
    /// Plays a random clip from the list on the dedicated speech source if one was found, else on
    /// this object's AudioSource. A locked source ignores requests until it stops playing. The clip
    /// is loaded from Resources by path, and its pitch and optional delay are applied before Play.
    /// </summary>
    public virtual IEnumerator PlayAudioSetupSound (AI_Controller_Simple_EnemyAudio_Sound[] arr, object lockAudioUntilFinished) {
        if (arr != null && arr.Length > 0) {
            AudioSource theSource = audio;
            if (audioSetup.useThisAudioSource != null) { theSource = audioSetup.useThisAudioSource; }
            if (theSource != null && !theSource.isPlaying) { audiosourceIsLocked = false; }
            
            if (audiosourceIsLocked == false) {
            	// The int overload of Random.Range gives an index from 0 to Length-1.
            	playAudioRandomizer = (int)Random.Range(0, arr.Length);
            
                AudioClip s = (AudioClip)Resources.Load(arr[playAudioRandomizer].soundPath);
            
                if (s != null) {
                    theSource.clip = s;
                    theSource.pitch = arr[playAudioRandomizer].pitch;
                    if (arr[playAudioRandomizer].delay > 0) { yield return new WaitForSeconds (arr[playAudioRandomizer].delay); }
                    theSource.Play();
                
                    if ((bool)lockAudioUntilFinished) {
                        audiosourceIsLocked = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Places a blood decal projector 0.05 above the actor, rotated 90 degrees about X so its
    /// forward axis points straight down. Start clears the projector outside full builds, which
    /// makes this do nothing there.
    /// </summary>
    public virtual void CreateBloodProjector () {
        //do a decal projection!
        if (criticalDamage.bloodProjector != null) { 
            if (references.bloodPoolFound) {
        	    PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(criticalDamage.bloodProjector, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(90, 0, 0));
        	}
        	else {
        		Object.Instantiate(criticalDamage.bloodProjector, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(90, 0, 0));
        	}
        }    
    }
    
    /// <summary>
    /// Plays a random speech clip when audio is active, not blocked, EnemySpeech was found, the
    /// library is non-empty and the previous clip's delay has run out. The chosen clip's delay then
    /// becomes the new wait, which FixedUpdate counts down.
    /// </summary>
    public virtual void PlayAISound (AI_Controller_Simple_EnemyAudio_Sound[] theLibrary, bool isTaunt) {
        if (typeof(EnemySpeech) != null && audioSetup.isActive && !audioSetup.blockAudio && audioSetup.enemySpeech != null && theLibrary != null && theLibrary.Length > 0 && !(audioSetup.delay > 0)) {
            // A float draw from 1 to Length+0.4 minus 1, truncated, gives 0 to Length-1. For 3
            // clips the draw lies in 1–3.4, so the index is 0, 1 or 2.
            int delayRandomizer = (int)(Random.Range(1, theLibrary.Length + 0.4f)-1);
            if (debug) { print(gameObject.name + "PlayAISound randomSelect: " + delayRandomizer + " path: " + theLibrary[delayRandomizer].soundPath); }
            audioSetup.delay = theLibrary[delayRandomizer].delay;
            
            // The dedicated source takes priority. Otherwise the clip goes to EnemySpeech's boss
            // channel or its normal channel.
            if (audioSetup.useThisAudioSource != null) { CustomAudioPlay(theLibrary[delayRandomizer].soundPath, theLibrary[delayRandomizer].volume, theLibrary[delayRandomizer].pitch, isTaunt); }
            else if (!audioSetup.useBossChannel) { EnemySpeech.Play(theLibrary[delayRandomizer].soundPath, theLibrary[delayRandomizer].volume, theLibrary[delayRandomizer].pitch); }
            else { EnemySpeech.BossPlay(theLibrary[delayRandomizer].soundPath, theLibrary[delayRandomizer].volume, theLibrary[delayRandomizer].pitch); }
        }
    }
    
    /// <summary>
    /// Plays a clip on the dedicated speech source. A taunt is skipped while EnemySpeech reports a
    /// taunt in progress; otherwise playing one tells EnemySpeech how long the clip lasts.
    /// </summary>
    public virtual void CustomAudioPlay (string theSound, float theVolume, float thePitch, bool isTaunt) {
        //Use AudioSource if asked to use one
        if (audioSetup.useThisAudioSource != null) {
            if (isTaunt == false || (isTaunt == true && EnemySpeech.isTaunting == false)) {
                AudioClip c = (AudioClip)Resources.Load(theSound, typeof(AudioClip));
                if (c != null) {
                    audioSetup.useThisAudioSource.clip = c;
                    audioSetup.useThisAudioSource.volume = theVolume;
                    audioSetup.useThisAudioSource.pitch = thePitch;
                    audioSetup.useThisAudioSource.Play();
                    if (isTaunt == true && EnemySpeech.com != null) { EnemySpeech.com.Taunt(c.length); }
                }
            }
        }
    }
        
    /// <summary>
    /// Copies isActive and the spawned, attacking, gettingHit and death lists from the AudioSetup
    /// on a temporary instance of the template, then destroys that instance. Other audio fields
    /// keep their values, and a template without AudioSetup changes nothing.
    /// </summary>
    public virtual void LoadAudioTemplate () {
        if (audioSetup.useAudioTemplate != null) { 
            GameObject go = (GameObject)Object.Instantiate(audioSetup.useAudioTemplate);
            if ((AudioSetup)go.GetComponent(typeof(AudioSetup)) == null) { Destroy(go); }
            else {
                AudioSetup a = (AudioSetup)go.GetComponent(typeof(AudioSetup));
                
                audioSetup.isActive = a.audioSetup.isActive;
                audioSetup.spawned = a.audioSetup.spawned;
                audioSetup.attacking = a.audioSetup.attacking;
                audioSetup.gettingHit = a.audioSetup.gettingHit;
                audioSetup.death = a.audioSetup.death;
                
                Destroy(go);
            }
        }
    }
    
    /// <summary>
    /// Leaves the attack state for idle unless dead. The melee index returns to -1, so Attacking
    /// picks a new random attack next time, and every attack clip is faded out before the Animation
    /// stops.
    /// </summary>
    public virtual void BackToIdle () {
        if (mode != AIMODE.DEAD) {
            mode=AIMODE.IDLE;
            
            //Reset Attack
            animations.currentMeleeAttack=-1;
            
            if (animations.attacks.Length > 0) {
                foreach (string str in animations.attacks) {
                    if (references.anim[str] != null) {
                        references.anim.Blend(str, 0);
                    }
                }
            }
            
            references.anim.Stop(); //stop any attack animation forever!
        }
    }
    
    /// <summary>
    /// Ends the actor's life cycle. The respawner is enabled to fade out, the tag becomes Corpse,
    /// and disabling this component stops FixedUpdate until OnSpawned enables it again.
    /// </summary>
    public virtual void HandleDeath () {
        if (references.air != null) {
            references.air.enabled=true;
            references.air.fadeOut=true;
        }
        gameObject.tag="Corpse";
        enabled=false;
    }
    
    /// <summary>
    /// Shows or hides each severed part every step from its flag: the looping stump animation, the
    /// blood stream and the torn mesh. When OnSpawned clears the flags, this hides them again.
    /// </summary>
    public virtual void CriticalDamage () {
        if (criticalDamage.rightLimbGone) {
            if (references.anim != null) { references.anim.Play(animations.rightLimbGone); }
            if (criticalDamage.rightLimbStream != null) { criticalDamage.rightLimbStream.SetActive(true); }
            if (criticalDamage.rightLimbTorn != null) { criticalDamage.rightLimbTorn.SetActive(true); }
        }
        else {
            if (references.anim != null) { references.anim.Stop(animations.rightLimbGone); }
            if (criticalDamage.rightLimbStream != null) { criticalDamage.rightLimbStream.SetActive(false); }
            if (criticalDamage.rightLimbTorn != null) { criticalDamage.rightLimbTorn.SetActive(false); }
        }
        
        if (criticalDamage.leftLimbGone) {
            if (references.anim != null) { references.anim.Play(animations.leftLimbGone); }
            if (criticalDamage.leftLimbStream != null) { criticalDamage.leftLimbStream.SetActive(true); }
            if (criticalDamage.leftLimbTorn != null) { criticalDamage.leftLimbTorn.SetActive(true); }
        }
        else {
            if (references.anim != null) { references.anim.Stop(animations.leftLimbGone); }
            if (criticalDamage.leftLimbStream != null) { criticalDamage.leftLimbStream.SetActive(false); }
            if (criticalDamage.leftLimbTorn != null) { criticalDamage.leftLimbTorn.SetActive(false); }
        }
        
        if (criticalDamage.headGone) {
            if (references.anim != null) { references.anim.Play(animations.headGone); }
            if (criticalDamage.headStream != null) { criticalDamage.headStream.SetActive(true); }
            if (criticalDamage.headTorn != null) { criticalDamage.headTorn.SetActive(true); }
        }
        else {
            if (references.anim != null) { references.anim.Stop(animations.headGone); }
            if (criticalDamage.headStream != null) { criticalDamage.headStream.SetActive(false); }
            if (criticalDamage.headTorn != null) { criticalDamage.headTorn.SetActive(false); }
        }
    }
    
    /// <summary>
    /// Per-physics-step driver. It advances the fade-in, tracks the dominant animation, shows
    /// dismemberment and runs the timers, then handles the first step of death, the corpse
    /// sequence, or facing and talking in a dialog.
    /// </summary>
    public virtual void FixedUpdate () {
        if (spawned.wasSpawned && spawned.meshes != null && spawned.meshes.Length > 0) { RespawnFadeIn(); }
        
        //Setup radar
        GetCurrentAnimation();
        
        //Setup Critical
        CriticalDamage();
        
        //hit cooldown!
        if (!(attacking.hitCooldown <= 0)) { attacking.hitCooldown -= Time.fixedDeltaTime; }
        
        //Audio cooldown now!
        if (!(audioSetup.delay <= 0)) { audioSetup.delay -= Time.deltaTime; }
        
        // Cleared each step and set again below only while this actor is in a dialog, so
        // TimedFixedUpdate sees the current state.
        behaviour.talking=false;
        // behaviour.dead makes this block run once per life, on the first step after health
        // reaches zero.
        if (!(stats.health > 0) && !behaviour.dead) {
            
            //block head jumping when dead!
            if (references.BlockJumpingOnHeads != null) { references.BlockJumpingOnHeads.SetActive(false); }
            
            mode=AIMODE.DEAD;
            behaviour.dead=true;
            
            // Without ragdoll corpses, the current death pose plays on a kinematic body. With
            // them, the Animation is stopped and disabled so it cannot override the physics bones,
            // and SetupRigidbodyDeath takes over.
            if (!Engine.options.rigidbodyCorpses || !criticalDamage.useRigidbodyCorpses) {
                references.anim.CrossFade(animations.currentDead);
                if (references.acc != null) { references.acc.Stop(); } // shield us from default hitstuff!
                GetComponent<Rigidbody>().isKinematic=true;
            }
            else if (Engine.options.rigidbodyCorpses && !references.rigidbodyActivated && criticalDamage.useRigidbodyCorpses) {
                //make it settle
                references.rigidbodyActivated = true;
                references.anim.Stop();
                references.anim.enabled = false;
                
                //prevent size issues due to tiny scaling
                if (criticalDamage.leftLimbGone) { references.leftLimb.localScale = new Vector3(0.0001f,0.0001f,0.0001f); }
                if (criticalDamage.rightLimbGone) { references.rightLimb.localScale = new Vector3(0.0001f,0.0001f,0.0001f); }
                if (criticalDamage.headGone) { references.head.localScale = new Vector3(0.0001f,0.0001f,0.0001f); }
                    	
            	StartCoroutine(SetupRigidbodyDeath());
            }
            
            //Hide muzzle flashes!
            if (weapon.muzzleObjects.Length > 0 && weapon.muzzleObjects[0] != null && weapon.muzzleObjects[0].activeSelf) {
                foreach (GameObject go in weapon.muzzleObjects) {
                    if (go != null) { go.SetActive(false); }
                }
            }
            if (weapon.particleSystem != null) {
                weapon.particleSystem.Stop();
                if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
            }
        }
        
        // Runs on every step while dead. The body stops rotating, and the chosen floor blood is
        // moved under the body and grows; once it is full size, HandleDeath ends the life cycle.
        if (mode == AIMODE.DEAD) {
            //block head jumping when dead!
            if (references.BlockJumpingOnHeads != null) { references.BlockJumpingOnHeads.SetActive(false); }
            
            if (rigidbody != null) { rigidbody.constraints=RigidbodyConstraints.FreezeRotation; }
            
            if (references.acc != null) {
                references.acc.Stop();
                
                if (collider != null) { collider.enabled=false; }
                if (rigidbody != null) { rigidbody.isKinematic=true; }
            }
            
            if (references.anim != null) {
                if (criticalDamage.currentFloorBlood != null && criticalDamage.currentFloorBlood.renderer != null) {
                    //faceplanting fix!
                    criticalDamage.currentFloorBlood.localPosition = new Vector3(0, 0.06f, 0.5f);
                    criticalDamage.currentFloorBlood.gameObject.SetActive(true);
                    // Alpha rises by 0.16 per second and is capped at 0.333, so it reaches the cap
                    // after about 2.1 seconds.
                    if (criticalDamage.currentFloorBlood.renderer.material.color.a < 0.333f) { criticalDamage.currentFloorBlood.renderer.material.color = new Color(criticalDamage.currentFloorBlood.renderer.material.color.r, criticalDamage.currentFloorBlood.renderer.material.color.g, criticalDamage.currentFloorBlood.renderer.material.color.b, criticalDamage.currentFloorBlood.renderer.material.color.a + (Time.fixedDeltaTime * 0.16f));
                        if (criticalDamage.currentFloorBlood.renderer.material.color.a > 0.333f) {
                            criticalDamage.currentFloorBlood.renderer.material.color = new Color(criticalDamage.currentFloorBlood.renderer.material.color.r, criticalDamage.currentFloorBlood.renderer.material.color.g, criticalDamage.currentFloorBlood.renderer.material.color.b, 0.333f);
                        }
                    }
                    // Width and depth grow by 0.4 per second from zero. At a 0.02 step, the scale
                    // reaches 2 after about 5 seconds, and the next step calls HandleDeath.
                    if (criticalDamage.currentFloorBlood.localScale.x < 2) { criticalDamage.currentFloorBlood.localScale = new Vector3(criticalDamage.currentFloorBlood.localScale.x + (Time.fixedDeltaTime * 0.4f), criticalDamage.currentFloorBlood.localScale.x + (Time.fixedDeltaTime * 0.4f), 1); }
                    else { HandleDeath(); }
                }
                else if (criticalDamage.currentFloorBlood == null) { HandleDeath(); }
            }
        }
        else if ((typeof(DialogUI) != null && DialogUI.ended == false && DialogUI.aiShouldTalk == this) || (typeof(MiniDialogUI) != null && MiniDialogUI.com != null && MiniDialogUI.com.actorToTalk == this)) {
            // The look-at target is the dialog's talkLookAt, else the mini dialog's lookAt, else
            // the player.
            if (DialogUI.talkLookAt != null) { references.rotHelper.LookAt(DialogUI.talkLookAt); }
            else if (MiniDialogUI.com != null && MiniDialogUI.com.lookAt != null) { references.rotHelper.LookAt(MiniDialogUI.com.lookAt); }
            else { references.rotHelper.LookAt(Actors.player); }
            
            // Only yaw is kept, so the actor turns to face the target without tilting.
            Vector3 r = references.rotHelper.localEulerAngles;
            r.x = 0;
            r.z = 0;
            references.rotHelper.localEulerAngles = r;
            
            // Turns at most 180 degrees per second and stops turning within 0.1 degree.
            if (Quaternion.Angle(transform.rotation, references.rotHelper.rotation) > 0.1f) { transform.rotation = Quaternion.RotateTowards(transform.rotation, references.rotHelper.rotation, Time.deltaTime * 180); }
            
            references.anim.CrossFade(animations.talk);
            behaviour.talking=true;
            
            // Once the talk clip has more than half the weight, every other clip is stopped so
            // nothing else mixes into the conversation.
            if (references.anim != null && references.anim[animations.talk].weight > 0.5f) {
                foreach (AnimationState state in references.anim) {
                    if (state.name != animations.talk) {
                        references.anim.Stop(state.name);
                    }
                }
            }
            
            if (references.nai != null) { references.nai.state=NAV_AI_STATE.IDLE; }
            
            if (!GetComponent<Rigidbody>().isKinematic) {
                GetComponent<Rigidbody>().velocity=Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
            }
            
            // TalkShareFix runs once per conversation, when talk first becomes the dominant
            // animation.
            if (talkShakeFix == false && animations.current == animations.talk) {
                talkShakeFix=true;
                StartCoroutine(TalkShareFix());
            }
        }
        else if (animations.current == animations.talk) {
            talkShakeFix=false;
            references.anim.Blend(animations.talk, 0);
        }
        
        //HP to Ally!
        if (behaviour.showHealthAsAllyAlways) {
            if (ActorStatsUI.com != null) {
                ActorStatsUI.com.allyHealth = stats.health;
                ActorStatsUI.com.allyMaxHealth = stats.maxHealth;
                ActorStatsUI.com.allyActorName = actorName;
                ActorStatsUI.com.allyPortrait = actorPortrait;
                ActorStatsUI.com.allyShowTime = 2;
            }
        }
        
        // Each countdown stops once it reaches zero or below.
        if (!(weapon.fireCountdown <= 0)) { weapon.fireCountdown -= Time.deltaTime; }
        if (!(behaviour.stunnedCountdown <= 0)) { behaviour.stunnedCountdown -= Time.deltaTime; }
        if (!(behaviour.currentHitAnimationCooldown <= 0)) { behaviour.currentHitAnimationCooldown -= Time.deltaTime; }
        if (!(attacking.scanCounter <= 0)) { attacking.scanCounter -= Time.fixedDeltaTime; }
        
        
    }
    
    /// <summary>
    /// Turns gravity off for one frame and then back on. Without a Rigidbody it does nothing.
    /// </summary>
    public virtual IEnumerator TalkShareFix () {
        if (rigidbody != null) {
            rigidbody.useGravity=false;
            yield return null;
            rigidbody.useGravity=true;
        }   
    }
    
    /// <summary>
    /// Decision step. Talking and an open mission thread hold the actor still; IDLE handles stun,
    /// flee, the global stop and attacking; HIT plays the hit reaction. DEAD does nothing here.
    /// </summary>
    public virtual void TimedFixedUpdate () {
        bool dbTrue=true;
        
        //we are talking!
        if (behaviour.talking == dbTrue) {
            if (references.nai != null) { references.nai.state=NAV_AI_STATE.IDLE; }
            
            // Velocity is cleared only on a dynamic body.
            if (!GetComponent<Rigidbody>().isKinematic) {
                GetComponent<Rigidbody>().velocity=Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
            }
        }
        else if (MissionThreadUI.showing == dbTrue) {
            if (references.nai != null) { references.nai.state=NAV_AI_STATE.IDLE; }
            
            if (!GetComponent<Rigidbody>().isKinematic) {
                GetComponent<Rigidbody>().velocity=Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
            }
        }
        else if (mode == AIMODE.IDLE) {
            if (gameObject.tag != "Actors") { gameObject.tag="Actors"; } //this prevents enemy detection - as enemies belong to tag Enemy instead of tag Actors which is used by allies!
                
            //reset stun if it cannot be stunned!
            if (!behaviour.canBeStunned) { 
                behaviour.stunned=false;
                behaviour.stunnedCountdown=0;
            }
            
            if (behaviour.stunned) {
                if (references.nai != null) { references.nai.state=NAV_AI_STATE.IDLE; }
                
                // While the countdown runs, the stunned loop plays and navigation idles. When it
                // ends, idle fades in and the stunned clip fades out over 0.25 seconds.
                if (!(behaviour.stunnedCountdown <= 0)) {
                    references.anim.CrossFade(animations.stunned, 1, (PlayMode)1);
                }
                else {
                    behaviour.stunned=false;
                    behaviour.stunnedCountdown=0;
                    references.anim.CrossFade(animations.idle);
                    references.anim.Blend(animations.stunned, 0, 0.25f);
                }
            }
            else {
                
                // Lets an actor that was set not to attack the player do so once its alliance has
                // become an enemy, when disableDontAttackPlayerIfEnemy allows it.
                if (attacking.dontAttackPlayer == true && attacking.disableDontAttackPlayerIfEnemy == true && references.alliance.status == ALLIANCE_STATUS.ENEMY) { attacking.dontAttackPlayer = false; }
                
                //flee at Min HP or after X attacks - same exact logic!
                if (behaviour.fleeWhenHealthIsUnder > 0 && stats.health < behaviour.fleeWhenHealthIsUnder) {
                    if (references.nai != null && references.nai.state != NAV_AI_STATE.FLEE) { 
                        references.nai.state=NAV_AI_STATE.FLEE; 
                        behaviour.fleeAfterAttackingCounter=0; //reset always!
                        if (references.nai.fleeState.onlyFleeTemporarilyForDuration == true) { references.nai.fleeState.temporaryCountdown = references.nai.fleeState.temporaryDuration; }
                    }
                }
                else if (behaviour.fleeAfterAttackingXTimes > 0 && behaviour.fleeAfterAttackingCounter >= behaviour.fleeAfterAttackingXTimes) {
                    if (references.nai != null && references.nai.state != NAV_AI_STATE.FLEE) { 
                        references.nai.state=NAV_AI_STATE.FLEE; 
                        behaviour.fleeAfterAttackingCounter=0; //reset always!
                        if (references.nai.fleeState.onlyFleeTemporarilyForDuration == true) { references.nai.fleeState.temporaryCountdown = references.nai.fleeState.temporaryDuration; }
                    }
                }
                else {
                    //going to sleep
                    if (Actors.stopAllMovementAI) {
                        if (references.nai != null && references.nai.state != NAV_AI_STATE.CUTSCENE && references.nai.state != NAV_AI_STATE.WAITANDLOOK && references.nai.state != NAV_AI_STATE.MOVE && references.nai.state != NAV_AI_STATE.FOLLOW) {
                            references.nai.state=NAV_AI_STATE.IDLE;
                            if (!GetComponent<Rigidbody>().isKinematic) {
                                GetComponent<Rigidbody>().velocity=Vector3.zero;
                                GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
                            }
                            references.anim.CrossFade(animations.idle);
                        }
                    }
                    else {
                        //enable block jumping for uncapacitated
                        if (references.BlockJumpingOnHeads != null) { references.BlockJumpingOnHeads.SetActive(true); }
                        
                        // Attacking runs only here, so it needs mode IDLE, no stun, no flee
                        // trigger, no global stop and canAttack.
                        if (attacking.canAttack) {
                            Attacking();
                        }
                    }
                }
            }
        }
        else if (mode == AIMODE.HIT) {
        
            //enable block jumping for uncapacitated
            if (references.BlockJumpingOnHeads != null) { references.BlockJumpingOnHeads.SetActive(true); }
        
            if (references.anim != null) { references.anim.CrossFade(animations.hit); }
            
            // Unless allowed to move while hit, the actor's rotation is frozen and the controller
            // is given zero motion.
            if (!behaviour.canMoveWhileHit) {
                if (rigidbody != null) { rigidbody.constraints=RigidbodyConstraints.FreezeRotation; }
                if (references.acc != null) { references.acc.Move(Vector3.zero); }
            }
            
            //Hide muzzle flashes!
            if (weapon.muzzleObjects.Length > 0 && weapon.muzzleObjects[0] != null && weapon.muzzleObjects[0].activeSelf) {
                foreach (GameObject go in weapon.muzzleObjects) {
                    if (go != null) { go.SetActive(false); }
                }
            }
            if (weapon.particleSystem != null) {
                weapon.particleSystem.Stop();
                if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
            }
        }
    }
    
    public virtual void SetInvincible (bool val) { stats.invincible=val; }
    
    /// <summary>
    /// True when a line cast between points 1.5 above the target and above this actor hits nothing
    /// on the layers in the mask. Attacking uses it for actors and NPCs when useLineOfSight is set.
    /// </summary>
    public virtual bool HasLineOfSight (Transform target) {
        int layerMask=1 << 9 | 1 << 11 | 1 << 16 | 1 << 17 | 1 << 18;
        bool returnVal = (Physics.Linecast(target.position + new Vector3(0, 1.5f, 0), transform.position + new Vector3(0, 1.5f, 0), layerMask) ? 0 : 1) != 0;
        return returnVal;
    }
    
    /// <summary>
    /// Chooses a target and acts on it. A full rescan runs only when scanCounter has run out and
    /// navigation exists and is not fleeing, waiting or in a cutscene. The aiming, firing and melee
    /// part after the scan runs on every call against the current target.
    /// </summary>
    public virtual void Attacking () {
        bool dbTrue=true;
        
        if (!(attacking.scanCounter <= 0)) {
            
        }
        else if (references.nai != null && references.nai.state != NAV_AI_STATE.FLEE && references.nai.state != NAV_AI_STATE.WAITANDLOOK && references.nai.state != NAV_AI_STATE.CUTSCENE) {
            attacking.scanCounter=attacking.scanTime; //reset
            
            // The large start distance lets the first candidate in range win. Each later turret,
            // actor or NPC must be strictly closer than the current choice, so the nearest one
            // wins.
            attacking.currentDistance=100000; //reset
            attacking.target=null; //defaults target priority to none, if no targets are in range, players will be!
            attacking.targetDamager=null; //defaults targetdamager priority to none, if no targets are in range, players will be!
            attacking.targetVisible=false; //always set to false
            behaviour.attacking=false;
            
            //detection distance
            if (Scene.comp != null && Scene.comp.actorDistances.allowStealthDistanceReduction == dbTrue &&  typeof(MainUI) != null && MainUI.stealth && Actors.pc != null) { attacking.playerProximity = attacking.proximity / Actors.pc.stats.stealthReduction; }
            else { attacking.playerProximity = attacking.proximity; }
            
            //attack this first
            if (attacking.attackThisTargetFirst != null && (Damager)attacking.attackThisTargetFirst.GetComponent(typeof(Damager)) != null) {
                attacking.compareDistance = Vector3.Distance(transform.position, attacking.attackThisTargetFirst.position);
                // The preferred target is chased first. Its distance becomes the bar that other
                // candidates must beat.
                if (attacking.compareDistance <= attacking.playerProximity && DialogUI.ended) {
                    if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                        references.nai.state=NAV_AI_STATE.CHASE;
                        references.nai.chaseState.target = attacking.attackThisTargetFirst;
                        references.nai.nav.target=null;
                        references.nai.nav.countdown=0.001f;
                    }
                    attacking.target=attacking.attackThisTargetFirst;
                    attacking.currentDistance=attacking.compareDistance;
                    attacking.targetDamager=(Damager)attacking.attackThisTargetFirst.GetComponent(typeof(Damager));
                    attacking.targetVisible=true;
                    behaviour.attacking=true;
                }
            }
            
            //player
            if (attacking.target == null && !attacking.dontAttackPlayer && !PlayerController.dead && references.thePlayer != null && typeof(Spawner) != null && Spawner.playerInAttackZone == true || attacking.target == null && !attacking.dontAttackPlayer && !PlayerController.dead && references.thePlayer != null && typeof(Spawner) == null) {
                attacking.compareDistance = Vector3.Distance(transform.position, references.thePlayer.position);
                if (attacking.compareDistance <= attacking.playerProximity && DialogUI.ended) {
                    // Outside ignorePlayerStealth, Actors.CanDetectPlayer has to succeed.
                    if (attacking.ignorePlayerStealth || Actors.CanDetectPlayer(transform) == true) {
                        // Navigation switches to CHASE only from idle, patrol or investigate, so
                        // other navigation states keep their own target.
                        if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                            references.nai.state=NAV_AI_STATE.CHASE;
                            references.nai.chaseState.target = references.thePlayer;
                            references.nai.nav.target=null;
                            references.nai.nav.countdown=0.001f;
                        }
                        attacking.target=references.thePlayer;
                        attacking.currentDistance=attacking.compareDistance;
                        attacking.targetDamager=(Damager)references.thePlayer.GetComponent(typeof(Damager));
                        attacking.targetVisible=true;
                        behaviour.attacking=true;
                        // The first-detection objects are created once per life. The
                        // every-detection objects are created on each scan that picks the player.
                        if (events.playerHasBeenDetectedForTheFirstTime == false) { 
                            events.playerHasBeenDetectedForTheFirstTime = true;
                            if (events.createTheseObjectsWhenPlayerIsFirstDetected != null && events.createTheseObjectsWhenPlayerIsFirstDetected.Length > 0) {
                                foreach (GameObject go in events.createTheseObjectsWhenPlayerIsFirstDetected) {
                                    if (go != null) {
                                        Object.Instantiate(go);
                                    }
                                }
                            }
                        }
                        //indicate every time player is seen
                        if (events.createTheseObjectsEveryTimePlayerIsDetected != null && events.createTheseObjectsEveryTimePlayerIsDetected.Length > 0) {
                            foreach (GameObject go in events.createTheseObjectsEveryTimePlayerIsDetected) {
                                if (go != null) {
                                    Object.Instantiate(go);
                                }
                            }
                        }
                    }
                }
            }
            
            //corpse!
            if (attacking.detectCorpses && typeof(Actors) != null && Actors.corpses != null && Actors.corpses.Length > 0 && behaviour.detectCorpses) {
                // Corpses never become targets. Each one within reach that this actor can detect
                // raises a corpse alarm.
                foreach (GameObject go in Actors.corpses) {
                    if (go != null) {
                        attacking.compareDistance = Vector3.Distance(transform.position, go.transform.position);
                        if (attacking.compareDistance <= attacking.playerProximity && Actors.CanDetectTarget(transform, go.transform) == true) {
                            go.tag="Untagged"; //so it doesn't keep screaming!
                            Actors.Alarm(go.transform.position, ALARM_TYPE.CORPSE); 
                        }
                    }
                }
            }
            
            //turrets!
            if (!attacking.onlyTargetPlayer && attacking.attackTurrets && typeof(Actors) != null && Actors.turretAIs.Length > 0) {
                foreach (TurretAI t in Actors.turretAIs) {
                    if (t != null && t.health > 0) {
                        attacking.compareDistance = Vector3.Distance(transform.position, t.transform.position);
                        if (attacking.compareDistance <= attacking.proximity && attacking.compareDistance < attacking.currentDistance && t.damager != null && t.enemyAlliancesToFireAt != null && t.enemyAlliancesToFireAt.Length > 0) {
                            if (t.enemyAlliancesToFireAt != null && t.enemyAlliancesToFireAt.Length>0) {
                                // A turret becomes the target only if this actor's alliance is
                                // among those it fires at. The break ends only the alliance list,
                                // and later turrets can still replace it if closer.
                                foreach (ALLIANCE str in t.enemyAlliancesToFireAt) {
                                    if (str == references.alliance.alliance) { 
                                        if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                                            references.nai.state=NAV_AI_STATE.CHASE;
                                            references.nai.chaseState.target = t.transform;
                                            references.nai.nav.target=null;
                                            references.nai.nav.countdown=0.001f;
                                        }
                                        attacking.target=t.transform;
                                        attacking.currentDistance=attacking.compareDistance;
                                        attacking.targetDamager=t.damager;
                                        attacking.targetVisible=true;
                                        behaviour.attacking=true;
                                        break; 
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            //actors and enemies
            if (attacking.targetNeutralAICs) { cachedEnemyTransforms = Actors.enemyAndNeutralTransforms; }
            else { cachedEnemyTransforms = Actors.enemies; }
            
            if (!attacking.onlyTargetPlayer && cachedEnemyTransforms.Length > 0) {
                foreach (Transform t in cachedEnemyTransforms) {
                    if (t != null && t != transform) {
                        attacking.compareDistance = Vector3.Distance(transform.position, t.transform.position);
                        if (attacking.compareDistance <= attacking.proximity && attacking.compareDistance < attacking.currentDistance) {
                            
                            if ((AI_ActorController)t.GetComponent(typeof(AI_ActorController)) != null && (Alliance)t.GetComponent(typeof(Alliance)) != null && (Damager)t.GetComponent(typeof(Damager)) != null) {
                                AI_ActorController aic = (AI_ActorController)t.GetComponent(typeof(AI_ActorController));
                                if (aic.mode != AIMODE.DEAD) {
                                    Alliance s = (Alliance)t.GetComponent(typeof(Alliance));
                                    // Candidates in allianceA, allianceB or allianceC are skipped,
                                    // as are dead actors and dead NPCs.
                                    if (s.alliance != attacking.allianceA && s.alliance != attacking.allianceB && s.alliance != attacking.allianceC) {
                                        if (!attacking.useLineOfSight || (attacking.useLineOfSight && HasLineOfSight(t))) {
                                            if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                                                references.nai.state=NAV_AI_STATE.CHASE;
                                                references.nai.chaseState.target = t.transform;
                                                references.nai.nav.target=null;
                                                references.nai.nav.countdown=0.001f;
                                            }
                                            attacking.target=t.transform;
                                            attacking.currentDistance=attacking.compareDistance;
                                            attacking.targetDamager=(Damager)t.GetComponent(typeof(Damager));
                                            attacking.targetVisible=true;
                                            behaviour.attacking=true;
                                        }
                                    }
                                }
                            }
                            else if ((NPC)t.GetComponent(typeof(NPC)) != null && (Alliance)t.GetComponent(typeof(Alliance)) != null && (Damager)t.GetComponent(typeof(Damager)) != null) {
                            	NPC npc = (NPC)t.GetComponent(typeof(NPC));
                            	if (!npc.damage.dead) {
                            	    Alliance s = (Alliance)t.GetComponent(typeof(Alliance));
                                    if (s.alliance != attacking.allianceA && s.alliance != attacking.allianceB && s.alliance != attacking.allianceC) {
                                        if (!attacking.useLineOfSight || (attacking.useLineOfSight && HasLineOfSight(t))) {
                                            if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                                                references.nai.state=NAV_AI_STATE.CHASE;
                                                references.nai.chaseState.target = t.transform;
                                                references.nai.nav.target=null;
                                                references.nai.nav.countdown=0.001f;
                                            }
                                            attacking.target=t.transform;
                                            attacking.currentDistance=attacking.compareDistance;
                                            attacking.targetDamager=(Damager)t.GetComponent(typeof(Damager));
                                            attacking.targetVisible=true;
                                            behaviour.attacking=true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            //neutral NPCs
            if (!attacking.onlyTargetPlayer && attacking.attackNPCs && typeof(Actors) != null && Actors.nonThreats.Length > 0) {
                foreach (Transform t in Actors.nonThreats) {
                    if (t != null) {
                        attacking.compareDistance = Vector3.Distance(transform.position, t.transform.position);
                        if (attacking.compareDistance <= attacking.proximity && attacking.compareDistance < attacking.currentDistance && (NPC)t.GetComponent(typeof(NPC)) != null && (Alliance)t.GetComponent(typeof(Alliance)) != null && (Damager)t.GetComponent(typeof(Damager)) != null) {
                            NPC npc = (NPC)t.GetComponent(typeof(NPC));
                            if (!npc.damage.dead) {
                                Alliance s = (Alliance)t.GetComponent(typeof(Alliance));
                                if (s.alliance != attacking.allianceA && s.alliance != attacking.allianceB && s.alliance != attacking.allianceC) {
                                    if (references.nai != null && (references.nai.state == NAV_AI_STATE.IDLE || references.nai.state == NAV_AI_STATE.PATROL || references.nai.state == NAV_AI_STATE.INVESTIGATE)) {
                                        references.nai.state=NAV_AI_STATE.CHASE;
                                        references.nai.chaseState.target = t.transform;
                                        references.nai.nav.target=null;
                                        references.nai.nav.countdown=0.001f;
                                    }
                                    attacking.target=t.transform;
                                    attacking.currentDistance=attacking.compareDistance;
                                    attacking.targetDamager=(Damager)t.GetComponent(typeof(Damager));
                                    attacking.targetVisible=true;
                                    behaviour.attacking=true;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Acts on the current target if it has a Damager and navigation is not fleeing or waiting.
        if (attacking.target != null && attacking.target.position != null && attacking.targetDamager != null && behaviour.attacking && references.nai.state != NAV_AI_STATE.FLEE && references.nai.state != NAV_AI_STATE.WAITANDLOOK) {
            
            if (typeof(Actors) != null && Actors.player != null && attacking.target == Actors.player) { readyForLostTarget = true; }
            
            if (readyForTaunt) {
                readyForTaunt = false;
                PlayAISound(audioSetup.taunt, true);
            }
    
            // The actor keeps moving while the target is farther away than stopProximity.
            if (attacking.target != null && attacking.target.position != null && Vector3.Distance(transform.position, attacking.target.position) > attacking.stopProximity) { attacking.moving=true; }
            else { attacking.moving=false; }
            
            attacking.currentWeaponRange = weapon.range;
            // A target higher than the actor by less than 2 units extends reach by 0.5: range 3
            // with a target 1.2 higher gives 3.5, while one 2.5 higher stays at 3.
            if (attacking.target.position.y > transform.position.y) {
                if (attacking.target.position.y - transform.position.y < 2) { attacking.currentWeaponRange = weapon.range + 0.5f; }
            }
            
            if (!attacking.meleeOnly && attacking.target != null && attacking.target.position != null && Vector3.Distance(transform.position, attacking.target.position) <= attacking.currentWeaponRange) { //only aim if in range of target!
                // Aim pose follows speed. At or above the navigation's run threshold, or any
                // motion without navigation, selects point-gun run. Slower motion selects walk,
                // and standing still selects idle. The other two poses fade to zero.
                if (references.nai != null && rigidbody.velocity.magnitude != 0 && rigidbody.velocity.magnitude >= references.nai.movement.runAnimationMagnitude || references.nai == null && rigidbody.velocity.magnitude != 0) {
                    references.anim.Blend(animations.pointGunIdle, 0);
                    references.anim.Blend(animations.pointGunWalk, 0);
                    references.anim.CrossFade(animations.pointGunRun);
                }
                else if ((references.nai != null && rigidbody.velocity.magnitude != 0 && rigidbody.velocity.magnitude < references.nai.movement.runAnimationMagnitude)) {
                    references.anim.Blend(animations.pointGunRun, 0);
                    references.anim.Blend(animations.pointGunIdle, 0);
                    references.anim.CrossFade(animations.pointGunWalk);
                }
                else if (rigidbody.velocity.magnitude == 0) {
                    references.anim.Blend(animations.pointGunRun, 0);
                    references.anim.Blend(animations.pointGunWalk, 0);
                    references.anim.CrossFade(animations.pointGunIdle);
                }
            }
            else { // if not in range, don't aim!
                references.anim.Blend(animations.pointGunRun, 0);
                references.anim.Blend(animations.pointGunIdle, 0);
                references.anim.Blend(animations.pointGunWalk, 0);
            }
            
            // Ranged actors call FireWeapon on every pass, or only with a clear line cast when
            // useRangedAttackLineCasts is set. FireWeapon applies its own aim and rate checks.
            if (!attacking.meleeOnly && (!attacking.useRangedAttackLineCasts || (attacking.useRangedAttackLineCasts == true && AttackTargetLinecast(attacking.target) == dbTrue))) { FireWeapon(); }
            if (attacking.meleeOnly == dbTrue && attacking.target != null && attacking.target.position != null && Vector3.Distance(transform.position, attacking.target.position) <= attacking.currentWeaponRange) {
                // A melee actor picks one random attack when none is chosen and keeps crossfading
                // to it until BackToIdle resets the index to -1.
                if (animations.currentMeleeAttack == -1 && animations.attacks.Length > 0) {
                    animations.currentMeleeAttack = Random.Range(0, animations.attacks.Length);
                    references.anim.CrossFade(animations.attacks[animations.currentMeleeAttack]);
                }
                else { references.anim.CrossFade(animations.attacks[animations.currentMeleeAttack]); }
            }
        }
        else if (!attacking.meleeOnly && references.anim != null) {
            references.anim.Blend(animations.pointGunRun, 0);
            references.anim.Blend(animations.pointGunIdle, 0);
            references.anim.Blend(animations.pointGunWalk, 0);
        }
        
        
        // Fleeing or waiting drops the target even when the scan kept one.
        if (references.nai != null && (references.nai.state == NAV_AI_STATE.FLEE || references.nai.state == NAV_AI_STATE.WAITANDLOOK)) {
            attacking.target=null;
        }
        
        
        // With no target, aiming stops, the chase target is cleared, a taunt is armed for the next
        // target, and the lost-target line plays once if the player was the last target.
        if (attacking.target == null && references.anim != null) {
            references.anim.Blend(animations.pointGunIdle, 0);
            references.anim.Blend(animations.pointGunRun, 0);
            if (references.nai != null) { references.nai.chaseState.target = null; }
            
            //find new taunt!
            readyForTaunt = true;
            if (readyForLostTarget) {
                readyForLostTarget = false;
                PlayAISound(audioSetup.lostTarget, true);
            }
        }
        
        if (attacking.targetVisible==false && weapon.muzzleObjects.Length > 0 && weapon.muzzleObjects[0] != null && weapon.muzzleObjects[0].activeSelf) {
            foreach (GameObject go in weapon.muzzleObjects) {
                if (go != null) { go.SetActive(false); }
            }
        }
    }
    
    /// <summary>
    /// True when a line cast from 1.5 above this actor to 0.5 above the target hits nothing on the
    /// layers in the mask. The mask includes one layer more than HasLineOfSight's, and the cast
    /// runs in the opposite direction.
    /// </summary>
    public virtual bool AttackTargetLinecast (Transform target) { 
        int layerMask=1 << 9 | 1 << 11 | 1 << 12 | 1 << 16 | 1 << 17 | 1 << 18;
        bool returnVal = (Physics.Linecast(transform.position + new Vector3(0, 1.5f, 0), target.position + new Vector3(0, 0.5f, 0), layerMask) ? 0 : 1) != 0;
        return returnVal;
    }
    
    /// <summary>
    /// Plays a sound from the attacking list through PlayAudioSetupSound.
    /// </summary>
    public virtual void MeleeAttackSound () { PlayAudioSetupSound(audioSetup.attacking); }
    
    /// <summary>
    /// Deals the melee blow only when the target has a Damager, a melee clip is currently the
    /// dominant animation and the target is within the current weapon range. The current animation
    /// is refreshed first so the check sees this frame's state.
    /// </summary>
    public virtual void MeleeAttack () {
        bool dbTrue=true;
        GetCurrentAnimation();
        if (attacking.target != null && (Damager)attacking.target.GetComponent(typeof(Damager)) != null && CurrentAnimationIsMeleeAttack() == dbTrue && Vector3.Distance(transform.position, attacking.target.position) <= attacking.currentWeaponRange) {
            Damager dam = (Damager)attacking.target.GetComponent(typeof(Damager));
            // The stun chance is rolled per blow through RandomizeStunnedHit.
            dam.Hit(weapon.damage, transform, false, 10, 0.5f, false, (object)true, weapon.hitStyle, false, transform, RandomizeStunnedHit(weapon.chanceToStun), weapon.stunDuration);
            // Counts the blow toward fleeAfterAttackingXTimes, if that rule is used.
            if (!(behaviour.fleeAfterAttackingXTimes <= 0)) { behaviour.fleeAfterAttackingCounter += 1; }
        }
    }
    
    public virtual bool CurrentAnimationIsMeleeAttack () {
        if (animations.attacks != null && animations.attacks.Length > 0) {
            foreach (string str in animations.attacks) {
                if (str == animations.current) {
                    return true; //STOP!
                }
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Returns true with a chance of weapon.chanceToStun percent: with 25, draws from 0 to 25 out
    /// of 0 to 100 succeed.
    /// </summary>
    public virtual bool RandomizeStunnedHit (float bonus) {
        float randomize = Random.Range(0f, 100f);
        bool returnResult = randomize <= weapon.chanceToStun;
        return returnResult;
    }
    
    /// <summary>
    /// Fires only while a point-gun clip is dominant; otherwise the weapon's particle system and
    /// its audio stop. A projectile needs the fire countdown elapsed, a prefab and launch point,
    /// and the aim helper within one degree of the body's forward direction.
    /// </summary>
    public virtual void FireWeapon () {
        bool dbTrue=true;
        if (animations.current == animations.pointGunIdle || animations.current == animations.pointGunRun || animations.current == animations.pointGunWalk) {
            if (weapon.particleSystem != null) { 
                weapon.particleSystem.Play(dbTrue); 
                if (weapon.particleSystemAudio != null && !weapon.particleSystemAudio.isPlaying) { weapon.particleSystemAudio.Play(); }
            }
            if (weapon.fireCountdown <= 0 && weapon.projectilePrefab != null && weapon.launchPoint != null && !(Vector3.Angle(references.rotHelper.forward, transform.forward) >= 1)) {
                // The countdown restarts at fireEveryXsecs, and FixedUpdate reduces it, which sets
                // the rate of fire.
                weapon.fireCountdown=weapon.fireEveryXsecs;
                Transform temp = null;
                if (references.ammoPoolFound) { 
                    temp = PathologicalGames.PoolManager.Pools["AmmoPool"].Spawn(weapon.projectilePrefab, weapon.launchPoint.position, weapon.launchPoint.rotation); 
                }
        		else {
        		    temp = (Transform)Object.Instantiate(weapon.projectilePrefab, weapon.launchPoint.position, weapon.launchPoint.rotation);
        		}
                if (temp != null && (Bullet)temp.GetComponent(typeof(Bullet)) != null) {
                    Bullet b = (Bullet)temp.GetComponent(typeof(Bullet));
                    b.source=transform;
                    
                    b.speed=weapon.speed * 1f;
                    // Projectiles carry the weapon's damage and push, never a critical, and are
                    // marked as pooled when AmmoPool exists.
                    b.damage=weapon.damage;
                    b.pushStrength=weapon.pushStrength;
                    b.pushTime=weapon.pushTime;
                    
                    //no crits for enemies!!!
                    b.critical=false;
                    
                    if (references.ammoPoolFound) { b.fromPool = true; }
                    
                    //muzzle!
                    if (weapon.muzzleObjects.Length > 0) {
                        foreach (GameObject go in weapon.muzzleObjects) {
                            if (go != null) { go.SetActive(true); }
                        }
                        
                        // Muzzle objects are shown for muzzleTime and hidden by the delayed
                        // HideMuzzle call as well as by the counter at the end of this method.
                        weapon.muzzleCounter=weapon.muzzleTime;
                        Invoke("HideMuzzle", weapon.muzzleTime);
                    }
                    
                    //Aim Correction - by keeping the Rot Helper always ontop of the enemy transform directly in front of itself, this prevents the aim from going upwards to the enemies REAL head because the rot helper is always facing straight forward from own head...
                    if (references.rotHelper != null && b.target != null) {
                        // The helper is turned toward the projectile's target, then the x and z
                        // components of its rotation quaternion are zeroed one after the other.
                        references.rotHelper.LookAt(b.target);
                        references.rotHelper.rotation = new Quaternion(0, references.rotHelper.rotation.y, references.rotHelper.rotation.z, references.rotHelper.rotation.w);
                        references.rotHelper.rotation = new Quaternion(references.rotHelper.rotation.x, references.rotHelper.rotation.y, 0, references.rotHelper.rotation.w);
                    }
                    
                    if (!(behaviour.fleeAfterAttackingXTimes <= 0)) { behaviour.fleeAfterAttackingCounter += 1; }
                }
            }
        }
        else { 
            if (weapon.particleSystem != null) { 
                weapon.particleSystem.Stop(); 
                if (weapon.particleSystemAudio != null) { weapon.particleSystemAudio.Stop(); }
            }
        }
        
        // Runs on every call. The muzzle objects stay hidden whenever the counter has run out.
        if (!(weapon.muzzleCounter <= 0)) { weapon.muzzleCounter -= Time.fixedDeltaTime; }
        else {
            if (weapon.muzzleObjects.Length > 0) {
                foreach (GameObject go in weapon.muzzleObjects) {
                    if (go != null) { go.SetActive(false); }
                }
            }
        }
    }
    
    /// <summary>
    /// Called by Invoke from FireWeapon after muzzleTime.
    /// </summary>
    public virtual void HideMuzzle () {
        if (weapon.muzzleObjects.Length > 0) {
            foreach (GameObject go in weapon.muzzleObjects) {
                if (go != null) { go.SetActive(false); }
            }
        }
    }
    
    /// <summary>
    /// Fades the renderers in. The countdown falls from 1 by the fixed step divided by
    /// spawned.time. Opacity is 1 minus the countdown, scaled by each mesh's maxOpacity. When the
    /// countdown reaches zero, the fade ends and the original materials return.
    /// </summary>
    public virtual void RespawnFadeIn () {
        if (spawned.wasSpawned && !(spawned.countdown <= 0)) {
            // With spawned.time 1 and a 0.02 step, the fade takes 50 steps. After 25 steps,
            // opacity 0.5 and a maxOpacity of 0.8 give alpha 0.4.
            spawned.countdown = spawned.countdown - (Time.fixedDeltaTime / spawned.time);
            spawned.opacity=1-spawned.countdown;
            
            
            foreach (AI_SpawnedMeshes sm in spawned.meshes) {
                // Renderers whose material has no _Color property are left unchanged.
                if (sm != null && sm.theRenderer != null && sm.theRenderer.material.HasProperty("_Color"))
            	{
            		float newAlpha = Mathf.Clamp(spawned.opacity * sm.maxOpacity, 0, sm.maxOpacity);
            	    sm.theRenderer.material.color = new Color(sm.theRenderer.material.color.r, sm.theRenderer.material.color.g, sm.theRenderer.material.color.b, newAlpha);   
            	}
            }
        }
        else {
            spawned.countdown = 0;
            spawned.wasSpawned = false;
            RestoreFadeInShaders();
        }
    }
    
    /// <summary>
    /// Reading Renderer.material made a per-renderer copy. That copy is destroyed and the original
    /// shared material from SetupSpawnedArray is put back, which also returns the original shader.
    /// </summary>
    public virtual void RestoreFadeInShaders () {
        if (spawned.meshes != null) {
            foreach (AI_SpawnedMeshes sm in spawned.meshes) {
                if (sm != null && sm.theRenderer != null) {
                    Destroy(sm.theRenderer.material);
                    sm.theRenderer.material = sm.originalMaterial;
                }
            }
        }
    }

    

    public virtual void Main () {}
}
