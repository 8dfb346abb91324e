/*
 * Plain data containers for an AI actor controller: object references, saved bone poses, saved
 * rigidbody and joint setups, behaviour and attack settings, stats, animation clip names, enemy
 * sounds, gore and dismemberment parts, spawn fading, kill rewards and first-time event objects.
 * Each class is marked Serializable and holds only fields with no logic of its own, so Unity saves
 * the values with the owning component and shows them in the Inspector. The controller that owns
 * these groups reads and writes them at runtime; nothing here keeps related fields in step with
 * each other.
 */
using UnityEngine;

[System.Serializable]
public class AI_References
{
	public Animation anim;	
	public ActorCharacterController acc; 				//NPC or AI only # A Link to this AI's charactercontroller
	public AI_Respawner air; 							//NPC or AI only # The Link to this AI's AI_Respawner.cs
	public NavigationAI nai;							//NPC or AI only # The Link to this AI's Navigation.cs
	public Alliance alliance;
	public FMV_CamPoints fmvCamPoints;
	public Transform rotHelper; //this is the transform that is rotated to represent the actors rotation, this applies only when not using the character controller
	public Transform thePlayer;
	public GameObject BlockJumpingOnHeads;
	public Renderer meshRenderer;
	public Renderer weaponRenderer;
	public Renderer shadowRenderer;
	public Renderer miniMapRenderer;
	
	/// <summary>
	/// Ragdoll and biped bone lists; nothing in these classes ties their lengths or order to
	/// rigidbodySetup below.
	/// </summary>
	public Transform[] rigidbodyParts;						//A link to the rigidbody parts of this AI
	public Transform[] bipedParts;
	  
	public Renderer[] renderers;	
	public Transform boneRoot;
	/// <summary>
	/// Each AI_RBOT entry records body, collider and joint settings, and rigidbodyActivated flags
	/// whether that setup is in use.
	/// </summary>
	public AI_RBOT[] rigidbodySetup;					
	public bool rigidbodyActivated = false;
	
	public Transform leftLimb;							//A link to the transforms of the dismemberable left limb  -- DO NOT USE AVATAR! IF THIS LIMB IS SUPPOSEDLY BEING REMOVED DON'T USE IT. it will thow off the avatar
	public Transform rightLimb;														//A link to the transforms of the dismemberable right limb   -- DO NOT USE AVATAR! IF THIS WEAPON ARM IS LOST WE DON'TT WANT IT.
	public Transform head;
	public Transform hitSource; //used by hit animations to determine direction of hit
	
	/// <summary>
	/// Starts as an empty array rather than null, so a foreach over it does nothing instead of
	/// throwing before any entries are recorded.
	/// </summary>
	public AI_TR[] transformRebuilder = new AI_TR[0];
	
	public bool limbsPoolFound = false; //A check to see if there is a spare limbs pool. Results of the check set this bool for future reference
	public bool bloodPoolFound = false; //A check to see if there is a spare blood pool. Results of the check set this bool for future reference
	public bool ammoPoolFound = false;
	
	public Renderer customHitBoxBounds;
}




/// <summary>
/// Records a transform together with its local position, rotation and scale, which is enough to put
/// that bone back into a stored local pose.
/// </summary>
[System.Serializable]
public class AI_TR
{
	public Transform t;
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
}





/// <summary>
/// Snapshot of one ragdoll part's physics settings: whether it has a Rigidbody and its mass and
/// drag, box or capsule collider dimensions, and CharacterJoint axis and limits.
/// </summary>
[System.Serializable]
public class AI_RBOT
{
	public bool hasRigidbody;
	public Vector3 rigidbodyPosition;
	public Quaternion rigidbodyRotation;
	public float mass;
	public float drag;
	public float angularDrag;
	public bool hasBoxCollider;
	public bool hasCapsuleCollider;
	/// <summary>
	/// center and size fit a BoxCollider, while center, radius, height and direction fit a
	/// CapsuleCollider; the two has-flags above say which set applies.
	/// </summary>
	public Vector3 center;
	public Vector3 size;
	public float radius;
	public float height;
	/// <summary>
	/// Same meaning as CapsuleCollider.direction in Unity, where 0, 1 and 2 select the X, Y and Z
	/// axis.
	/// </summary>
	public int direction;
	
