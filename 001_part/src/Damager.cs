/*
 * Receives hits and forwards them to the one damage-taking controller found on the same
 * GameObject. Start checks for a player, AI actor, NPC, turret and player turret controller in
 * that order and keeps only the first it finds. Hit filters the damage through the ignore flags,
 * the minimum threshold and the per-style resistance multipliers, then calls that controller's
 * InflictDamage. A delivered hit plays a random sound, spawns a random hit effect and sets
 * hitDelay to hitPause. Update counts hitDelay down, and while it is above zero further hits are
 * dropped unless they come from the player.
 */
using System;
using UnityEngine;

[Serializable]
public class Damager : MonoBehaviour
{

    /// <summary>
    /// Every entry whose typeOfDamage equals the hit style scales the damage, so matching entries
    /// stack: two entries of 0.5 turn 40 into 10.
    /// </summary>
    public DamagerResistance[] resistance = new DamagerResistance[0];
    public DamagerHitPrefab hitPrefab;
    public string[] hitSounds;
    public float hitSoundPitch = 1;
    public float HitBufferDistance;

    public bool ignoreMeleeDamage;
    public bool ignoreProjectiles;
    public bool ignoreSplashDamage;
    public bool ignoreCriticalDamage;
    public bool ignoreEnvironmentalDamage;
    public bool ignoreStunEffects;
    /// <summary>
    /// Zero or less turns the threshold off; with 5, a hit of 4.9 is dropped.
    /// </summary>
    public float ignoreAllDamageBelowX;

    public float hitPause;
    /// <summary>
    /// Starts at 0.25, so during the first quarter second only the player's hits land; afterwards
    /// each delivered hit resets it to hitPause.
    /// </summary>
    float hitDelay = 0.25f;

    public bool debug;
    /// <summary>
    /// Decides in createHitPrefab whether effects come from the BloodPool pool or are instantiated
    /// directly.
    /// </summary>
    bool bloodPoolFound;

    /// <summary>
    /// Compared by reference with hitSource in Hit, which lets the player's hits skip the cooldown.
    /// </summary>
    Transform player;
    PlayerController pc;
    AI_ActorController ai;
    NPC npc;
    TurretAI turret;
    PlayerTurretController ptc;

    public virtual void Start()
    {
        // The lookup is by name and happens once, so a player object created later is not picked
        // up.
        if (GameObject.Find("Player")) player = GameObject.Find("Player").transform;
        if (GameObject.Find("Global Pools/BloodPool")) bloodPoolFound = true; else bloodPoolFound = false;

        // The else-if chain keeps at most one target reference; if several of these components
        // share the object, only the first in this order receives damage.
        if (GetComponent(typeof(PlayerController)) as PlayerController != null) pc = GetComponent(typeof(PlayerController)) as PlayerController;
        else if (GetComponent(typeof(AI_ActorController)) as AI_ActorController != null) ai = GetComponent(typeof(AI_ActorController)) as AI_ActorController;
        else if (GetComponent(typeof(NPC)) as NPC != null) npc = GetComponent(typeof(NPC)) as NPC;
        else if (GetComponent(typeof(TurretAI)) as TurretAI != null) turret = GetComponent(typeof(TurretAI)) as TurretAI;
        else if (GetComponent(typeof(PlayerTurretController)) as PlayerTurretController != null) ptc = GetComponent(typeof(PlayerTurretController)) as PlayerTurretController;
    }

    public virtual void Update()
    {
        // The counter can end slightly below zero, which Hit treats the same as zero.
        if (hitDelay > 0) hitDelay -= Time.deltaTime;
    }

