/*
 * Holds scene-wide settings and applies them at load. Awake publishes the instance and the zone
 * flag as statics, and moves flee points onto NavMesh edges. Start moves the player to the start
 * point named by a stored Engine key. It then applies the mobile or desktop SceneSetup and copies
 * the control flags into the joystick and UI singletons. GetFleePoint reads the published
 * instance, so it returns null before any Scene has run Awake.
 */
using UnityEngine;

//SCENE.CS (v1.02)
//Handles variables and functions for the current scene.
//Use this to store global information that only affects the scene like gravity, etc..

[System.Serializable]
public class SceneControlSetup {
	/// <summary>
	/// Start copies these flags into JoysticksAndButtons settings, and some of them into MainUI.
	/// </summary>
	public bool canAttack = true;
	public bool canJump = true;
	public bool canRoll = true;
	public bool canStealth = true;
	public bool canAbility = true;
	public bool canAdrenaline = true;
	public bool canWeaponSwitch = true;
	public bool showStealthUI = true;
}

[System.Serializable]
public class SceneActorDistances {
	public bool allowStealthDistanceReduction = true;
	public float actorDetectionDistance = 80;
}

[System.Serializable]
public class ScenePlayerStartPositions {
	/// <summary>
	/// Compared exactly with the stored LOADLEVEL_PLAYERSTARTPOSITION string.
	/// </summary>
	public string name;
	public Transform startPosition;
}

[System.Serializable]
public class Scene : MonoBehaviour {
	
	[System.NonSerialized]
	public static Scene comp;
	public  string sceneName;
	
	public bool thisIsAZone;
	[System.NonSerialized]
	public static bool isZone = false;
	
	public bool allowAbortMissionToPristine = true;
	public bool allowRestartMission = true;
	
	public bool enableInteractionLineCasts = false;
	
	/// <summary>
	/// If empty at Start, this is filled by looking up an object named Camera; SetupScene skips
	/// camera settings while it is still null.
	/// </summary>
	private Camera cam;
	
	
	
	//NEW
	[Header("Platform Setup")]
	public SceneSetup mobileSetup;
	public SceneSetup desktopSetup;
	
	[Header("Control Setup")]
	public SceneControlSetup controlSetup;
	
	[Header("Actor Detection Distances")]
	public SceneActorDistances actorDistances;
	
	[Header("Actors Flee Points")]
	public Transform[] fleePoints;
	
	[Header("Position Start Points")]
	public ScenePlayerStartPositions[] playerStartPositions;
	private Transform player;
	
	
	//OTHER
	[Header("Other Settings")]
	public bool metroLightFix = true;
	public bool debugMobileSetup = true;
	
	
	