	public bool hasCharacterJoint;
	public Transform connectedBody;
	public Vector3 swingAxis;
	/// <summary>
	/// SoftJointLimit is Unity's struct for CharacterJoint twist and swing limits, so these four
	/// can be copied straight to and from a joint.
	/// </summary>
	public SoftJointLimit lowTwistLimit;
    public SoftJointLimit highTwistLimit;
    public SoftJointLimit swing1Limit;
    public SoftJointLimit swing2Limit;
    public Vector3 connectedAnchor;
    
}

[System.Serializable]
public class AI_Behaviour
{
	public bool useLocalWayPoints;
	public Transform wayPointParent;
	public Transform[] wayPoints;
	public bool reverseAtEnd;
	public bool detectCorpses = true;
	public bool canMoveWhileHit;
	public bool fleeIfHit;
	/// <summary>
	/// Both flee thresholds default to -1; the attack counter beside them is an int, and comparing
	/// it with the float promotes it to float.
	/// </summary>
	public float fleeWhenHealthIsUnder = -1;
	public float fleeAfterAttackingXTimes = -1;
	public int fleeAfterAttackingCounter;
	public bool respondToAlarms = true;
	
	public bool attacking;
	/// <summary>
	/// AI_Stats has its own dead field; nothing in these classes links the two.
	/// </summary>
	public bool dead;
	public bool talking;
	public bool ifKilledByPlayerAllianceBecomesEnemy = false;
	public bool ifHitByPlayerAllianceBecomesEnemy = false;
	public bool allianceIsChangedOnSwitch = false;
	public ALLIANCE allianceIsChangedOnSwitchTo = ALLIANCE.ENEMY;
	public bool canBeStunned = true;
	public bool stunned = false;
	public float stunnedCountdown = 0;
	public float hitAnimationCooldown = 0;
	public float currentHitAnimationCooldown = 0;
	public bool showHealthWhenPlayerHitsThisEnemy = true;
	public bool showHealthWhenAnythingHitsThisEnemy = false;
	public bool showHealthAsAllyAlways = false;
}



[System.Serializable]
public class AI_Attacking
{
	/// <summary>
	/// Header attributes only label groups in the Inspector and do not affect the stored data.
	/// </summary>
	[Header("Can This Actor Attack?")]
	public bool canAttack;
	public bool enableCanAttackIfHitByPlayer = false;
	
	[Header("Attack This Target First")]
	public string findAttackThisTargetFirst = string.Empty;
	public Transform attackThisTargetFirst;

	[Header("Attack Settings")]
	public bool useLineOfSight = false;
	public bool useRangedAttackLineCasts = false;
	public bool meleeOnly = false;
	public bool dontAttackPlayer = false;
	public bool disableDontAttackPlayerIfEnemy = true;
	public bool onlyTargetPlayer = false;
	public bool targetNeutralAICs = false;
	public bool ignorePlayerStealth = false;
	public bool attackTurrets = false;
	public bool attackNPCs = false;
	public bool detectCorpses = false;
	

	[Header("How Often To Scan For Enemies")]
	public float scanTime = 2;
	public float scanCounter = 0;
	[Header("Detection Distances")]
	public bool useSceneDetectionDistances = true;
	public float proximity = 10;
	public float playerProximity = 0;
	public float stopProximity = 6;
	[Header("Aiming")]
	public float aimSpeed = 45;
	[Header("Alliances")]
	public ALLIANCE allianceA = ALLIANCE.NEUTRAL;
	public ALLIANCE allianceB = ALLIANCE.NEUTRAL;
	public ALLIANCE allianceC = ALLIANCE.NEUTRAL;
	
	[Header("Helper Values")]
	public Transform target;
	public bool targetVisible;
	public Damager targetDamager;
	public float currentDistance;
	public float compareDistance;
	public bool moving;
	public bool alarmFlag = false;
	public float currentWeaponRange = 0;
	/// <summary>
	/// hitCooldown and hitCooldownReset both start at 0.25, so the first reset leaves the value
	/// where it began.
	/// </summary>
	public float hitCooldownReset = 0.25f;
	public float hitCooldown = 0.25f;
	public bool isMeleeAttacking;	
}




