/*
 * Drives a NavigationAI actor, found by name, through an ordered list of scripted tasks and then
 * destroys its own GameObject. Start waits for any running dialog, claims the actor through
 * ai.beingControlledBy, configures extra animation layers and launches task 0. RunTask stores the
 * task in taskToRepeat and re-invokes RunTaskRepeating every 3 seconds, which pushes the task into
 * the actor's state; TaskComplete cancels that and moves to the next task. Once Start sets
 * started, FixedUpdate destroys the controller when it loses the actor, and calls ForceEnd on
 * request or when dialog ends, which applies every task's end result at once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[Serializable]
public class AI_Cutscene_Controller : MonoBehaviour
{
	[Header("References")]
	public string targetToFind;
	/// <summary>
	/// ai and aic are both overwritten in Start from the object found by targetToFind.
	/// </summary>
	public NavigationAI ai;
	public AI_ActorController aic;
	/// <summary>
	/// Replaced in Start by the actor's own Animation when aic.references.anim exists; task
	/// animations are only played when it is non-null.
	/// </summary>
	public Animation anim;

	[Header("Setup")]
	public Transform[] helperTransforms;
	/// <summary>
	/// Applied in Start to anim: each entry's clip gets its layer and wrap mode, then that layer is
	/// synced.
	/// </summary>
	public AICC_Animations[] setupExtraAnimations = new AICC_Animations[0];
	/// <summary>
	/// Mixes settings with runtime flags: aliveTime and forceEndNow change while running, and
	/// another controller can set forceEndNow to evict this one.
	/// </summary>
	public AICC_Options options;

	[Header("Tasks")]
	public int currentTask;
	public AICC_Tasks[] tasks;

	/// <summary>
	/// Stays false until Start finishes setup, so FixedUpdate does nothing before then.
	/// </summary>
	private bool started;
	/// <summary>
	/// The task RunTaskRepeating re-applies; it is kept in a field because InvokeRepeating calls
	/// the method by name without arguments.
	/// </summary>
	private AICC_Tasks taskToRepeat;

	public IEnumerator Start ()
	{
		yield return null;

		NavMeshHit meshHit = new NavMeshHit ();

		for (int i = 0; i < helperTransforms.Length; i++)
		{
			if (helperTransforms [i] != null)
			{
				// The helper is only moved when an edge point is found; otherwise it keeps its
				// placed position.
				if (NavMesh.FindClosestEdge (helperTransforms [i].position, out meshHit, 1))
				{
					helperTransforms [i].position = meshHit.position;
				}
			}
		}

		// Both the object and its NavigationAI must exist; otherwise the else branch logs and
		// destroys this controller.
		if (GameObject.Find (targetToFind) != null && GameObject.Find (targetToFind).GetComponent (typeof(NavigationAI)) != null)
		{
			ai = (NavigationAI)GameObject.Find (targetToFind).GetComponent (typeof(NavigationAI));
			aic = (AI_ActorController)GameObject.Find (targetToFind).GetComponent (typeof(AI_ActorController));

			if (DialogUI.dui != null)
			{
				// Only when a DialogUI instance exists; the cutscene does not begin while
				// DialogUI.ended is false.
				while (!DialogUI.ended) // Wait for current conversation to end.
				{
					yield return null;
				}
			}

			// Drops any reference either dialog system holds to this actor as its next speaker.
			if (typeof(DialogUI) != null && !DialogUI.ended && DialogUI.aiShouldTalk == aic)
			{
				DialogUI.aiShouldTalk = null;
			}

			if (typeof(MiniDialogUI) != null && MiniDialogUI.com != null && MiniDialogUI.com.actorToTalk == aic)
			{
				MiniDialogUI.com.actorToTalk = null;
			}

			// Only one controller may own an actor: a different owner gets forceEndNow, which its
			// FixedUpdate turns into ForceEnd; with no other owner, forceTakeOverAtStart claims
			// the actor already here.
			if (ai.beingControlledBy != null && ai.beingControlledBy != this)
			{
				ai.beingControlledBy.options.forceEndNow = true;
			}
			else if (options.forceTakeOverAtStart)
			{
				ai.beingControlledBy = this;
			}

			// One frame passes between the eviction request and the takeover below.
			yield return null;

			if (aic != null && aic.references.anim != null)
			{
				anim = aic.references.anim;

				if (setupExtraAnimations.Length > 0)
				{
					for (int i = 0; i < setupExtraAnimations.Length; i++)
					{
						if (setupExtraAnimations [i] != null)
						{
							// animName must name a clip that exists on the actor's Animation.
							anim [setupExtraAnimations [i].animName].layer = setupExtraAnimations [i].layer;
							anim [setupExtraAnimations [i].animName].wrapMode = setupExtraAnimations [i].wrap;
							anim.SyncLayer (setupExtraAnimations [i].layer);
						}
					}
				}
			}

			// Requires a non-null first task; the actor is put in CUTSCENE with its nav target
			// cleared, ownership is taken and task 0 starts.
			if (tasks.Length > 0 && tasks [0] != null)
			{
				ai.state = NAV_AI_STATE.CUTSCENE;
				ai.nav.target = null;
				ai.beingControlledBy = this;

				currentTask = 0;
				RunTask (tasks [0]);
			}
			else
			{
				Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> Destroyed At Start Because We don't have any tasks setup.");
				Destroy (gameObject);
				yield break;
			}
		}
		else
		{
			Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> Destroyed At Start Because We Couldn't find target: " + targetToFind);
			Destroy (gameObject);
			yield break;
		}

		// Reached only after a successful start; for each listed name, the object GameObject.Find
		// returns is destroyed.
		if (options.findAndDestroyGameObjectsAtStart != null && options.findAndDestroyGameObjectsAtStart.Length > 0)
		{
			for (int i = 0; i < options.findAndDestroyGameObjectsAtStart.Length; i++)
			{
				if (GameObject.Find (options.findAndDestroyGameObjectsAtStart [i]) != null)
				{
					Destroy (GameObject.Find (options.findAndDestroyGameObjectsAtStart [i]));
				}
			}
		}

		if (options.setPlayerPrefsAtStart != null && options.setPlayerPrefsAtStart.Length > 0)
		{
			for (int i = 0; i < options.setPlayerPrefsAtStart.Length; i++)
			{
				// Entries that are null or have an empty key are skipped; the rest are written
				// through Engine.SetInt.
				if (options.setPlayerPrefsAtStart [i] != null && options.setPlayerPrefsAtStart [i].key != string.Empty)
				{
					Engine.SetInt (options.setPlayerPrefsAtStart [i].key, options.setPlayerPrefsAtStart [i].value);
				}
			}
		}

		started = true;
		yield return null;
	}

	public void FixedUpdate ()
	{
		if (started)
		{
			// Counted in fixed time because this runs on the physics step.
			options.aliveTime += Time.fixedDeltaTime;

			// After 4 seconds the controller removes itself if it no longer owns the actor, for
			// example after another controller claimed it in its own Start.
			if (options.aliveTime > 4 && (ai == null || ai.beingControlledBy != this))
			{
				Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> Destroyed Because We don't have a NavigationAI target");
				Destroy (gameObject);
			}

			// && binds tighter than ||, so this reads forceEndNow && (!dontForceEndIfOnLastTask ||
			// currentTask < tasks.Length - 1): with 3 tasks and dontForceEndIfOnLastTask set, a
			// request at currentTask 2 is ignored, one at currentTask 1 ends the cutscene.
			if (options.forceEndNow == true && options.dontForceEndIfOnLastTask == false || options.forceEndNow == true && options.dontForceEndIfOnLastTask == true && currentTask < tasks.Length - 1)
			{
				Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> Something triggered FORCE END NOW");
				// Both flags are cleared before ForceEnd so neither check fires again on a later
				// step before the object is gone.
				options.forceEndIfThereIsNoDialogPlaying = false;
				options.forceEndNow = false;
				ForceEnd ();
			}

			// forceEndIfThereIsNoDialogPlaying defaults to true, so by default the cutscene is cut
			// short once 4 seconds have passed and DialogUI reports ended.
			if (options.forceEndIfThereIsNoDialogPlaying == true && options.aliveTime > 4 && typeof(DialogUI) != null && DialogUI.ended == true)
			{
				Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> DialogUI has ended, so we're Forcing End");
				options.forceEndIfThereIsNoDialogPlaying = false;
				options.forceEndNow = false;
				ForceEnd ();
			}
		}
	}

	/// <summary>
	/// Stops the repeating task, then after one frame starts the next one; on the last index
	/// (currentTask 2 of 3 tasks) it sets the actor IDLE and destroys the controller instead.
	/// </summary>
	public IEnumerator TaskComplete ()
	{
		print ("TaskComplete()");
		CancelInvoke ("RunTaskRepeating");

		if (tasks [currentTask].waitAndLookAnimation != string.Empty && anim != null)
		{
			// Blending to weight 0 fades the task's wait-and-look animation out.
			anim.Blend (tasks [currentTask].waitAndLookAnimation, 0.0f);
		}

		if (currentTask < tasks.Length - 1)
		{
			yield return null;
			currentTask += 1;
			RunTask (tasks [currentTask]);
		}
		else
		{
			ai.state = NAV_AI_STATE.IDLE;
			print ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> We've completed all tasks! Destroying gameObject!");
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Applies every task's end result in array order, not just the remaining ones, so the actor
	/// ends where the last positioning task with a resolved target puts it; then it snaps to the
	/// nearest navmesh edge, stops the repeating task and destroys the controller.
	/// </summary>
	public void ForceEnd ()
	{
		for (int i = 0; i < tasks.Length; i++)
		{
			if (tasks [i] != null)
			{
				if (tasks [i].taskToUse == AICC_TASK_STATES.INSTANT)
				{
					// A name that finds an object overrides the assigned transform, and the
					// override is stored on the task.
					if (tasks [i].instantFindPosition != string.Empty && GameObject.Find (tasks [i].instantFindPosition) != null)
					{
						tasks [i].instantStartPos = GameObject.Find (tasks [i].instantFindPosition).transform;
					}

					if (tasks [i].instantFindDirection != string.Empty && GameObject.Find (tasks [i].instantFindDirection) != null)
					{
						tasks [i].instantFaceDirection = GameObject.Find (tasks [i].instantFindDirection).transform;
					}

					if (tasks [i].instantStartPos)
					{
						// When the target is the player, the actor is placed 1.5 units in front of
						// the player rather than on the player's position.
						if (tasks [i].instantStartPos != Actors.player)
						{
							ai.transform.position = tasks [i].instantStartPos.position;
						}
						else
						{
							ai.transform.position = tasks [i].instantStartPos.position + (tasks [i].instantStartPos.forward * 1.5f);
						}
					}

					if (tasks [i].instantFaceDirection)
					{
						// LookAt can tilt the actor toward a higher or lower target; zeroing the x
						// and z angles keeps only the yaw so the actor stays upright.
						ai.transform.LookAt (tasks [i].instantFaceDirection);
						Vector3 euler = ai.transform.localEulerAngles;
						euler.x = 0;
						ai.transform.localEulerAngles = euler;
						euler = ai.transform.localEulerAngles;
						euler.z = 0;
						ai.transform.localEulerAngles = euler;
					}
				}
				else if (tasks [i].taskToUse == AICC_TASK_STATES.WAITANDLOOK)
				{
					if (tasks [i].waitAndLookAnimation != string.Empty && anim != null)
					{
						anim.Blend (tasks [i].waitAndLookAnimation, 0.0f);
					}

					if (tasks [i].waitAndLookFindTarget != string.Empty && GameObject.Find (tasks [i].waitAndLookFindTarget) != null)
					{
						tasks [i].waitAndLookTarget = GameObject.Find (tasks [i].waitAndLookFindTarget).transform;
					}

					if (tasks [i].waitAndLookTarget)
					{
						ai.transform.LookAt (tasks [i].waitAndLookTarget);
						Vector3 euler = ai.transform.localEulerAngles;
						euler.x = 0;
						ai.transform.localEulerAngles = euler;
						euler = ai.transform.localEulerAngles;
						euler.z = 0;
						ai.transform.localEulerAngles = euler;
					}
				}
				else if (tasks [i].taskToUse == AICC_TASK_STATES.MOVE)
				{
					if (tasks [i].findTargetToMoveTo != string.Empty && GameObject.Find (tasks [i].findTargetToMoveTo) != null)
					{
						tasks [i].moveTo = GameObject.Find (tasks [i].findTargetToMoveTo).transform;
					}

					if (tasks [i].moveTo)
					{
						if (tasks [i].moveTo != Actors.player)
						{
							ai.transform.position = tasks [i].moveTo.position;
						}
						else
						{
							// Same player offset as above, but the distance is the task's
							// moveProximity, 2.5 units by default.
							ai.transform.position = tasks [i].moveTo.position + (tasks [i].moveTo.forward * tasks [i].moveProximity);
						}
					}
				}
				else if (tasks [i].taskToUse == AICC_TASK_STATES.DIE)
				{
					// DIE tasks go through InflictDamage, passing the task's dieCritically and
					// dieInStealth flags.
					if ((AI_ActorController)ai.gameObject.GetComponent (typeof(AI_ActorController)) != null)
					{
						var aic = (AI_ActorController)ai.gameObject.GetComponent (typeof(AI_ActorController));
						aic.InflictDamage (1000000, 1f, 1f, null, tasks [i].dieCritically, true, tasks [i].dieInStealth, null, false, 0f, HIT_STYLE.DEFAULT);
					}
				}
			}
		}

		NavMeshHit hit = new NavMeshHit ();

		// Keeps the teleported actor on the navmesh edge nearest its new position when one is
		// found.
		if (NavMesh.FindClosestEdge (ai.transform.position, out hit, 1))
		{
			ai.transform.position = hit.position;
		}

		CancelInvoke ("RunTaskRepeating");
		Destroy (gameObject);
	}

	/// <summary>
	/// Performs a task's one-off side effects, pre-sets the wait duration, then schedules
	/// RunTaskRepeating immediately and every 3 seconds until TaskComplete or ForceEnd cancels it;
	/// a null task is only logged.
	/// </summary>
	public void RunTask (AICC_Tasks task)
	{
		if (task != null)
		{
			// Both arrays must be non-null; null elements inside them are skipped.
			if (task.createObjectsAtStart.Length > 0)
			{
				for (int i = 0; i < task.createObjectsAtStart.Length; i++)
				{
					if (task.createObjectsAtStart [i])
					{
						Instantiate (task.createObjectsAtStart [i]);
					}
				}
			}

			if (task.activateObjectsAtStart.Length > 0)
			{
				for (int i = 0; i < task.activateObjectsAtStart.Length; i++)
				{
					if (task.activateObjectsAtStart [i])
					{
						task.activateObjectsAtStart [i].SetActive (true);
					}
				}
			}

			if (task.taskToUse == AICC_TASK_STATES.WAITANDLOOK && task.waitAndLookFindTarget != string.Empty && GameObject.Find (task.waitAndLookFindTarget) != null)
			{
				task.waitAndLookTarget = GameObject.Find (task.waitAndLookFindTarget).transform;
			}

			if (task.taskToUse == AICC_TASK_STATES.WAITANDLOOK && task.waitAndLookTarget)
			{
				// The wait duration is set once here, while the look target is re-applied on every
				// repeat.
				ai.waitState.waitForXSeconds = task.waitAndLookDuration;
			}

			taskToRepeat = task;
			InvokeRepeating ("RunTaskRepeating", 0.0f, 3.0f);
		}
		else
		{
			Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) Cannot setup task because it was null.");
		}
	}

	/// <summary>
	/// INSTANT teleports and starts TaskComplete at once; WAITANDLOOK, MOVE and DIE set the actor's
	/// state and only advance when TaskComplete is called. A task whose target cannot be resolved
	/// sets the actor IDLE and destroys the controller.
	/// </summary>
	public void RunTaskRepeating ()
	{
		AICC_Tasks t = taskToRepeat;

		if (options.debugTaskProgress)
		{
			Debug.Log ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> TASK (" + currentTask + ") : " + t.description);
		}

		if (t.taskToUse == AICC_TASK_STATES.INSTANT)
		{
			if (t.instantFindPosition != string.Empty && GameObject.Find (t.instantFindPosition) != null)
			{
				t.instantStartPos = GameObject.Find (t.instantFindPosition).transform;
			}

			if (t.instantFindDirection != string.Empty && GameObject.Find (t.instantFindDirection) != null)
			{
				t.instantFaceDirection = GameObject.Find (t.instantFindDirection).transform;
			}

			if (t.instantStartPos)
			{
				// Unlike ForceEnd, no offset is added when the start position is the player.
				ai.transform.position = t.instantStartPos.position;
			}

			if (t.instantFaceDirection)
			{
				ai.transform.LookAt (t.instantFaceDirection);
				Vector3 euler = ai.transform.localEulerAngles;
				euler.x = 0;
				ai.transform.localEulerAngles = euler;
				euler = ai.transform.localEulerAngles;
				euler.z = 0;
				ai.transform.localEulerAngles = euler;
			}

			StartCoroutine_Auto (TaskComplete ());
		}
		else if (t.taskToUse == AICC_TASK_STATES.WAITANDLOOK)
		{
			if (t.waitAndLookAnimation != string.Empty && anim != null)
			{
				anim.CrossFade (t.waitAndLookAnimation);
				print ("AI_CUTSCENE_CONTROLLER: Playing Animation: " + t.waitAndLookAnimation);
			}

			if (t.waitAndLookFindTarget != string.Empty && GameObject.Find (t.waitAndLookFindTarget) != null)
			{
				// Looking the name up on every repeat picks up whichever object currently has that
				// name.
				t.waitAndLookTarget = GameObject.Find (t.waitAndLookFindTarget).transform;
			}

			if (t.waitAndLookTarget)
			{
				ai.waitState.target = t.waitAndLookTarget;
				ai.state = NAV_AI_STATE.WAITANDLOOK;
			}
			else
			{
				ai.state = NAV_AI_STATE.IDLE;
				print ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> There was a problem setting up the WAIT AND LOOK Task!");
				Destroy (gameObject);
			}
		}
		else if (t.taskToUse == AICC_TASK_STATES.MOVE)
		{
			if (t.findTargetToMoveTo != string.Empty && GameObject.Find (t.findTargetToMoveTo) != null)
			{
				t.moveTo = GameObject.Find (t.findTargetToMoveTo).transform;
			}

			if (t.moveTo)
			{
				// Copies the task's movement settings into the actor's move state on every repeat,
				// so a target found by name later replaces the earlier one.
				ai.moveState.target = t.moveTo;
				ai.moveState.moveSpeed = t.moveSpeed;
				ai.moveState.turnSpeed = t.turnSpeed;
				ai.moveState.proximity = t.moveProximity;
				ai.moveState.updateEveryXSecs = t.updatePathEveryXSecs;
				ai.state = NAV_AI_STATE.MOVE;
			}
			else
			{
				ai.state = NAV_AI_STATE.IDLE;
				print ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> There was a problem setting up the MOVE Task!");
				Destroy (gameObject);
			}
		}
		else if (t.taskToUse == AICC_TASK_STATES.DIE)
		{
			if ((AI_ActorController)ai.gameObject.GetComponent (typeof(AI_ActorController)) != null)
			{
				var aic = (AI_ActorController)ai.gameObject.GetComponent (typeof(AI_ActorController));
				// Runs again on each repeat until TaskComplete cancels the invoke.
				aic.InflictDamage (1000000, 1f, 1f, null, t.dieCritically, true, t.dieInStealth, null, false, 0f, HIT_STYLE.DEFAULT);
			}
			else
			{
				ai.state = NAV_AI_STATE.IDLE;
				print ("( AI_CUTSCENE_CONTROLLER: " + gameObject.name + " ) -> Couldn't find the AI_ActorController to use the DIE state!");
				Destroy (gameObject);
			}
		}
	}
}

/// <summary>
/// One extra animation entry configured in Start; layer defaults to 20.
/// </summary>
[Serializable]
public class AICC_Animations
{
	public string animName;
	public int layer = 20;
	public WrapMode wrap;

	public AICC_Animations ()
	{
		
	}
}

/// <summary>
/// Settings and runtime flags for one controller; FixedUpdate counts aliveTime up, and a controller
/// taking over the same actor can set forceEndNow.
/// </summary>
[Serializable]
public class AICC_Options
{
	public float aliveTime;
	public bool forceEndIfThereIsNoDialogPlaying = true;
	public bool forceEndNow;
	public bool dontForceEndIfOnLastTask;
	public bool debugTaskProgress;
	public bool forceTakeOverAtStart;
	public string[] findAndDestroyGameObjectsAtStart;
	public AICC_SetPlayerPrefs[] setPlayerPrefsAtStart;

	public AICC_Options ()
	{

	}
}

/// <summary>
/// A key/value pair that Start writes through Engine.SetInt; an empty key is skipped.
/// </summary>
[Serializable]
public class AICC_SetPlayerPrefs
{
	public string key = String.Empty;
	public int value;

	public AICC_SetPlayerPrefs ()
	{
		
	}
}

/// <summary>
/// One scripted step; only the fields for taskToUse matter, and each find-by-name string that
/// matches an object replaces its Transform field whenever the task runs or is force-ended.
/// </summary>
[Serializable]
public class AICC_Tasks
{
	public string description;
	public AICC_TASK_STATES taskToUse = AICC_TASK_STATES.MOVE;

	public string instantFindPosition;
	public string instantFindDirection;
	public Transform instantStartPos;
	public Transform instantFaceDirection;

	public float waitAndLookDuration = 3;
	public string waitAndLookFindTarget;
	public Transform waitAndLookTarget;
	public string waitAndLookAnimation;

	public string findTargetToMoveTo;
	public Transform moveTo;
	public float moveSpeed = 0.6f;
	public float turnSpeed = 1;
	public float moveProximity = 2.5f;
	public float updatePathEveryXSecs = 8f;

	public bool dieCritically = true;
	public bool dieInStealth = true;

	public GameObject[] createObjectsAtStart;
	public GameObject[] activateObjectsAtStart;

	public AICC_Tasks ()
	{
		
	}
}