	/// <summary>
	/// Destroys only the Light components that are not directional; their GameObjects are kept.
	/// </summary>
	public virtual void MetroLightFix () {
		Debug.Log("SCENE: Deleting all non-directional lights on Metro.");
		Light[] ls = FindObjectsOfType(typeof(Light)) as Light[];
		if(ls != null && ls.Length > 0) {
			foreach (Light l in ls) {
				if(l != null && l.type != LightType.Directional) Destroy(l);
			}
		}
	}
	
	
	/*	---SCENE---
		Get the furthest flee point from the actor.
	*/
	public static Transform GetFleePoint (Transform actor) {
		// Returns the point farthest from the actor. For example, with points 10 and 30 units
		// away, the 30-unit point wins. dist starts at 0, so a point at exactly the actor's
		// position is never chosen, and null is returned when no instance, no points or only null
		// entries exist.
		if(comp != null && comp.fleePoints != null && comp.fleePoints.Length > 0) {
			Transform trans = null;
			float dist = 0, tmpDist;
			foreach (Transform p in comp.fleePoints) {
				if(p != null) {
					tmpDist = Vector3.Distance(actor.position, p.position);
					if(tmpDist > dist) {
						trans = p;
						dist = tmpDist;
					}
				}
			}
			if(trans) return trans;
			else return null;
		} else return null;
	}
	
	
	/*	---AWAKE---
	*/
	public virtual void Awake () {
		// Later Scene instances overwrite comp and isZone.
		comp = this;
		isZone = thisIsAZone;
		
		//Setup all the flee points on the NavMesh.
		NavMeshHit h;
		foreach (Transform fp in fleePoints) {
			if(fp != null) {
				// Each flee point moves to the nearest NavMesh edge found with area mask 1, and
				// stays put if none is found.
				if(NavMesh.FindClosestEdge(fp.position, out h, 1)) fp.position = h.position;
			}
		}
	}
	
	
	/*	---START---
		Do setups here that depend on other components being ready.
	*/
	public virtual void Start () {
		GameOver.playerCanReviveForAds = true;
		
		//Find Your Start Position!
		if(GameObject.Find("Player") != null) player = GameObject.Find("Player").transform;
		string positionName = string.Empty;
		if(Engine.HasKey("LOADLEVEL_PLAYERSTARTPOSITION")) positionName = Engine.GetString("LOADLEVEL_PLAYERSTARTPOSITION");
		// An empty or missing key leaves the player where the scene placed it.
		if(player != null && playerStartPositions.Length > 0 && positionName != string.Empty) {
			foreach (ScenePlayerStartPositions sp in playerStartPositions) {
				// The first entry with a matching name wins because of the break.
				if(sp != null && sp.startPosition != null && sp.name == positionName) {
					player.position = sp.startPosition.position;
					player.rotation = sp.startPosition.rotation;
					// Zeroing local x and z keeps only the start point's yaw, so the player stands
					// upright. For example, (10, 90, 5) becomes (0, 90, 0).
					Vector3 angles = player.localEulerAngles;
					angles.x = 0;
					player.localEulerAngles = angles;
					angles = player.localEulerAngles;
					angles.z = 0;
					player.localEulerAngles = angles;
					break;
				}
			}
		}
		
		//Try finding the main camera just in case someone didn't set it up for the scene.
		if(cam == null && GameObject.Find("Camera") != null) cam = GameObject.Find("Camera").GetComponent(typeof(Camera)) as Camera;
		
		//Setup the game properly for the platform this game is running on.
		if(Engine.build == ENGINEBUILD.MOBILE || (debugMobileSetup && Application.isEditor)) {
			Debug.Log("SCENE: Setting up Scene for Mobile!");
			SetupScene(mobileSetup);
		} else {
			Debug.Log("SCENE: Setting up Scene for Desktop!");
			SetupScene(desktopSetup);
		}
		
		//Configure the controls if any are available.
		if(typeof(JoysticksAndButtons) != null && JoysticksAndButtons.com != null) {
			JoysticksAndButtons.com.settings.canAttack = controlSetup.canAttack;
			JoysticksAndButtons.com.settings.canJump = controlSetup.canJump;
			JoysticksAndButtons.com.settings.canRoll = controlSetup.canRoll;
			JoysticksAndButtons.com.settings.canStealth = controlSetup.canStealth;
			JoysticksAndButtons.com.settings.canAbility = controlSetup.canAbility;
			JoysticksAndButtons.com.settings.canAdrenaline = controlSetup.canAdrenaline;
			JoysticksAndButtons.com.settings.canWeaponSwitch = controlSetup.canWeaponSwitch;
			
			//Configure the UI too if it is available.
			if(MainUI.mui != null) {
				MainUI.mui.showWeaponSwitcher = controlSetup.canWeaponSwitch;
				MainUI.mui.showAdrenaline = controlSetup.canAdrenaline;
				MainUI.mui.showStealthStatus = controlSetup.showStealthUI;
				MainUI.mui.CancelAnyUIHelpers();
			}
		}
	}
	
	
	/*	---SETUP SCENE---
		Setup all the features of the scene based on a certain platform.
	*/
	public virtual void SetupScene (SceneSetup setup) {
		Time.fixedDeltaTime = setup.engine.physicsTimeStep;
		// Quality level 2 or higher, or the editor, overrides the platform step. For example, a
		// mobile 0.04 becomes 0.03.
		if(QualitySettings.GetQualityLevel() >= 2 || Application.isEditor) Time.fixedDeltaTime = 0.03f;
		
		if(cam != null) {
			// One entry per layer. Unity treats the zero entries as using the far clip plane,
			// while layers 16–20 get the setup's category distances.
			float[] camDist = new float[32];
			camDist[16] = setup.occlusion.cullLargeProps;
			camDist[17] = setup.occlusion.cullMediumProps;
			camDist[18] = setup.occlusion.cullSmallProps;
			camDist[19] = setup.occlusion.cullActors;
			camDist[20] = setup.occlusion.cullSceneSFX;
			// Layer 21 takes the far clip plane before the next line replaces it with the fog end
			// distance, so these two steps must stay in this order.
			camDist[21] = cam.farClipPlane;
			cam.layerCullDistances = camDist;
			
			cam.farClipPlane = setup.fog.endDistance;
		}
		
		// When a CamFogLayer instance exists, it draws the fog and Unity's built-in fog is turned
		// off. The colour and distances still go to RenderSettings either way.
		if(setup.fog.useFog) {
			if(typeof(CamFogLayer) != null && CamFogLayer.com != null) {
				RenderSettings.fog = false;
				CamFogLayer.com.useFog = true;
			} else RenderSettings.fog = true;
			RenderSettings.fogColor = setup.fog.fogColor;
			RenderSettings.ambientLight = setup.fog.ambientLight;
			RenderSettings.fogStartDistance = setup.fog.startDistance;
			RenderSettings.fogEndDistance = setup.fog.endDistance;
			if(LensFlareController.com != null) LensFlareController.com.distanceMultiplier = setup.fog.lensFlareDistanceMultiplier;
		} else {
			// Without fog, built-in fog is off in both branches, and CamFogLayer is also told not
			// to draw.
			if(typeof(CamFogLayer) != null && CamFogLayer.com != null) {
				RenderSettings.fog = false;
				CamFogLayer.com.useFog = false;
			} else RenderSettings.fog = false;
		}
	}
	
	public virtual void Main (){}
}