[System.Serializable]
public class AI_Stats
{
	public bool invincible;
	/// <summary>
	/// Health begins equal to maxHealth, both 50.
	/// </summary>
	public float health = 50;
	public float maxHealth = 50;
	public float damage = 10;
	public bool dead;
	public float walkSpeed = 0.75f;
	public float runSpeed = 2;
	public float turnSpeed = 45;
}




/// <summary>
/// The default strings are clip names; the legacy Animation component in AI_References.anim looks
/// clips up by name, so each string must match a clip on that component.
/// </summary>
[System.Serializable]
public class AI_Anim
{
	public bool waitForSpawn = true;
	public string current;
	public string spawn = string.Empty;
	public string idle = "idle";
	public string walk = "walk";
	public string run = "run";
	public string die = "death";
	public string hit = "hit";
	public string talk = "Char_Talk";
	public string[] attacks;
	public int currentMeleeAttack = -1;
	public string dead = "die1";
	public string deadHead = "die2";
	public string currentDead = "< DYNAMIC >";
	public string pointGunIdle = "PointGunIdle";
	public string pointGunRun = "PointGunRun";
	public string pointGunWalk = "PointGunWalk";
	public string rigidbody = "RigidbodySetup";
	public string stunned = "Char_Dizzy";
	public string rightLimbGone = "RightLimbGone";
	public string leftLimbGone = "LeftLimbGone";
	public string headGone = "HeadGone";
	public string _;
	
	public float movementSpeed = 3;
	
	public float animationIdleSpeed = 1;
	public float animationWalkSpeed = 2;
	public float animationRunSpeed = 2;
	public float animationTalkSpeed =  1;
	public float animationMeleeAttackSpeed = 1;
	public float animationHitSpeed = 1.5f;
	public float animationDeathSpeed =  1;
	public string currentAnimation;
	/// <summary>
	/// Starts at -1, below any real blend weight, so the first weight compared against it is
	/// larger.
	/// </summary>
	public float bestWeight = -1f;
	public string ignoreAnimationWhenCalculatingWeights = string.Empty;
}





/// <summary>
/// One set of sound lists per situation: spawned, taunt, lost target, attacking, getting hit and
/// death.
/// </summary>
[System.Serializable]
public class AI_Controller_Simple_EnemyAudio
{

	public bool isActive;
	public bool useBossChannel;
	public GameObject useAudioTemplate;

	public bool blockAudio;

	public float delay;

	public AudioSource useThisAudioSource;
	
	public EnemySpeech enemySpeech;
	
	
	public AI_Controller_Simple_EnemyAudio_Sound[] spawned;
	public AI_Controller_Simple_EnemyAudio_Sound[] taunt;
	public AI_Controller_Simple_EnemyAudio_Sound[] lostTarget;
	public AI_Controller_Simple_EnemyAudio_Sound[] attacking;
	public AI_Controller_Simple_EnemyAudio_Sound[] gettingHit;
	public AI_Controller_Simple_EnemyAudio_Sound[] death;
	

}





/// <summary>
/// One sound entry: a path string with volume, pitch and delay, all of which default to 1.
/// </summary>
[System.Serializable]
public class AI_Controller_Simple_EnemyAudio_Sound
{
	public string soundPath;
	public float volume = 1;
	public float pitch = 1;
	public float delay = 1;
}




/// <summary>
/// Gore settings that repeat the same group for the right limb, left limb and head: a gone flag,
/// the transform, a prefab, stream and torn objects, and a particle emitter further down.
/// </summary>
[System.Serializable]
public class AICriticalDamage
{
	public bool useRigidbodyCorpses = false;
	public bool finalBlowIsAlwaysCritical = false;
	public Transform currentFloorBlood;
	public Transform goreParts;
	public Transform floorBlood;
	public Transform floorBlood2;
	
	public bool rightLimbGone = false;			//A bool to show if this actors right limb is 'torn' off.
	public Transform rightLimbTransform;
	public Transform rightLimbPrefab;
	public GameObject rightLimbStream;
	public GameObject rightLimbTorn;
	
