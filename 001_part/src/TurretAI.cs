/*
 * Runs a stationary turret that picks a target, turns toward it and fires pooled or newly created
 * projectiles while taking damage until it is destroyed. Start caches the Damager and schedules
 * FindNewTarget to repeat, and FindNewTarget picks the player (if enabled) or the nearest enemy AI
 * whose alliance is listed. Each FixedUpdate counts the weapon cooldown down, checks range, height
 * and a clear line to the target, yaws toward it, and calls fire once the turret faces within
 * shootAngleDistance degrees. InflictDamage reduces health, can push the health to the stats UI,
 * and destroys the turret on the hit that drops health to zero or below.
 */
using UnityEngine;

[System.Serializable]
public class TurretAI : MonoBehaviour 
{
	[Header("References")]
	public Damager damager;
	
	[Header("Weapon")]
	public float shootAngleDistance = 30;
	public Transform target;
	public float shotDelay = 1;
	public WeaponClass weapon;
	bool ammoPoolFound;
	
	[Header("Target")]
	public float findTargetEveryXSecs = 4;
	public bool dontFireWhileDialogsArePlaying = true;
	public bool factorHeightInTargeting;
	public bool usePlayerAsTarget = false ;
	public ALLIANCE[] enemyAlliancesToFireAt = new ALLIANCE[]{ALLIANCE.ENEMY};
	
	[Header("Health")]
	public float health = 1000;
	public float maxHealth = 1000;
	public Transform destroyPrefab;
	
	[Header("Actor Stats UI")]
	public string actorName = "Turret";
	public Texture2D actorPortrait = null;
	public bool showHealthWhenPlayerHitsThisEnemy = true;
	public bool showHealthWhenAnythingHitsThisEnemy = false;

	
	
	public virtual void Awake()
	{
		// Set in Awake, so the tag is in place before any Start runs.
		gameObject.tag = "Turret";
	}
	
	
	
	public virtual void Start()
	{
		if (GetComponent(typeof(Damager)) != null)
			damager = (Damager) GetComponent(typeof(Damager));
		
		// Recorded only to mark bullets as fromPool; fire checks the pool again on every shot to
		// choose between spawning and Instantiate.
		if (PathologicalGames.PoolManager.Pools.ContainsKey("AmmoPool"))
			ammoPoolFound = true;
		else
			ammoPoolFound = false;
		
		// The first search runs 2 seconds in, then repeats at the interval read here; later edits
		// to findTargetEveryXSecs do not change the schedule.
		InvokeRepeating("FindNewTarget", 2, findTargetEveryXSecs);
	}
	
	
	
	public virtual void FindNewTarget()
	{
        // A large starting value so any real distance beats it. If neither branch assigns, target
        // keeps its previous value.
        float lowestDistance = 999999999;
		float otherDistance = 999999999;
		

		if (usePlayerAsTarget && typeof(Actors) != null && (bool) Actors.player)
		{
			target = Actors.player;
            lowestDistance = Vector3.Distance(transform.position, Actors.player.position);
		} 
		
		if ((enemyAlliancesToFireAt != null) && (enemyAlliancesToFireAt.Length > 0) && typeof(Actors)!=null && Actors.enemyAICs != null && Actors.enemyAICs.Length > 0)
		{
			foreach (AI_ActorController t in Actors.enemyAICs)
			{
				if (t!=null && t.references.alliance!=null)
				if ( EnemyAllianceIsAcceptableTarget(t.references.alliance.alliance) ==  true)
				{
					// Enemies are measured to a point 1 unit above their pivot while the player is
					// measured to its pivot, so an enemy only replaces the player when strictly
					// closer: player at 5, enemy at 4.9 picks the enemy.
					otherDistance = Vector3.Distance(transform.position, t.transform.position + new Vector3(0, 1, 0));
					if (t!=null && otherDistance < lowestDistance)
	                {
	                    target = t.transform;
	                    lowestDistance = otherDistance;
	                }
				}
			}
		}
	}
	
	
	
	public virtual bool EnemyAllianceIsAcceptableTarget(ALLIANCE alliance)
	{
		// Linear scan of the list; an empty list accepts nothing.
		foreach(ALLIANCE t in enemyAlliancesToFireAt)
		{
			if (t == alliance)
				return true;
				 
		}
		return false;
	}
	
	
	private Vector3 relativePos;
	private Quaternion rot;
	private Vector3 forward;
	private Vector3 targetDir;
	private RaycastHit hit;
	
	public virtual void FixedUpdate()
	{
		// Counted down before the target checks, so the cooldown keeps running even with no
		// target; Time.deltaTime inside FixedUpdate gives the fixed step.
		if (weapon.fireCountdown > 0)
			weapon.fireCountdown -= Time.deltaTime;
		
		if (target == null)
			return;
		
		if ( !CanSeeTarget() )
			return;
		
		if (dontFireWhileDialogsArePlaying && DialogUI.ended == false)
			 return;
			 
		
		// The height difference is zeroed so the turret only yaws.
		relativePos = new Vector3(target.position.x - transform.position.x, 0, target.position.z - transform.position.z);
		rot = Quaternion.LookRotation(relativePos); // Quaternion looks at target.
		// Slerp by deltaTime times 2 covers a fraction of the remaining turn each step, so the
		// turn eases in rather than moving at a fixed speed.
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2);
		