    public virtual void Hit(float theDamage, Transform theTransform, bool isProjectile, float pushStrength, float pushTime, bool critical, object ignoreHitCooldown, HIT_STYLE style, bool stealthHit, Transform hitSource, bool stunned, float stunDuration)
    {

        // Both early exits run before the cooldown check, so a blocked hit leaves hitDelay
        // unchanged.
        if (ignoreEnvironmentalDamage && style == HIT_STYLE.ENVIRONMENTAL)
        { Debug.Log("DAMAGER - (" + gameObject.name + ") invulnerable to environmental damage. Hit Function aborted."); return; }
        // The threshold is compared against the raw damage, before any resistance multiplier is
        // applied.
        if (ignoreAllDamageBelowX > 0 && ignoreAllDamageBelowX > theDamage)
        { Debug.Log("DAMAGER - (" + gameObject.name + ") invulnerable to damage below " + ignoreAllDamageBelowX + ". Hit Function aborted."); return; }

        if (!(resistance == null) && resistance.Length > 0)
            foreach (var dr_Damage in resistance)
                if (dr_Damage != null && dr_Damage.typeOfDamage == style)
                    theDamage = theDamage * dr_Damage.multiplier;

        // Hits from the player transform pass even while the cooldown is still running.
        if (hitDelay <= 0 || hitSource == player)
        {

            // Critical and stun are cleared here, so every target controller below receives them
            // already filtered.
            if (ignoreCriticalDamage) critical = false;
            if (ignoreStunEffects)
            {
                stunned = false;
                stunDuration = 0;
            }

            // Each branch uses the same rule: projectiles pass unless ignoreProjectiles is set,
            // and all other hits pass unless ignoreMeleeDamage is set; ignoreSplashDamage is not
            // read here.
            if (pc != null && ((isProjectile && !ignoreProjectiles) || (!isProjectile && !ignoreMeleeDamage)))
            {
                // The player controller always receives false for critical and gets no push or
                // hit-source data.
                pc.InflictDamage(theDamage, false, stunned, stunDuration, style);
                PlayHitSound();

                hitDelay = hitPause;
                AudioFX.HitPlay(style, hitSource.position);

                if (hitPrefab.thePrefab.Length >= 1) createHitPrefab(isProjectile);
                if (debug) print(gameObject.name + " Damager.js -> transfering damage to PlayerController ( isProjectile: " + isProjectile + " )");
            }
            else if (ai != null && ((isProjectile && !ignoreProjectiles) || (!isProjectile && !ignoreMeleeDamage)))
            {
                // A dead AI actor takes no damage, plays no sound, spawns no effect and leaves the
                // cooldown unchanged.
                if (ai.mode != AIMODE.DEAD)
                {
                    // Damage is truncated to int here, so 7.9 becomes 7. ignoreHitCooldown is
                    // unboxed as a bool, so callers must pass a boxed bool.
                    ai.InflictDamage((int)theDamage, pushStrength, pushTime, theTransform, critical, (bool)ignoreHitCooldown, stealthHit, hitSource, stunned, stunDuration, style);
                    PlayHitSound();

                    AudioFX.HitPlay(style, hitSource.position);
                    hitDelay = hitPause;

                    if (hitPrefab.thePrefab.Length >= 1) createHitPrefab(isProjectile);
                    if (debug) print(gameObject.name + " (DamageReciever) - transfering damage to AI_ActorController ( isProjectile: " + isProjectile + " )");
                }
            }
            else if (npc != null && ((isProjectile && !ignoreProjectiles) || (!isProjectile && !ignoreMeleeDamage)))
            {
                // As with the AI branch, a dead NPC gets no damage, sound, effect or cooldown.
                if (!npc.damage.dead)
                {
                    npc.InflictDamage(theDamage, critical, stealthHit, theTransform);
                    PlayHitSound();

                    AudioFX.HitPlay(style, hitSource.position);
                    hitDelay = hitPause;

                    if (hitPrefab.thePrefab.Length >= 1) createHitPrefab(isProjectile);
                    if (debug) print(gameObject.name + " (DamageReciever) - transfering damage to AI_ActorController ( isProjectile: " + isProjectile + " )");
                }
            }
            else if (turret != null && ((isProjectile && !ignoreProjectiles) || (!isProjectile && !ignoreMeleeDamage)))
            {
                turret.InflictDamage(theDamage, theTransform);
                PlayHitSound();

                AudioFX.HitPlay(style, hitSource.position);
                hitDelay = hitPause;

                if (hitPrefab.thePrefab.Length >= 1) createHitPrefab(isProjectile);
                if (debug) print(gameObject.name + " (DamageReciever) - transfering damage to TurretAI ( isProjectile: " + isProjectile + " )");
            }
            else if (ptc != null && ((isProjectile && !ignoreProjectiles) || (!isProjectile && !ignoreMeleeDamage)))
            {
                ptc.InflictDamage(theDamage, theTransform);
                PlayHitSound();

                AudioFX.HitPlay(style, hitSource.position);
                hitDelay = hitPause;

                if (hitPrefab.thePrefab.Length >= 1) createHitPrefab(isProjectile);
                if (debug) print(gameObject.name + " (DamageReciever) - transfering damage to PlayerTurretController ( isProjectile: " + isProjectile + " )");
            }
        }
    }

    /// <summary>
    /// Picks one prefab at random and spawns it at this object's position and rotation, shifted by
    /// the configured offsets.
    /// </summary>
    public virtual void createHitPrefab(bool isProjectile)
    {

        bool on = true;

        if (hitPrefab != null && hitPrefab.thePrefab != null && hitPrefab.thePrefab.Length >= 1)
        {
            int random;

            // The int overload of Range excludes the upper bound, so with three prefabs the index
            // is 0, 1 or 2.
            random = UnityEngine.Random.Range(0, hitPrefab.thePrefab.Length);

            // Each flag suppresses one kind of hit. With dontShowOnRangedAttack set, only
            // non-projectile hits show. With dontShowOnMeleeAttack set, only projectiles show.
            // With both set, nothing shows.
            if (hitPrefab.thePrefab[random] != null)

                if ((!hitPrefab.dontShowOnRangedAttack && !hitPrefab.dontShowOnMeleeAttack)
                    || (!hitPrefab.dontShowOnRangedAttack && isProjectile == on)
                    || (!hitPrefab.dontShowOnMeleeAttack && !isProjectile))
                {

                    Transform newPrefab = null;

                    if (bloodPoolFound) newPrefab = PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(hitPrefab.thePrefab[random], transform.position, transform.rotation) as Transform;
                    else newPrefab = Instantiate(hitPrefab.thePrefab[random], transform.position, transform.rotation) as Transform;

                    // The offsets are added along world axes and ignore the spawned rotation.
                    newPrefab.position = new Vector3(newPrefab.position.x + hitPrefab.x_offset, newPrefab.position.y, newPrefab.position.z);
                    newPrefab.position = new Vector3(newPrefab.position.x, newPrefab.position.y + hitPrefab.y_offset, newPrefab.position.z);
                    newPrefab.position = new Vector3(newPrefab.position.x, newPrefab.position.y, newPrefab.position.z + hitPrefab.z_offset);
                }
        }
                
    }

    public virtual void PlayHitSound()
    {
        // Each call stops whatever clip is playing and replaces it, so rapid hits cut each other
        // off.
        if (audio != null && hitSounds.Length > 0)
        {
            int random;

            random = UnityEngine.Random.Range(0, hitSounds.Length);

            if (debug) print("DamageReciever (" + gameObject.name + ") - Loading selected sound: " + hitSounds[random]);
            audio.Stop();
            // The chosen string is a Resources path, and the clip is loaded again on every play.
            audio.clip = Resources.Load(hitSounds[random]) as AudioClip;
            audio.pitch = hitSoundPitch;
            audio.Play();
        }
    }
}
