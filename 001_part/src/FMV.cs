/*
 * Static entry point for starting and stopping cut-scene cameras. Awake stores the single instance
 * in comp so the static Setup can reach its template prefabs. Setup maps an FMVMODE to one
 * template, and Configure instantiates that template and hands it a target. Stop asks every
 * FMV_Controller on objects tagged "FMV" to end. Setup relies on comp, so it needs an FMV that has
 * already run Awake.
 */
using System;
using UnityEngine;

/// <summary>
/// One camera prefab per FMVMODE; an empty slot makes that mode do nothing, because Configure skips
/// a null template.
/// </summary>
[Serializable]
public class FMVTemplates
{
	public Transform actorRevolveClose;
	public Transform actorRevolveMedium;
	public Transform actorRevolveFar;
    public Transform actorStaticClose;
    public Transform actorStaticMedium;
	public Transform actorStaticFar;
	public Transform faceCloseUp;
	public Transform faceCloseUpRevolve;
	public Transform heroRevolve;
	public Transform heroStatic;
	public Transform overShoulder;
	public Transform special1;
	public Transform special2;
	public Transform special3;
}


// FMV Functions
[Serializable]

public class FMV: MonoBehaviour {

    /// <summary>
    /// Set by FMV_Controller while a cut-scene runs and reset here in Awake, so each scene starts
    /// with it cleared.
    /// </summary>
    [NonSerialized]
	public static bool playing = false;
    [NonSerialized]
	public static FMV comp; 
	public FMVTemplates prefabs;


public virtual void Awake () {
    comp = this;
    playing = false;
}

/// <summary>
/// Marks every running FMV_Controller to end on its next Update rather than destroying it directly.
/// </summary>
public static void Stop () {
    FMV_Controller fmvTemp;
    var fmvControllers = GameObject.FindGameObjectsWithTag("FMV");

	foreach (var g in fmvControllers) {
        
        if (g != null && g.GetComponent(typeof(FMV_Controller)) as FMV_Controller != null) {

            fmvTemp = g.GetComponent(typeof(FMV_Controller)) as FMV_Controller;

            print("FMV: telling all FMV_Controller objects to quit - object to stop is called " + fmvTemp.gameObject.name);

            // The listener is released for each controller found, before those controllers have
            // actually finished.
            AudioListenerManager.currentlyFollowing = null;

            if (fmvTemp != null) {
                // Turning off the loop and zeroing the timer lets Move finish as well. endAsap and
                // step 2 make the next Update snap the fade to black and call End.
                fmvTemp.motion.setupTarget.infiniteLoop = false; // just in case
                fmvTemp.motion.setupTarget.timeLeftInSecs = 0; // just in case
                fmvTemp.endAsap = true;
                fmvTemp.cameraFades.step = 2;
            }
        }
    
    }

}

public static void Setup ( FMVMODE mode, Transform target, string findTarget ) {

    switch (mode) {

        // IGNORE leaves everything untouched, and STOP_ALL_FMVS only stops FMVs without starting a
        // new one.
        case FMVMODE.IGNORE:
			return;
		
        case FMVMODE.STOP_ALL_FMVS:
			Stop();
			break;

        case FMVMODE.ACTOR_REVOLVE_CLOSE:
			Configure( comp.prefabs.actorRevolveClose, target, findTarget );
			break;

        case FMVMODE.ACTOR_REVOLVE_MEDIUM:
			Configure( comp.prefabs.actorRevolveMedium, target, findTarget );
			break;

        case FMVMODE.ACTOR_REVOLVE_FAR:
			Configure( comp.prefabs.actorRevolveFar, target, findTarget );
			break;

        case FMVMODE.ACTOR_STATIC_CLOSE:
			Configure( comp.prefabs.actorStaticClose, target, findTarget );
			break;

        case FMVMODE.ACTOR_STATIC_MEDIUM:
			Configure( comp.prefabs.actorStaticMedium, target, findTarget );
			break;

        case FMVMODE.ACTOR_STATIC_FAR:
			Configure( comp.prefabs.actorStaticFar, target, findTarget );
			break;

        case FMVMODE.FACE_CLOSEUP:
			Configure( comp.prefabs.faceCloseUp, target, findTarget );
			break;

        case FMVMODE.FACE_CLOSEUP_REVOLVE:
			Configure( comp.prefabs.faceCloseUpRevolve, target, findTarget );
			break;
		
        case FMVMODE.HERO_REVOLVE:
			Configure( comp.prefabs.heroRevolve, target, findTarget );
			break;
		
        case FMVMODE.HERO_STATIC:
			Configure( comp.prefabs.heroStatic, target, findTarget );
			break;
		
        case FMVMODE.OVER_SHOULDER:
			Configure( comp.prefabs.overShoulder, target, findTarget );
			break;
		
        case FMVMODE.SPECIAL_STATIC_CAM1:
			Configure( comp.prefabs.special1, target, findTarget );
			break;
		
        case FMVMODE.SPECIAL_STATIC_CAM2:
			Configure( comp.prefabs.special2, target, findTarget );
			break;
		
        case FMVMODE.SPECIAL_STATIC_CAM3:
			Configure( comp.prefabs.special3, target, findTarget );
			break;

        default:
			break;

    }
	
}
		

	
public static void Configure ( Transform fmvTemplate, Transform target, string findTarget ) {

    if (fmvTemplate != null) {
			// Spawned at the origin. Its Start runs later, so the target assigned below is already
			// in place when Start reads it.
			var newFmv = Instantiate(fmvTemplate, Vector3.zero, Quaternion.identity) as Transform; // create FMV
            if ( newFmv != null && newFmv.GetComponent(typeof(FMV_Controller)) as FMV_Controller != null) { // is valid object && has FMV_Controller
                var newFmv_Controller = newFmv.GetComponent(typeof(FMV_Controller)) as FMV_Controller;
                // An object found by name overrides the passed target. If neither yields a
                // transform, the instance keeps whatever target its prefab had.
                if ( newFmv_Controller != null && (target != null || (findTarget != string.Empty && GameObject.Find(findTarget) != null))) {
                    if (findTarget != string.Empty && GameObject.Find(findTarget) != null) target = GameObject.Find(findTarget).transform;
                    newFmv_Controller.motion.setupTarget.findTarget = findTarget;
                    newFmv_Controller.motion.setupTarget.target = target;
                }
            }
    }

}

}
