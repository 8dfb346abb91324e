/*
 * Other scripts read the static arrays and flags filled here. Awake and each level load reset the
 * kill count and both alert flags and zero the counter, so the next fixed step rescans; after that
 * Rescan runs once per second of fixed time, and on every fixed step the AI list from the last
 * rescan gets its TimedFixedUpdate call. CanDetectPlayer and Alarm work from the player and the AI
 * list cached by the last rescan, so anything spawned since then is missed until the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public enum ALARM_TYPE { AUDIO, CORPSE }

// The scene registry of the player, the actors and everything damageable. It rescans the scene when its
// counter runs out, refreshing each Alliance's status, and drives every live AI_ActorController's TimedFixedUpdate.
[System.Serializable]
public class Actors : MonoBehaviour {
	public static Actors theActors;
	
	public static Transform player;
	public static PlayerController pc;
	public static PlayerAnimations pa;
	public static Transform WayPoints;
	
	public static int playerKills;
	public static bool playerDetected;
	public static bool alarmed;
	public static bool playerCloaked;
	public static bool stopAllMovementAI;
	
	public static Transform[] enemies = new Transform[0];
	public static Transform[] enemyAndNeutralTransforms = new Transform[0];
	public static AI_ActorController[] enemyAICs = new AI_ActorController[0];
	public static AI_ActorController[] enemyAndNeutralAICs = new AI_ActorController[0];
	public static Transform[] nonThreats = new Transform[0];
	public static TurretAI[] turretAIs = new TurretAI[0];
	public static Transform[] breakables = new Transform[0];
	public static Transform[] cover = new Transform[0];
	public static Transform[] dynamicCover = new Transform[0];
	public static GameObject[] corpses = new GameObject[0];
	public static GameObject[] list = new GameObject[0];
	
	private static AI_ActorController[] aics = new AI_ActorController[0];
	private const float rescanEveryXSecs = 1;
	private const float viewAngle = 60; // half the view cone, in degrees
	/// <summary>
	/// One bit per physics layer (9, 11, 16, 17 and 18, 461312 in all); a collider on any of them
	/// blocks CanDetectTarget's line of sight.
	/// </summary>
	private const int sightLayerMask = 1 << 9 | 1 << 11 | 1 << 16 | 1 << 17 | 1 << 18;
	
	/// <summary>
	/// Seconds left until the next rescan; zeroed on level load, so the first fixed step after it
	/// rescans at once.
	/// </summary>
	public float counter;
	
	public virtual void Awake () {
		theActors = this;
		// Shares the per-level reset, so the first scene gets it too.
		OnLevelWasLoaded(0);
	}
	
	public virtual void OnLevelWasLoaded (int level) {
		WayPoints = transform.Find("WayPoints");
		playerKills = 0;
		playerDetected = false;
		alarmed = false;
		counter = 0;
	}
	
	public virtual void FixedUpdate () {
		counter -= Time.fixedDeltaTime;
		if (counter <= 0) {
			counter = rescanEveryXSecs;
			Rescan();
		}
		
		// Dead AIs stay in aics and still get the call while enabled and active; this holds until
		// the next rescan.
		foreach (AI_ActorController aic in aics) {
			if (aic != null && aic.enabled && aic.gameObject.activeInHierarchy) { aic.TimedFixedUpdate(); }
		}
	}
	
	void Rescan () {
		// Found by object name, so the player object must be named Player; without it player, pc
		// and pa all become null.
		GameObject p = GameObject.Find("Player");
		player = p != null ? p.transform : null;
		pc = p != null ? (PlayerController)p.GetComponent(typeof(PlayerController)) : null;
		pa = p != null ? (PlayerAnimations)p.GetComponent(typeof(PlayerAnimations)) : null;
		
		// Statuses are refreshed first, so the sorting below reads this rescan's answers.
		foreach (Alliance a in FindObjectsOfType(typeof(Alliance))) { a.status = Alliances.Determine(a.alliance); }
		
		List<Transform> en = new List<Transform>(), enn = new List<Transform>(), nt = new List<Transform>();
		List<AI_ActorController> enA = new List<AI_ActorController>(), ennA = new List<AI_ActorController>(), all = new List<AI_ActorController>();
		// FindObjectsOfType returns only active objects, so inactive non-threats from the previous
		// list are carried over here or they would drop out.
		foreach (Transform t in nonThreats) {
			if (t != null && !t.gameObject.activeInHierarchy) { nt.Add(t); } // NPCs that SafeZones switched off
		}
		// Both flags are rebuilt from scratch: detected if any live AI targets the player, alarmed
		// if any is investigating.
		playerDetected = false;
		alarmed = false;
		
		foreach (AI_ActorController aic in FindObjectsOfType(typeof(AI_ActorController))) {
			all.Add(aic);
			// Dead or disabled AIs still go into all, so they keep their TimedFixedUpdate call,
			// but they stay out of every threat list.
			if (aic.mode == AIMODE.DEAD || !aic.enabled) { continue; }
			Alliance a = (Alliance)aic.GetComponent(typeof(Alliance));
			if (a != null && a.status == ALLIANCE_STATUS.ENEMY) {
				en.Add(aic.transform);
				enA.Add(aic);
			}
			// An enemy lands in both enemy lists; an AI with no Alliance, or any status other than
			// ENEMY and NEUTRAL, counts as a non-threat.
			if (a != null && (a.status == ALLIANCE_STATUS.ENEMY || a.status == ALLIANCE_STATUS.NEUTRAL)) {
				enn.Add(aic.transform);
				ennA.Add(aic);
			}
			else { nt.Add(aic.transform); }
			if (player != null && aic.attacking.target == player) { playerDetected = true; }
			if (aic.references.nai != null && aic.references.nai.state == NAV_AI_STATE.INVESTIGATE) { alarmed = true; }
		}
		foreach (NPC npc in FindObjectsOfType(typeof(NPC))) { nt.Add(npc.transform); }
		
		List<Transform> br = new List<Transform>(), cv = new List<Transform>(), dc = new List<Transform>();
		List<GameObject> ls = new List<GameObject>();
		foreach (Damager d in FindObjectsOfType(typeof(Damager))) {
			// The player is left out of list; breakables are picked by the authored ALLIANCE, not
			// by the computed status.
			if (d.transform == player) { continue; }
			ls.Add(d.gameObject);
			Alliance a = (Alliance)d.GetComponent(typeof(Alliance));
			if (a != null && a.alliance == ALLIANCE.BREAKABLE) { br.Add(d.transform); }
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Cover")) {
			// Cover with a Rigidbody is listed apart as dynamicCover.
			if (go.rigidbody != null) { dc.Add(go.transform); }
			else { cv.Add(go.transform); }
		}
		
		// Every array is swapped in at the end, so readers keep the previous lists until the whole
		// scan is done.
		aics = all.ToArray();
		enemies = en.ToArray();
		enemyAICs = enA.ToArray();
		enemyAndNeutralTransforms = enn.ToArray();
		enemyAndNeutralAICs = ennA.ToArray();
		nonThreats = nt.ToArray();
		turretAIs = (TurretAI[])FindObjectsOfType(typeof(TurretAI));
		breakables = br.ToArray();
		cover = cv.ToArray();
		dynamicCover = dc.ToArray();
		corpses = GameObject.FindGameObjectsWithTag("Corpse");
		list = ls.ToArray();
	}
	
	public static bool CanDetectPlayer (Transform viewer) {
		// Besides answering, a successful check sets playerDetected, which stays set until the
		// next rescan recomputes it.
		if (playerCloaked || player == null || !CanDetectTarget(viewer, player)) { return false; }
		playerDetected = true;
		return true;
	}
	
	// By distance, view cone and line of sight.
	public static bool CanDetectTarget (Transform viewer, Transform target) {
		Vector3 to = target.position - viewer.position;
		// Distance is measured in 3D and checked only when a Scene component exists; the cone test
		// below ignores height.
		if (Scene.comp != null && to.magnitude > Scene.comp.actorDistances.actorDetectionDistance) { return false; }
		to.y = 0;
		// viewAngle is half the cone, so the whole cone spans 120 degrees and a target 70 degrees
		// off the viewer's forward fails; a target within 0.01 horizontally skips the cone test.
		if (to.magnitude > 0.01f && Vector3.Angle(viewer.forward, to) > viewAngle) { return false; }
		// The ray runs from 1.5 units above the viewer to 0.5 above the target.
		return !Physics.Linecast(viewer.position + new Vector3(0, 1.5f, 0), target.position + new Vector3(0, 0.5f, 0), sightLayerMask);
	}
	
	/// <summary>
	/// A radius of -1 makes each AI use its own attacking.proximity instead.
	/// </summary>
	public static void Alarm (Vector3 position, ALARM_TYPE type) { Alarm(position, type, -1); }
	
	// Sends the AIs that respond to alarms and hear it (within radius, or their own detection distance) to investigate.
	public static void Alarm (Vector3 position, ALARM_TYPE type, float radius) {
		// Set even when no AI hears the alarm.
		alarmed = true;
		// Uses the AI list cached by the last rescan, so AIs spawned since then are not reached.
		foreach (AI_ActorController aic in aics) {
			if (aic == null || !aic.enabled || aic.mode == AIMODE.DEAD || !aic.behaviour.respondToAlarms || aic.references.nai == null) { continue; }
			// A radius of 0 is taken literally; only a negative radius switches to proximity.
			if (Vector3.Distance(aic.transform.position, position) > (radius < 0 ? aic.attacking.proximity : radius)) { continue; }
			NavigationAI nai = aic.references.nai;
			// AIs in any other navigation state keep what they are doing.
			if (nai.state == NAV_AI_STATE.IDLE || nai.state == NAV_AI_STATE.PATROL || nai.state == NAV_AI_STATE.INVESTIGATE) {
				// The shared helper transform moves to the alarm and becomes lastTarget; setup is
				// cleared and the state forced to INVESTIGATE even if it was already
				// investigating.
				nai.investigateState.helper.position = position;
				nai.investigateState.lastTarget = nai.investigateState.helper;
				nai.investigateState.setup = false;
				nai.state = NAV_AI_STATE.INVESTIGATE;
			}
		}
	}
}