	public bool leftLimbGone = false;			//A bool to show if this actors left limb is 'torn' off.
	public Transform leftLimbTransform;
	public Transform leftLimbPrefab;
	public GameObject leftLimbStream;
	public GameObject leftLimbTorn;
	
	public bool headGone = false;					//A bool to show if this actors head is 'torn' off.
	public Transform headTransform;
	public Transform headPrefab;
	public GameObject headStream;
	public GameObject headTorn;
	
	
	public float streamCounter = 6;
	
	/// <summary>
	/// Alternative per-part objects, selected by the useDetachablePrefabs flag.
	/// </summary>
	public bool useDetachablePrefabs = false;
	public Transform leftArmDetachable;
	public Transform rightArmDetachable;
	public Transform headDetachable;
	
	public int randomizer;
	public int animationRandomizer;
	
	public Transform bloodProjector;
	public Transform stealthKillChest;
	public Transform stealthKillGore;
	
	public float explosiveRigidbodyEffectModifier = 1;
	
	/// <summary>
	/// ParticleEmitter is Unity's legacy particle class; one emitter is kept for each of the three
	/// stream objects above.
	/// </summary>
	public ParticleEmitter rightLimbStreamEmitter;
	public ParticleEmitter leftLimbStreamEmitter;
	public ParticleEmitter headStreamEmitter;
	

}




/// <summary>
/// Spawn settings: scene-key deletion rules plus a fade driven by countdown, opacity and time over
/// the listed meshes.
/// </summary>
[System.Serializable]
public class AI_Spawned
{
	public string useLootSceneKey = string.Empty;
	
	/// <summary>
	/// Both key lists start as empty arrays, so a loop over them does nothing rather than throwing.
	/// </summary>
	public string[] deleteIfKeysDoNotExist = new string[0];
	public string[] deleteIfKeysExist = new string[0];
	
	public bool wasSpawned;
	public float countdown = 1;
	public float opacity;
	public float time = 1;
	public AI_SpawnedMeshes[] meshes;
}




/// <summary>
/// Keeps each renderer's original material and shader next to a transparent shader and a maximum
/// opacity, enough to swap to a see-through look and back again.
/// </summary>
[System.Serializable]
public class AI_SpawnedMeshes
{
	public Renderer theRenderer;
	public Material originalMaterial;
	public Shader originalShader;
	public Shader transparentShader;
	public float maxOpacity;
}




/// <summary>
/// What a kill hands out: cash and XP amounts, objects to create (some only when the player made
/// the kill), object names to find and destroy, PlayerPrefs integers to set and messages to send.
/// </summary>
[System.Serializable]
public class AI_OnPlayerKill
{
	public float cashToGivePlayer = 10;
	public float xpToGivePlayer = 100;
	public GameObject[] createTheseObjects;
	public Transform[] createTheseObjectsOnlyIfKilledByPlayer;
	public string[] findAndDestroyTheseObjects;
	public PlayerPrefIntSetup[] setPlayerPrefIntOnKill;
	public AIC_SendMessageOnKill[] sendMessages;
}




/// <summary>
/// A key and value pair; the value defaults to 1.
/// </summary>
[System.Serializable]
public class PlayerPrefIntSetup
{
	public string key = string.Empty;
	public int value = 1;
}




/// <summary>
/// A pair of strings, an object name and a function name, both empty by default.
/// </summary>
[System.Serializable]
public class AIC_SendMessageOnKill
{
	public string goToFind = string.Empty;
	public string functionName = string.Empty;
}




/// <summary>
/// Each bool marks whether a first-time event has already happened, paired with the objects to
/// create for it; all arrays start empty.
/// </summary>
[System.Serializable]
public class AI_AC_Events
{
	public bool playerHasBeenDetectedForTheFirstTime;
	public GameObject[] createTheseObjectsWhenPlayerIsFirstDetected = new GameObject[0];
	public GameObject[] createTheseObjectsEveryTimePlayerIsDetected = new GameObject[0];
	public bool playerHasAttackedForTheFirstTime;
	public GameObject[] createTheseObjectsWhenPlayerFirstAttacks = new GameObject[0];
	public bool wasHitTheFirstTime;
	public GameObject[] createTheseObjectsWhenHitTheFirstTime = new GameObject[0];
}