		forward = transform.TransformDirection(Vector3.forward);  // Gets forward vector relative to world space.
		targetDir = target.position - transform.position;
		
		
		// The angle is in degrees and uses the full 3D direction, so height adds to it: a target
		// 10 units ahead and 10 up gives 45, which is over the default 30, so there is no shot.
		if (Vector3.Angle(forward, targetDir) < shootAngleDistance)
			fire();
		
	}
	
	
	public virtual bool CanSeeTarget()
	{
		if (Vector3.Distance(weapon.launchPoint.position, target.position + new Vector3(0,1,0)) > weapon.range)
				return false;
		
		// Allows at most 1 unit between target y and turret y minus 1: turret at 3 accepts a
		// target at 1 but not one at 0.5.
		if (factorHeightInTargeting)
			if (Mathf.Abs( (transform.position.y - 1) - target.position.y ) > 1)
				return false;
		
		
		
		// The first collider hit must be the target itself or a direct child of it; deeper
		// children, any blocker, or no hit at all return false.
		if (Physics.Linecast(weapon.launchPoint.position, target.position + new Vector3(0,1,0) , out hit))
		{
			if (hit.transform == target)
				return true;
			else if (hit.transform.parent != null)
				if (hit.transform.parent == target)
					return true;
			
		}
		return false;
	}
	
	
	
	
	private Transform thePrefab;
	public virtual void fire()
	{	
		// Calls are ignored while the cooldown is positive; a successful shot resets it to
		// fireEveryXsecs at the end.
		if (weapon.fireCountdown <=0)
		{
			if (PathologicalGames.PoolManager.Pools.ContainsKey("AmmoPool"))
				thePrefab = PathologicalGames.PoolManager.Pools["AmmoPool"].Spawn(
				weapon.projectilePrefab,
				weapon.launchPoint.position, weapon.launchPoint.rotation); 
			else
				thePrefab = (Transform)Instantiate(weapon.projectilePrefab,
				weapon.launchPoint.position, weapon.launchPoint.rotation);
				
			// The spawned prefab must carry a Bullet component.
			Bullet theBullet = (Bullet) thePrefab.GetComponent(typeof(Bullet));
			theBullet.fromTurretOrMachine = true;
			theBullet.source = transform;
			theBullet.speed = weapon.speed * 1 ;
			theBullet.damage = weapon.damage;
			theBullet.pushStrength = weapon.pushStrength;
			theBullet.pushTime = weapon.pushTime;
			theBullet.critical = false;
			theBullet.target = target;
			if (ammoPoolFound)
				theBullet.fromPool = true;
			
			// Muzzle objects are switched on and HideMuzzle is scheduled to turn them off after
			// muzzleTime.
			if (weapon.muzzleObjects.Length>0)
			{
				foreach(GameObject go in weapon.muzzleObjects)
				{
					go.SetActive(true);
				}
				weapon.muzzleCounter = weapon.muzzleTime;
				Invoke("HideMuzzle", weapon.muzzleTime);
			}
			
			weapon.fireCountdown = weapon.fireEveryXsecs;
		}
		
	}
	
	
	
	public virtual void HideMuzzle()
	{
		if (weapon.muzzleObjects.Length>0)
		{
			foreach(GameObject go in weapon.muzzleObjects)
			{
				if (go != null)
					go.SetActive(false);
			}
		}
	}
	
	
	
	
	public virtual void InflictDamage(float theDamage, Transform hitSource)
	{
		
		
		// Health is cut before the UI update so the bar shows the new value. Because && binds
		// tighter than ||, any hit shows the bar when showHealthWhenAnythingHitsThisEnemy is set.
		health -= theDamage;
		
		
		// THE TURRET'S HEALTH BAR
		// RULES:
		// HIT BY PLAYER SHOWS HEALTH IF showHealthWhenPlayerHitsThisEnemy = true
		// ANY HIT SHOWS HEALTH IF showHealthWhenAnythingHitsThisEnemy = true
		if ( showHealthWhenPlayerHitsThisEnemy && hitSource == Actors.player  || showHealthWhenAnythingHitsThisEnemy)
		if (ActorStatsUI.com!=null)
{			ActorStatsUI.com.enemyHealth = health;
			ActorStatsUI.com.enemyMaxHealth = maxHealth;
			ActorStatsUI.com.enemyActorName = actorName;
			ActorStatsUI.com.enemyPortrait = actorPortrait;
			ActorStatsUI.com.enemyShowTime = 2;
}		
		
		// True only on the hit that crosses from positive to zero or below: health 5 and damage 10
		// gives -5, and -5 + 10 = 5 > 0, so it passes; further hits on negative health fail.
		if (health <=0 && health + theDamage > 0)
		{
			// Debris is spawned only from the BloodPool; without that pool or a prefab the turret
			// is destroyed with no effect.
			if (PathologicalGames.PoolManager.Pools.ContainsKey("BloodPool") && destroyPrefab != null)
			{
				PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(
				destroyPrefab,
				transform.position, transform.rotation); 
			}
			Destroy(gameObject);
		}
	}

}
