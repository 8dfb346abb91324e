/*
 * Moves an actor across Unity's NavMesh using a state machine that patrols, chases, investigates,
 * avoids, flees, waits, moves to a point or follows a target. Each FixedUpdate, while the
 * controller's mode allows it, four steps run in order. States() picks nav.target, speed and turn
 * speed and may switch state. Navigation() rebuilds the NavMesh path on a countdown. Movement()
 * turns toward the next path corner and pushes the actor. Animations() picks the clip. The state
 * handlers share nav.countdown: setting it to 0.001 makes the next FixedUpdate's Navigation()
 * recompute the path. Start is a coroutine that finishes setup one frame after the object starts.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Navigation AI: Simple Navigation for Units and Monsters to get to a waypoint or follow a target.
/// </summary>
[Serializable]
public class NavigationAI : MonoBehaviour
{
    public NavigationAI() {
        // Every actor begins idle; Start and the collision callbacks rely on this default until
        // something else sets a state.
        state = NAV_AI_STATE.IDLE;
    }

    /// <summary>
    /// Only a positive configured value is replaced. It becomes a random amount between 0 and that
    /// value, and every moving state adds it to its move speed.
    /// </summary>
    public virtual void Awake() {
        if (nav.addRandomizedMovementValue > 0) {
            Debug.Log("NAVIGATION AI: Setting Up Random Movement Speed Additions.");
            nav.addRandomizedMovementValue = UnityEngine.Random.Range(0, nav.addRandomizedMovementValue);
        }
    }

    /// <summary>
    /// Runs as a coroutine. Everything before the yield happens on the first frame; the countdown
    /// reset and the cower animation setup happen one frame later.
    /// </summary>
    public virtual IEnumerator Start() {
        nav.NMPath = new NavMeshPath();
        nav.move = false;
        _ = String.Empty;
        if ((CharacterController) GetComponent(typeof(CharacterController)) != null) {
            movement.controller = (CharacterController) GetComponent(typeof(CharacterController));
        }
        // The body starts kinematic; Movement() makes it non-kinematic again on every step it
        // runs.
        if ((bool) rigidbody) {
            rigidbody.isKinematic = true;
        }
        if ((ActorCharacterController) GetComponent(typeof(ActorCharacterController)) != null) {
            acc = (ActorCharacterController) GetComponent(typeof(ActorCharacterController));
        }
        // Both helper transforms are moved to targets for avoidance and investigation. They are
        // parented under the pathfinding object when it exists, or left at scene root otherwise.
        if ((bool) GameObject.Find("Engine/Core Systems/Actors/Pathfinding")) {
            investigateState.helper.parent = GameObject.Find("Engine/Core Systems/Actors/Pathfinding").transform;
            avoidState.helper.parent = GameObject.Find("Engine/Core Systems/Actors/Pathfinding").transform;
        } else {
            investigateState.helper.parent = null;
            avoidState.helper.parent = null;
        }
        investigateState.navMeshHit = default(NavMeshHit);
        avoidState.navMeshHit = default(NavMeshHit);
        // Adds 0 to 0.2 seconds of jitter to the path update interval. For example, 0.5 becomes
        // somewhere between 0.5 and 0.7, so actors built with the same settings do not all
        // recalculate paths on the same step.
        nav.defaultUpdateEveryXSecs = nav.defaultUpdateEveryXSecs + UnityEngine.Random.Range(0, 0.2f);
        nav.updateEveryXSecs = nav.defaultUpdateEveryXSecs;
        // When a parent object name is given and found, its direct child transforms become the
        // patrol waypoints in hierarchy order. The configured list is kept if that parent has no
        // children.
        if (patrolState.findWayPointsAtStart != String.Empty && GameObject.Find(patrolState.findWayPointsAtStart) != null) {
            GameObject pathParent = GameObject.Find(patrolState.findWayPointsAtStart);
            UnityScript.Lang.Array array = new UnityScript.Lang.Array();
            array.Clear();
            for (IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(pathParent.transform); enumerator.MoveNext();) {
                object obj = enumerator.Current;
                if (!(obj is Transform)) {
                    obj = RuntimeServices.Coerce(obj, typeof(Transform));
                }
                Transform child = (Transform) obj;
                if (child != null) {
                    array.Add(child);
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
            if (array.length > 0) {
                patrolState.wayPoints = (Transform[]) array.ToBuiltin(typeof(Transform));
            }
        }
        // Idle never hands over to patrol unless patrolling is allowed.
        if (idleState.switchToPatrolWhenIdle && !patrolState.allowPatrolState) {
            idleState.switchToPatrolWhenIdle = false;
        }
        patrolState.reverseFlag = false;
        // With CHASE as its own fallback, losing a target would keep the actor in chase with
        // nothing to chase, so IDLE is used instead.
        if (chaseState.whenLosingTargetUseMode == NAV_AI_STATE.CHASE) {
            chaseState.whenLosingTargetUseMode = NAV_AI_STATE.IDLE;
        }
        investigateState.timeOutCounter = investigateState.timeOut;
        investigateState.setup = false;
        avoidState.setup = false;
        fleeState.cower = false;
        yield return null;
        // A zero countdown makes the first Navigation() call compute a path at once.
        nav.countdown = 0;
        // The cower clip is put on layer 1 and looped, so FleeState can hold it indefinitely once
        // the actor stops.
        if (fleeState.cowerAnimation != String.Empty) {
            aic.references.anim[fleeState.cowerAnimation].layer = 1;
            aic.references.anim[fleeState.cowerAnimation].wrapMode = WrapMode.Loop;
            aic.references.anim.SyncLayer(1);
        }
    }

    public virtual void FixedUpdate() {
        if (aic != null) {
            // All navigation work needs an idle controller mode, or a hit mode whose behaviour
            // allows moving while hit, and no stun. Movement alone is also held while the mission
            // thread UI is showing, but states and animations keep running.
            if (aic.mode == AIMODE.IDLE || (aic.mode == AIMODE.HIT && aic.behaviour.canMoveWhileHit)) {
                if (!aic.behaviour.stunned) {
                    States();
                    Navigation(false);
                    if (!MissionThreadUI.showing) {
                        Movement();
                    }
                    Animations();
                }
            }
        }
        // A dead controller mode forces IDLE and disables the collider every step. In any other
        // case, including a missing controller, the collider is re-enabled.
        if (aic != null && aic.mode == AIMODE.DEAD) {
            state = NAV_AI_STATE.IDLE;
            if ((bool) collider) {
                collider.enabled = false;
            }
        } else if ((bool) collider) {
            collider.enabled = true;
        }
    }

    /// <summary>
    /// CUTSCENE has no handler here, so an actor in that state keeps its last target and path until
    /// its state is changed.
    /// </summary>
    public virtual void States() {
        if (state == NAV_AI_STATE.IDLE) {
            IdleState();
        } else if (state == NAV_AI_STATE.PATROL) {
            PatrolState();
        } else if (state == NAV_AI_STATE.CHASE) {
            ChaseState();
        } else if (state == NAV_AI_STATE.INVESTIGATE) {
            InvestigateState();
        } else if (state == NAV_AI_STATE.AVOIDANCE) {
            AvoidanceState();
        } else if (state == NAV_AI_STATE.FLEE) {
            FleeState();
        } else if (state == NAV_AI_STATE.WAITANDLOOK) {
            WaitState();
        } else if (state == NAV_AI_STATE.MOVE) {
            MoveState();
        } else if (state == NAV_AI_STATE.FOLLOW) {
            FollowState();
        }
    }

    /// <summary>
    /// Like most handled states, idle uses the capsule collider. Only CHASE and WAITANDLOOK switch
    /// to the box collider.
    /// </summary>
    public virtual void IdleState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        nav.updateEveryXSecs = nav.defaultUpdateEveryXSecs;
        nav.target = null;
        if (!aic.behaviour.talking && !MissionThreadUI.showing) {
            // Patrol starts when switchToPatrolWhenIdle is set and either dialog completion is not
            // required or DialogUI reports that dialog has ended. The short countdown makes the
            // first patrol path get computed on the next step.
            if ((idleState.switchToPatrolWhenIdle && !idleState.asLongAsDialogHasEnded) || (idleState.switchToPatrolWhenIdle && !RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)) {
                state = NAV_AI_STATE.PATROL;
                nav.countdown = 0.001f;
                return;
            }
        }
        // The actor character controller is stopped only while the actor stays idle.
        if (acc != null) {
            acc.Stop();
        }
    }

    public virtual void PatrolState() {
        // Without waypoints the state changes nothing, so the actor keeps whatever target it
        // already had.
        if (patrolState.wayPoints.Length > 0) {
            if (boxCollider != null) {
                boxCollider.enabled = false;
            }
            if (capsuleCollider != null) {
                capsuleCollider.enabled = true;
            }
            nav.updateEveryXSecs = nav.defaultUpdateEveryXSecs;
            movement.speed = patrolState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = patrolState.turnSpeed;
            patrolState.distanceToPoint = Vector3.Distance(transform.position, patrolState.wayPoints[patrolState.currentPoint].position);
            // A waypoint counts as reached when the actor is within pointProximity of it. The
            // index then steps forward, or backward when reversing.
            if (!(patrolState.distanceToPoint > patrolState.pointProximity)) {
                if (!patrolState.reverseFlag) {
                    patrolState.currentPoint = patrolState.currentPoint + 1;
                } else {
                    patrolState.currentPoint = patrolState.currentPoint - 1;
                }
                // Without reverseAtEnd, moving past the last point loops back to 0. With
                // reverseAtEnd and 4 points, the order traced here is 0,1,2,3,3,2,1,0,1,2, because
                // the overflow to 4 becomes 3 and the underflow to -1 becomes 1.
                if (patrolState.currentPoint > patrolState.wayPoints.Length - 1 && !patrolState.reverseAtEnd) {
                    patrolState.currentPoint = 0;
                } else if (patrolState.currentPoint > patrolState.wayPoints.Length - 1 && patrolState.reverseAtEnd) {
                    patrolState.reverseFlag = true;
                    patrolState.currentPoint = patrolState.currentPoint - 1;
                }
                if (patrolState.currentPoint < 0) {
                    // Min keeps the index valid for a single-waypoint list, where Length-1 is 0.
                    patrolState.currentPoint = Mathf.Min(1, patrolState.wayPoints.Length - 1);
                    patrolState.reverseFlag = false;
                }
                nav.countdown = 0.001f;
            }
            nav.target = patrolState.wayPoints[patrolState.currentPoint];
        }
    }

    /// <summary>
    /// Bumping into another rigidbody while patrolling, other than this actor's own or the
    /// player's, restarts avoidance from scratch with a fresh setup and a full timeout.
    /// </summary>
    public virtual void OnControllerColliderHit(ControllerColliderHit hit) {
        if (
            (hit.rigidbody != null) && 
            (hit.rigidbody != gameObject.rigidbody) && 
            (hit.transform != Actors.player) && 
            state == NAV_AI_STATE.PATROL
            ) {
            avoidState.setup = false;
            avoidState.timeOutCounter = avoidState.timeOut;
            state = NAV_AI_STATE.AVOIDANCE;
        }
    }

    public virtual void OnCollisionEnter(Collision hit) {
        // This is the physics-collision counterpart of the controller hit above. In the editor it
        // also draws each contact normal as a white ray.
        if ((hit.rigidbody != null) && (hit.rigidbody != gameObject.rigidbody) && (hit.transform != Actors.player)) {
            if (Application.isEditor) {
                foreach (ContactPoint ui in hit.contacts) {
                    Debug.DrawRay(ui.point, ui.normal, Color.white);
                }
            }
            if (state == NAV_AI_STATE.PATROL) {
                avoidState.setup = false;
                avoidState.timeOutCounter = avoidState.timeOut;
                state = NAV_AI_STATE.AVOIDANCE;
            }
        }
    }

    public virtual void AvoidanceState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        // On first entry, the helper is placed 4 units behind and 4 units to the left of the actor
        // in world space. It is snapped to the closest NavMesh edge when one is found, and then
        // becomes the navigation target.
        if (!avoidState.setup) {
            avoidState.helper.position = transform.position;
            avoidState.helper.rotation = transform.rotation;
            avoidState.helper.Translate(-avoidState.helper.forward * 4 + -avoidState.helper.right * 4, Space.World);
            if (NavMesh.FindClosestEdge(avoidState.helper.position, out avoidState.navMeshHit, 1)) {
                avoidState.helper.position = avoidState.navMeshHit.position;
            }
            nav.target = avoidState.helper;
            avoidState.setup = true;
        }
        // Avoidance ends in IDLE either on arriving within proximity of the helper or when the
        // timeout runs out. The 0.1 countdown delays the next path update.
        avoidState.currentProximity = Vector3.Distance(transform.position, avoidState.helper.position);
        if (!(avoidState.currentProximity >= avoidState.proximity)) {
            state = NAV_AI_STATE.IDLE;
            nav.countdown = 0.1f;
        }
        if (!(avoidState.timeOutCounter <= 0)) {
            avoidState.timeOutCounter = avoidState.timeOutCounter - Time.deltaTime;
        } else {
            state = NAV_AI_STATE.IDLE;
            nav.countdown = 0.1f;
        }
    }

    /// <summary>
    /// Chase is one of the two states that enable the box collider instead of the capsule.
    /// </summary>
    public virtual void ChaseState() {
        if (boxCollider != null) {
            boxCollider.enabled = true;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = false;
        }
        nav.updateEveryXSecs = chaseState.updateEveryXSecs;
        if (chaseState.target != null) {
            // A new chase target triggers a quick path rebuild. It is also recorded as the
            // investigation target, and investigation is reset so that a later INVESTIGATE first
            // pauses 1 second and then heads for where this target is.
            if (nav.target != chaseState.target) {
                nav.target = chaseState.target;
                nav.countdown = 0.001f;
                investigateState.lastTarget = nav.target;
                investigateState.helper.position = Vector3.zero;
                investigateState.setup = false;
                investigateState.waitCounter = 1;
                investigateState.timeOutCounter = investigateState.timeOut;
            }
            movement.speed = chaseState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = chaseState.turnSpeed;
            chaseState.currentProximity = Vector3.Distance(transform.position, chaseState.target.position);
            // Close chase turns on inside the current weapon range, or inside
            // useCloseChaseAtProximity when that value is positive, unless close chase is
            // disabled.
            if (
                aic != null && 
                !chaseState.neverUseCloseChaseRoutine && 
                (chaseState.currentProximity < aic.attacking.currentWeaponRange || (chaseState.useCloseChaseAtProximity > 0 && !(chaseState.currentProximity >= chaseState.useCloseChaseAtProximity)))
                ) {
                // While close chase holds, the countdown is refilled every step, so Navigation()
                // never reaches zero and no path is rebuilt. Movement() steers straight at the
                // target instead.
                nav.countdown = chaseState.updateEveryXSecs;
                chaseState.useCloseChase = true;
            }
            else {
                chaseState.useCloseChase = false;
            }
            // A target tagged "Corpse" is dropped as if it were lost.
            if (chaseState.target.gameObject.tag == "Corpse") {
                nav.target = null;
                chaseState.useCloseChase = false;
                state = chaseState.whenLosingTargetUseMode;
                nav.countdown = 0.001f;
            }
            return;
        }
        // With no chase target, the actor falls back to whenLosingTargetUseMode, which Start
        // ensures is not CHASE itself.
        nav.target = null;
        chaseState.useCloseChase = false;
        state = chaseState.whenLosingTargetUseMode;
        nav.countdown = 0.001f;
    }

    public virtual void InvestigateState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        nav.updateEveryXSecs = nav.defaultUpdateEveryXSecs;
        // When Spawner reports the player outside the attack zone, the timeout is zeroed every
        // step. The timeout restarts when setup completes, so it is zeroed again on the next step
        // and the search ends right after setup.
        if (!RuntimeServices.EqualityOperator(typeof(Spawner), null) && !Spawner.playerInAttackZone) {
            investigateState.timeOutCounter = 0;
            nav.countdown = 0.001f;
        }
        // With nothing to investigate, the actor goes straight to onEndUseMode.
        if (!(investigateState.lastTarget != null)) {
            state = investigateState.onEndUseMode;
            nav.countdown = 0.001f;
            return;
        }
        // Setup phase: the actor stands still with no target or path until waitCounter runs out.
        // Then the helper is put at the last target's current position, snapped to a NavMesh edge
        // if one is found, and the timeout restarts.
        if (!investigateState.setup) {
            nav.target = null;
            nav.path = null;
            movement.speed = 0;
            movement.turnSpeed = 0;
            if (!(investigateState.waitCounter <= 0)) {
                investigateState.waitCounter = investigateState.waitCounter - Time.deltaTime;
            } else {
                investigateState.setup = true;
                investigateState.helper.position = investigateState.lastTarget.position;
                if (NavMesh.FindClosestEdge(investigateState.helper.position, out investigateState.navMeshHit, 1)) {
                    investigateState.helper.position = investigateState.navMeshHit.position;
                }
                nav.target = investigateState.helper;
                nav.countdown = 0.001f;
                investigateState.timeOutCounter = investigateState.timeOut;
            }
        } else {
            movement.speed = investigateState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = investigateState.turnSpeed;
            nav.target = investigateState.helper;
            investigateState.currentProximity = Vector3.Distance(transform.position, investigateState.helper.position);
            if (!(investigateState.currentProximity >= investigateState.proximity)) {
                state = investigateState.onEndUseMode;
                nav.countdown = 0.001f;
            }
            if (!(investigateState.timeOutCounter <= 0)) {
                investigateState.timeOutCounter = investigateState.timeOutCounter - Time.deltaTime;
            } else {
                state = investigateState.onEndUseMode;
                nav.countdown = 0.001f;
            }
        }
    }

    public virtual void FleeState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        nav.updateEveryXSecs = fleeState.updateEveryXSecs;
        // A missing flee target is filled from Scene.GetFleePoint, but only when Scene has a comp.
        if (fleeState.target == null && !RuntimeServices.EqualityOperator(typeof(Scene), null) && Scene.comp != null) {
            fleeState.target = Scene.GetFleePoint(transform);
        }
        if (fleeState.target != null && !fleeState.cower) {
            if (!fleeState.cower && nav.target != fleeState.target) {
                nav.target = fleeState.target;
                nav.countdown = 0.001f;
            }
            movement.speed = fleeState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = fleeState.turnSpeed;
            fleeState.currentProximity = Vector3.Distance(transform.position, fleeState.target.position);
            // On reaching the flee point, an actor with a cower animation clears its target and
            // stops for good, because cower is not cleared here. Otherwise it asks Scene for
            // another flee point and keeps running.
            if (!(fleeState.currentProximity > fleeState.proximity)) {
                if (fleeState.cowerAnimation != String.Empty) {
                    print("Stop pathfinding, we're gonna stay here and cower forever!");
                    fleeState.cower = true;
                    nav.target = null;
                }
                else {
                    print("find new Flee State!");
                    fleeState.target = Scene.GetFleePoint(transform);
                }
            }
        } else if (!fleeState.cower) {
            nav.target = null;
            state = NAV_AI_STATE.IDLE;
            nav.countdown = 0.001f;
        }
        // Temporary fleeing counts temporaryCountdown down and then switches to
        // onTemporaryEndUseMode. This runs even while cowering.
        if (!fleeState.onlyFleeTemporarilyForDuration) {
            return;
        }
        if (!(fleeState.temporaryCountdown <= 0)) {
            fleeState.temporaryCountdown = fleeState.temporaryCountdown - Time.deltaTime;
        } else {
            state = fleeState.onTemporaryEndUseMode;
        }
    }

    public virtual void WaitState() {
        if (boxCollider != null) {
            boxCollider.enabled = true;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = false;
        }
        // While waiting, the actor has no navigation target. If waitState.target is set, it turns
        // toward it at patrol turn speed. Movement() returns early in this state, so this is the
        // only rotation applied.
        if (waitState.waitForXSeconds > 0) {
            waitState.waitForXSeconds = waitState.waitForXSeconds - Time.deltaTime;
            nav.target = null;
            if (waitState.target != null) {
                movement.turnSpeed = patrolState.turnSpeed;
                // LookAt and then zeroing the x and z angles keeps only the heading, so the actor
                // turns about the vertical axis only. Lerp by deltaTime*turnSpeed closes a share
                // of the remaining angle each step; for example, 0.02*5 gives 10%.
                nav.rotationHelper.LookAt(waitState.target.position);
                Vector3 angles = nav.rotationHelper.localEulerAngles;
                angles.x = 0;
                nav.rotationHelper.localEulerAngles = angles;
                angles = nav.rotationHelper.localEulerAngles;
                angles.z = 0;
                nav.rotationHelper.localEulerAngles = angles;
                transform.rotation = Quaternion.Lerp(transform.rotation, nav.rotationHelper.rotation, Time.deltaTime * movement.turnSpeed);
            }
            return;
        }
        // When the wait ends, a cutscene controller, if set, gets control: the state becomes
        // CUTSCENE and its TaskComplete coroutine starts. Otherwise the actor moves on to
        // onEndUseMode.
        waitState.waitForXSeconds = 0;
        waitState.target = null;
        if (beingControlledBy != null) {
            state = NAV_AI_STATE.CUTSCENE;
            StartCoroutine_Auto(beingControlledBy.TaskComplete());
        } else {
            state = waitState.onEndUseMode;
        }
    }

    public virtual void MoveState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        nav.updateEveryXSecs = moveState.updateEveryXSecs;
        // With no move target the state changes nothing, and the actor stays in MOVE.
        if (moveState.target != null) {
            if (nav.target != moveState.target) {
                nav.target = moveState.target;
                nav.countdown = 0.001f;
            }
            movement.speed = moveState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = moveState.turnSpeed;
            moveState.currentProximity = Vector3.Distance(transform.position, moveState.target.position);
            // Arrival within proximity clears the target and either hands control to the cutscene
            // controller or switches to onEndUseMode, as WaitState does.
            if (!(moveState.currentProximity > moveState.proximity)) {
                moveState.target = null;
                if (beingControlledBy != null) {
                    state = NAV_AI_STATE.CUTSCENE;
                    StartCoroutine_Auto(beingControlledBy.TaskComplete());
                } else {
                    state = moveState.onEndUseMode;
                }
            }
        }
    }

    /// <summary>
    /// Follow never ends on arrival. Movement() uses currentProximity to stop and face the target
    /// when it is close, and the state ends only when the target is gone.
    /// </summary>
    public virtual void FollowState() {
        if (boxCollider != null) {
            boxCollider.enabled = false;
        }
        if (capsuleCollider != null) {
            capsuleCollider.enabled = true;
        }
        nav.updateEveryXSecs = followState.updateEveryXSecs;
        if (followState.target != null) {
            if (nav.target != followState.target) {
                nav.target = followState.target;
                nav.countdown = 0.001f;
            }
            movement.speed = followState.moveSpeed + nav.addRandomizedMovementValue;
            movement.turnSpeed = followState.turnSpeed;
            followState.currentProximity = Vector3.Distance(transform.position, followState.target.position);
        } else {
            state = followState.whenTargetIsLostSwitchToMode;
        }
    }

    /// <summary>
    /// Passing true skips the remaining countdown. Otherwise the path is recomputed only when the
    /// countdown reaches zero, and then the countdown refills with the current state's interval.
    /// </summary>
    public virtual void Navigation(bool instantUpdate) {
        if (instantUpdate) {
            nav.countdown = 0;
        }
        if (!(nav.countdown <= 0)) {
            nav.countdown = nav.countdown - Time.deltaTime;
            return;
        }
        nav.countdown = nav.updateEveryXSecs;
        if (nav.target != null) {
            if (NavMesh.CalculatePath(transform.position, nav.target.position, nav.navLayerMask, nav.NMPath)) {
                if (nav.debug) {
                    Debug.Log("Path Found for STATE: " + state.ToString());
                }
                movement.lastPointUpdated = -1;
                // The first NavMesh corner is the start position, so following begins at index 1.
                // Resetting lastPointUpdated to -1 lets corner advancement work again on the new
                // path.
                nav.path = nav.NMPath.corners;
                nav.pathIndex = 1;
                nav.move = true;
                return;
            }
            if (nav.debug) {
                Debug.Log("Problem getting path, switching to idle state. ");
            }
            // A target with no reachable path sends the actor to IDLE.
            state = NAV_AI_STATE.IDLE;
            return;
        }
        // With no target, path following stops, but the old path array is kept for gizmos.
        nav.move = false;
    }

    public virtual void Movement() {
        // When an actor character controller drives movement, the CharacterController is turned
        // off so that Move() uses only the former.
        if (movement.controller != null && acc != null) {
            movement.controller.enabled = false;
        }
        if ((bool) collider) {
            collider.enabled = true;
        }
        if ((bool) rigidbody) {
            rigidbody.isKinematic = false;
        }
        if (state == NAV_AI_STATE.WAITANDLOOK) {
            return;
        }
        // In chase with stopWithinProximity set, the actor stops and only turns to face the
        // target. It does so inside weapon range when no override distance is set, or inside
        // overrideStopProximityDistance when one is.
        if (state == NAV_AI_STATE.CHASE && aic != null && chaseState.stopWithinProximity && 
            (
                (!(chaseState.overrideStopProximityDistance > 0)) && 
                chaseState.currentProximity < aic.attacking.currentWeaponRange || 
                (chaseState.overrideStopProximityDistance > 0 && !(chaseState.currentProximity >= chaseState.overrideStopProximityDistance))
            )
            ) {
            nav.rotationHelper.LookAt(chaseState.target.position);
            Vector3 angles = nav.rotationHelper.localEulerAngles;
            angles.x = 0;
            nav.rotationHelper.localEulerAngles = angles;
            angles = nav.rotationHelper.localEulerAngles;
            angles.z = 0;
            nav.rotationHelper.localEulerAngles = angles;
            transform.rotation = Quaternion.Lerp(transform.rotation, nav.rotationHelper.rotation, Time.deltaTime * movement.turnSpeed);
            return;
        }
        // Close chase bypasses the path: the actor faces the target and moves straight forward,
        // except during a melee attack.
        if (state == NAV_AI_STATE.CHASE && chaseState.useCloseChase && (chaseState.target != null)) {
            nav.rotationHelper.LookAt(chaseState.target.position);
            Vector3 angles = nav.rotationHelper.localEulerAngles;
            angles.x = 0;
            nav.rotationHelper.localEulerAngles = angles;
            angles = nav.rotationHelper.localEulerAngles;
            angles.z = 0;
            nav.rotationHelper.localEulerAngles = angles;
            transform.rotation = Quaternion.Lerp(transform.rotation, nav.rotationHelper.rotation, Time.deltaTime * movement.turnSpeed);
            if (aic != null && !aic.attacking.isMeleeAttacking) {
                Move(nav.rotationHelper.forward * movement.speed);
            }
            return;
        }
        // A follower already inside its proximity only turns to face the target.
        if (state == NAV_AI_STATE.FOLLOW && aic != null && !(followState.currentProximity >= followState.proximity)) {
            nav.rotationHelper.LookAt(followState.target.position);
            Vector3 angles = nav.rotationHelper.localEulerAngles;
            angles.x = 0;
            nav.rotationHelper.localEulerAngles = angles;
            angles = nav.rotationHelper.localEulerAngles;
            angles.z = 0;
            nav.rotationHelper.localEulerAngles = angles;
            transform.rotation = Quaternion.Lerp(transform.rotation, nav.rotationHelper.rotation, Time.deltaTime * movement.turnSpeed);
        }
        else if ((!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended) || 
            state == NAV_AI_STATE.CUTSCENE || state == NAV_AI_STATE.MOVE || state == NAV_AI_STATE.FOLLOW || (state == NAV_AI_STATE.PATROL && !idleState.asLongAsDialogHasEnded)) {
            if (nav.move && !RuntimeServices.EqualityOperator(nav.path, null)) {
                if (nav.path.Length > 0 && nav.pathIndex < nav.path.Length) {
                    nav.rotationHelper.LookAt(nav.path[nav.pathIndex]);
                    Vector3 angles = nav.rotationHelper.localEulerAngles;
                    angles.x = 0;
                    nav.rotationHelper.localEulerAngles = angles;
                    angles = nav.rotationHelper.localEulerAngles;
                    angles.z = 0;
                    nav.rotationHelper.localEulerAngles = angles;
                    transform.rotation = Quaternion.Lerp(transform.rotation, nav.rotationHelper.rotation, Time.deltaTime * movement.turnSpeed);
                    nav.currentProximity = Vector3.Distance(transform.position, nav.path[nav.pathIndex]);
                    // The actor walks toward the current corner until it is within pathProximity.
                    // It then moves on to the next corner, and stays put once the last corner is
                    // reached.
                    if (!(nav.currentProximity < nav.pathProximity)) {
                        if (aic != null && !aic.attacking.isMeleeAttacking) {
                            Move(nav.rotationHelper.forward * movement.speed);
                        }
                    } else {
                        if (nav.pathIndex < nav.path.Length - 1 && !RuntimeServices.EqualityOperator(0 == movement.lastPointUpdated, nav.pathIndex)) {
                            movement.lastPointUpdated = nav.pathIndex;
                            nav.pathIndex = nav.pathIndex + 1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With acceleration on, the applied velocity moves toward dir by at most
    /// accelerationSpeed*deltaTime per step. For example, 10*0.02 gives a change of 0.2. Without
    /// the actor character controller, an enabled CharacterController's SimpleMove is used instead.
    /// </summary>
    public virtual void Move(Vector3 dir) {
        if (acc != null) {
            if (!movement.useAcceleration) {
                acc.Move(dir);
            }
            else {
                movement.currentAcceleratedMovement = Vector3.MoveTowards(movement.currentAcceleratedMovement, dir, movement.accelerationSpeed * Time.deltaTime);
                acc.Move(movement.currentAcceleratedMovement);
            }
        } else if (movement.controller != null && movement.controller.enabled) {
            movement.controller.SimpleMove(dir);
        }
    }

    public virtual void Animations() {
        if (aic != null && !aic.behaviour.talking) {
            // The actor counts as moving when the CharacterController or the rigidbody is faster
            // than 0.01 and the state's speed is positive. At runAnimationMagnitude or above the
            // run clip plays; below it, the walk clip plays.
            if ((movement.controller != null && !(movement.controller.velocity.magnitude <= 0.01f) && movement.speed > 0) || 
                ((bool) rigidbody && !(rigidbody.velocity.magnitude <= 0.01f) && !(movement.speed <= 0))
                ) {
                if ((movement.controller != null && movement.controller.velocity.magnitude >= movement.runAnimationMagnitude) || 
                    ((bool) rigidbody && rigidbody.velocity.magnitude >= movement.runAnimationMagnitude)
                    ) {
                    aic.attacking.moving = true;
                    aic.references.anim.CrossFade(aic.animations.run);
                } else {
                    aic.attacking.moving = true;
                    aic.references.anim.CrossFade(aic.animations.walk);
                }
            }
            else if (state == NAV_AI_STATE.FLEE && fleeState.cowerAnimation != String.Empty) {
                aic.references.anim.CrossFade(fleeState.cowerAnimation);
            } else {
                aic.references.anim.CrossFade(aic.animations.idle);
            }
        }
    }

    /// <summary>
    /// In the editor, the current path is drawn in red and the patrol route in blue. A closing
    /// segment from the last waypoint to the first is drawn only when the patrol loops instead of
    /// reversing.
    /// </summary>
    public virtual void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        if (!RuntimeServices.EqualityOperator(nav.path, null)) {
            if (nav.path.Length > 1 && !nav.hideGizmos) {
                for (int i = 0; i < nav.path.Length - 1; i++) {
                    if (!RuntimeServices.EqualityOperator(nav.path[i + 1], null) && !RuntimeServices.EqualityOperator(nav.path[i], null)) {
                        Gizmos.DrawLine(nav.path[i], nav.path[i + 1]);
                    }
                }
            }
        }
        Gizmos.color = Color.blue;
        if (patrolState.wayPoints.Length > 1 && !nav.hideGizmos) {
            for (int j = 0; j < patrolState.wayPoints.Length - 1; j++) {
                if (patrolState.wayPoints[j + 1] != null && patrolState.wayPoints[j] != null) {
                    Gizmos.DrawLine(patrolState.wayPoints[j].position, patrolState.wayPoints[j + 1].position);
                }
            }
            if (!patrolState.reverseAtEnd) {
                if (patrolState.wayPoints.Length > 1) {
                    Gizmos.DrawLine(patrolState.wayPoints[patrolState.wayPoints.Length - 1].position, patrolState.wayPoints[0].position);
                }
            }
        }
    }

    public virtual void Main() {
    }

    /// <summary>
    /// Gates all per-step work. Its mode, stun, talking and hit flags, weapon range, melee flag,
    /// animation names and animation component are read throughout.
    /// </summary>
    public AI_ActorController aic;
    /// <summary>
    /// When present, it receives all movement through Move() and is stopped while idle, and the
    /// CharacterController is disabled.
    /// </summary>
    public ActorCharacterController acc;
    /// <summary>
    /// Enabled, with the capsule disabled, only in CHASE and WAITANDLOOK. Every other handled state
    /// does the reverse.
    /// </summary>
    public BoxCollider boxCollider;
    public CapsuleCollider capsuleCollider;
    /// <summary>
    /// When set, finishing MOVE or WAITANDLOOK switches to CUTSCENE and starts this controller's
    /// TaskComplete coroutine.
    /// </summary>
    public AI_Cutscene_Controller beingControlledBy;
    /// <summary>
    /// Read by States() each step. State handlers, collision callbacks, Navigation() and
    /// FixedUpdate all write it.
    /// </summary>
    public NAV_AI_STATE state;
    /// <summary>
    /// Shared navigation data: the target, countdown, update interval, computed path and the
    /// current corner index.
    /// </summary>
    public AI_Navigation nav;
    public AI_Movement movement;
    public string _;
    /// <summary>
    /// Each of these per-state settings holds its own speeds, proximities, timers and fallback
    /// modes. The handler for that state reads it, and sometimes other handlers do too, as
    /// ChaseState does with investigateState.
    /// </summary>
    public Idle_NavAIState idleState;
    public Patrol_NavAIState patrolState;
    public Chase_NavAIState chaseState;
    public Investigate_NavAIState investigateState;
    public Avoidance_NavAIState avoidState;
    public Flee_NavAIState fleeState;
    public WaitAndLook_NavAIState waitState;
    public Move_NavAIState moveState;
    public Follow_NavAIState followState;
}
