/*
 * Lets the player take over a fixed turret, aim it and fire. StartUsingTurret turns off the
 * player's movement, animation and camera-rig components and parents the main camera under
 * camPoint. StopUsingTurret turns them back on. While the turret is active, FixedUpdate reads the
 * attack input and calls Fire, which spawns a bullet, counts clip and ammo, and sets the bullet's
 * hit point by raycast. LateUpdate runs the reload countdown, turns turretPivot within clamps,
 * eases the camera onto camPoint and steps through the firing sounds. OnGUI fades a centred
 * crosshair by crosshairAlpha, and InflictDamage ends use of the turret once health reaches zero.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class PlayerTurretController : MonoBehaviour
{
    [Header("References")]
    public Transform camPoint;
    public Transform turretPivot;

    [Header("Settings")]
    public bool turretActive;
    /// <summary>
    /// When true, Start takes over the turret by itself after one second plus delayTurretAtStart
    /// seconds.
    /// </summary>
    public bool useTurretAtStart;
    public float delayTurretAtStart;
    [Header("Camera")]
    public float camMoveSpeed;
    public float camRotationSpeed;
    /// <summary>
    /// Degree limits for turretPivot, enforced every frame in Movement: left/right bound the yaw
    /// through ClampYRotation, bottom/top bound the pitch through ClampXRotation, both as signed
    /// angles around zero.
    /// </summary>
    public float leftClamp;
    public float rightClamp;
    public float topClamp;
    public float bottomClamp;

    [Header("Input")]
    public Texture2D crosshair;
    /// <summary>
    /// Scales each frame's turn input in Movement. Because it is applied to the stored value, it
    /// also speeds up the coast-down when there is no input.
    /// </summary>
    public float inputMultiplier;

    [Header("Weapon")]
    public WeaponController ranged;
    /// <summary>
    /// Total ammo. -1 means unlimited, so Fire neither blocks on it nor decrements it, and 0 stops
    /// firing.
    /// </summary>
    public int ammoQuantity;

    public int bulletsPerClip;
    /// <summary>
    /// Shots left in the clip. At zero Fire starts a reload, and HandleCountdowns refills it to
    /// bulletsPerClip when the reload ends.
    /// </summary>
    public int bulletsLeft;

    /// <summary>
    /// Seconds the attack input has been held. Fire only shoots once this reaches
    /// weapon.delayBeforeFiring, and FixedUpdate resets it to zero on release.
    /// </summary>
    public float timeAiming;
    public float reloadTime;

    public AudioClip reloadClip;
    public bool reloading;
    /// <summary>
    /// Seconds left on the current reload. Fire sets it only when PlayerController.pc exists;
    /// otherwise it keeps its previous value, which is normally zero, so the reload completes on
    /// the next HandleCountdowns.
    /// </summary>
    public float reloadCountdown;

    [Header("Health")]
    public float health;
    public float maxHealth;

    public Transform destroyPrefab;
    /// <summary>
    /// Ensures the destruction steps in InflictDamage run only once, even if more damage arrives
    /// afterwards.
    /// </summary>
    private bool destroyed;
    public GameObject createGameObjectIfDestroyed;

    [Header("Actor Status UI")]
    public string actorName;
    public Texture2D actorPortrait;
    public bool showHealthWhenAnythingHitsThisEnemy;

    [Header("Background Audio")]
    public AudioClip audioStart;
    public AudioClip audioLoop;
    public AudioClip audioEnd;

    /// <summary>
    /// An AudioSource of its own, added in Start, for the firing start/loop/end clips. Reload
    /// sounds go through the component's audio instead.
    /// </summary>
    AudioSource backgroundAudio;

    /// <summary>
    /// Step in the firing sound sequence: 0 means idle or the end clip was played, 1 means the
    /// start clip was played, 2 means the loop is playing.
    /// </summary>
    int lastAudioClip;

    bool attacking;

    Joystick moveJoystick;
    /// <summary>
    /// Deadzone saved in Start and restored by StopUsingTurret after StartUsingTurret zeroes it.
    /// </summary>
    Vector2 originalJoystickDeadzone;

    Transform mainCam;

    /// <summary>
    /// Camera rig state captured by StartUsingTurret so that StopUsingTurret can put the main
    /// camera back.
    /// </summary>
    Vector3 originalCamPosition;
    Quaternion originalCamRotation;
    Transform originalCamParent;

    /// <summary>
    /// Set in Start when an "AmmoPool" pool exists. It decides between pooled Spawn and Instantiate
    /// in Fire and marks bullets as fromPool.
    /// </summary>
    bool poolsExist;

    Rect crosshairRect;
    /// <summary>
    /// Ranges from 0 to 1. LateUpdate raises it by one per second while the turret is active and
    /// lowers it otherwise, so the crosshair fades over about a second.
    /// </summary>
    float crosshairAlpha;

    [Header("Bullet Raycasts")]
    public LayerMask bulletLayerMask;

    Ray bulletRay;
    RaycastHit bulletHit;

    /// <summary>
    /// Degrees of yaw and pitch applied this frame. They persist between frames so they can decay
    /// toward zero when input stops.
    /// </summary>
    float newHorizontal;
    float newVertical;

    public PlayerTurretController()
    {
        delayTurretAtStart = 5;

        camMoveSpeed = 4;
        camRotationSpeed = 60;

        leftClamp = -60;
        rightClamp = 60;
        topClamp = 25;
        bottomClamp = -25;

        inputMultiplier = 0.75f;

        ammoQuantity = -1;
        bulletsPerClip = 30;
        bulletsLeft = 30;
        timeAiming = 1;
        reloadTime = 1;

        health = 1000;
        maxHealth = 1000;

        actorName = "Turret";

        showHealthWhenAnythingHitsThisEnemy = true;

        originalJoystickDeadzone = Vector2.zero;

        originalCamPosition = Vector3.zero;
        originalCamRotation = Quaternion.identity;

        crosshairRect = new Rect();
    }

    public virtual System.Collections.IEnumerator Start()
    {
        if (backgroundAudio == null)
        {
            // Adds a separate source so the looping firing sound never cuts off the reload clip
            // played on audio.
            backgroundAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        }

        if (moveJoystick == null && GameObject.Find("Left Movement Joystick") != null)
        {
            moveJoystick = (Joystick)GameObject.Find("Left Movement Joystick").GetComponent(typeof(Joystick));
            originalJoystickDeadzone = moveJoystick.deadZone;
        }

        // Checks that the PoolManager pools exist and contain "AmmoPool"; without this Fire
        // instantiates bullets instead.
        if (!RuntimeServices.EqualityOperator(typeof(PathologicalGames.PoolManager), null) && !RuntimeServices.EqualityOperator(PathologicalGames.PoolManager.Pools, null) && PathologicalGames.PoolManager.Pools.ContainsKey("AmmoPool"))
        {
            poolsExist = true;
        }

        // Waits one second before any automatic takeover, so the other controllers looked up by
        // StartUsingTurret have time to start first.
        yield return new WaitForSeconds(1);

        if (useTurretAtStart)
        {
            if (delayTurretAtStart > 0)
            {
                yield return new WaitForSeconds(delayTurretAtStart);
            }

            StartUsingTurret();
        }

        yield break;
    }

    /// <summary>
    /// Does nothing if the turret is already active or its health is gone, so a destroyed turret
    /// can't be used again.
    /// </summary>
    public virtual void StartUsingTurret()
    {
        if (health > 0 && !turretActive)
        {
            // Clears any leftover turn values so the turret doesn't keep drifting from the last
            // session.
            newHorizontal = 0;
            newVertical = 0;

            if (CameraRelativeControl.com != null)
                CameraRelativeControl.com.enabled = false;

            if (PlayerController.pc != null)
                PlayerController.pc.enabled = false;

            if (PlayerAnimations.com != null)
            {
                // StopPlayerAnimations also clears AimingUI.turret if it points here; it is set
                // again a few steps later.
                StopPlayerAnimations();

                PlayerAnimations.com.enabled = false;
            }

            if (CamMode.com != null && camPoint != null)
            {
                originalCamPosition = CamMode.com.transform.localPosition;
                originalCamRotation = CamMode.com.transform.rotation;
                originalCamParent = CamMode.com.mainCamera.parent;

                if (ZoomCamera.com != null)
                    ZoomCamera.com.enabled = false;

                mainCam = CamMode.com.mainCamera;
                // Once parented, the camera is not snapped into place: LateUpdate eases it to
                // camPoint's position and rotation.
                mainCam.parent = camPoint;
                CamMode.com.gameObject.SetActive(false);
            }

            // A zero deadzone makes even small stick movements aim the turret.
            if (moveJoystick != null)
                moveJoystick.deadZone = Vector2.zero;

            turretActive = true;
            AimingUI.turret = this;
        }
    }

    public virtual void StopPlayerAnimations()
    {
        if (PlayerAnimations.com != null && PlayerAnimations.com.anim != null)
        {
            PlayerAnimations.com.anim.Stop();
            PlayerAnimations.com.anim.CrossFade(PlayerAnimations.com.names.idleGun);
        }

        if (AimingUI.turret == this)
            AimingUI.turret = null;
    }

    /// <summary>
    /// The camera is restored only if the turret was active. Player control, animation and joystick
    /// deadzone are re-enabled either way.
    /// </summary>
    public virtual void StopUsingTurret()
    {
        bool t = true;

        if (turretActive == t && CamMode.com != null && camPoint != null)
        {
            mainCam.parent = originalCamParent;
            mainCam.position = originalCamPosition;
            // The chained assignment uses the rig's current rotation and also stores it in
            // originalCamRotation.
            mainCam.rotation = originalCamRotation = CamMode.com.transform.rotation;

            if (ZoomCamera.com != null)
                ZoomCamera.com.enabled = true;
            CamMode.com.gameObject.SetActive(true);
        }

        if (CameraRelativeControl.com != null)
            CameraRelativeControl.com.enabled = true;

        if (PlayerController.pc != null)
            PlayerController.pc.enabled = true;

        if (PlayerAnimations.com != null)
            PlayerAnimations.com.enabled = true;

        if (moveJoystick != null)
            moveJoystick.deadZone = originalJoystickDeadzone;

        turretActive = false;
    }

    public virtual void OnGUI()
    {
        // A higher depth draws this GUI behind GUIs that have a lower depth.
        GUI.depth = 100;

        if (crosshair != null && turretActive && !(health <= 0) && !(crosshairAlpha <= 0))
        {
            // Centres the crosshair; for example, a 64-pixel texture on a 1920-wide screen gets x
            // = 960 - 32 = 928.
            crosshairRect.x = Screen.width * 0.5f - crosshair.width * 0.5f;
            crosshairRect.y = Screen.height * 0.5f - crosshair.height * 0.5f;
            crosshairRect.width = crosshair.width;
            crosshairRect.height = crosshair.height;

            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, crosshairAlpha);

            GUI.Label(crosshairRect, crosshair);
        }
    }

    public virtual void FixedUpdate()
    {
        bool t = true;

        if (turretActive && !(health <= 0))
        {
            // Counts down at half of elapsed time, so fireEveryXsecs = 0.1 gives about 0.2 seconds
            // between shots.
            if (ranged.weapon.fireCountdown > 0)
                ranged.weapon.fireCountdown -= Time.deltaTime * 0.5f;

            // Attack comes from the on-screen joystick flag or the cInput "Attack" button. It is
            // ignored while the pointer is over the main UI or attacking is disabled.
            if ((Joystick.attack == t || cInput.GetButton("Attack")) && !MainUI.mouseOver && JoysticksAndButtons.com.settings.canAttack)
            {
                attacking = true;

                Fire();
            }
            else
            {
                attacking = false;
                timeAiming = 0;
            }

            // Muzzle flashes stay visible while the counter runs, at the same half rate, and are
            // hidden every step once it runs out.
            if (ranged.weapon.muzzleCounter > 0)
                ranged.weapon.muzzleCounter -= Time.deltaTime * 0.5f;
            else
                HideMuzzles();
        }
    }

    public virtual void LateUpdate()
    {
        if (turretActive && !(health <= 0))
        {
            // Countdowns also run in the inactive branch below, so a reload still completes after
            // the player leaves the turret.
            HandleCountdowns();

            if (!(crosshairAlpha >= 1))
                crosshairAlpha += Time.deltaTime;
            else
                crosshairAlpha = 1;

            // Runs after the pivot has rotated so the camera below eases toward camPoint's updated
            // pose in the same frame.
            Movement();

            // camMoveSpeed is in world units per second and camRotationSpeed in degrees per
            // second.
            if (mainCam != null && camPoint != null)
            {
                mainCam.position = Vector3.MoveTowards(mainCam.position, camPoint.position, Time.deltaTime * camMoveSpeed);
                mainCam.rotation = Quaternion.RotateTowards(mainCam.rotation, camPoint.rotation, Time.deltaTime * camRotationSpeed);
            }

            HandleBackgroundAudio();
        }
        else
        {
            HandleCountdowns();

            attacking = false;
            HandleBackgroundAudio();

            if (!(crosshairAlpha <= 0))
                crosshairAlpha -= Time.deltaTime;
            else
                crosshairAlpha = 0;
        }
    }

    public virtual void HandleCountdowns()
    {
        // While reloading, the countdown runs down; the frame after it reaches zero or below, the
        // clip is refilled and reloading ends.
        if (reloading && !(reloadCountdown <= 0))
        {
            reloadCountdown -= Time.deltaTime;
        }
        else
        {
            if (reloading && !(reloadCountdown > 0))
            {
                reloading = false;
                reloadCountdown = 0;
                bulletsLeft = bulletsPerClip;
            }
        }
    }

    public virtual void HandleBackgroundAudio()
    {
        bool t = true;

        // Plays the one-shot start clip when the trigger is held and nothing is playing yet.
        if (attacking && !reloading && backgroundAudio != null && backgroundAudio.isPlaying == false && lastAudioClip == 0)
        {
            lastAudioClip = 1;
            backgroundAudio.clip = audioStart;
            backgroundAudio.loop = false;
            backgroundAudio.Play();
        }
        else
        {
            // Once the start clip has finished, switches to the looping clip for as long as firing
            // continues.
            if (attacking && !reloading && backgroundAudio != null && backgroundAudio.isPlaying == false && lastAudioClip == 1)
            {
                lastAudioClip = 2;
                backgroundAudio.clip = audioLoop;
                backgroundAudio.loop = true;
                backgroundAudio.Play();
            }
            else
            {
                // On release or at the start of a reload, plays the end clip once, and only if a
                // start or loop was played. Resetting to 0 lets the next burst begin with the
                // start clip again.
                if (!attacking || reloading == t)
                {
                    if (lastAudioClip > 0)
                    {
                        lastAudioClip = 0;
                        backgroundAudio.clip = audioEnd;
                        backgroundAudio.loop = false;
                        backgroundAudio.Play();
                    }
                }
            }
        }
    }

    public virtual void Fire()
    {
        // Counts up the time held, so the first shot of each burst waits for delayBeforeFiring.
        timeAiming += Time.deltaTime;

        Transform bt;
        Bullet bullet;

        if (!(timeAiming < ranged.weapon.delayBeforeFiring))
        {
            // The particle effect starts once the aim delay has passed, even on frames when no
            // bullet can be fired.
            if (ranged.weapon.particleSystem != null)
            {
                ranged.weapon.particleSystem.Play(true);

                if (ranged.weapon.particleSystemAudio != null && ranged.weapon.particleSystemAudio.isPlaying == false)
                    ranged.weapon.particleSystemAudio.Play();
            }

            // A bullet fires only when the fire countdown has run out, a prefab and launch point
            // are set, and no reload is under way.
            if (ranged.weapon.fireCountdown <= 0 && ranged.weapon.projectilePrefab != null && ranged.weapon.launchPoint != null && !reloading)
            {
                if (ammoQuantity > 0 || ammoQuantity == -1)
                {
                    ranged.weapon.fireCountdown = ranged.weapon.fireEveryXsecs;

                    bt = null;

                    if (!poolsExist)
                        bt = (Transform)Instantiate(ranged.weapon.projectilePrefab, ranged.weapon.launchPoint.position, ranged.weapon.launchPoint.rotation);
                    else
                        bt = PathologicalGames.PoolManager.Pools["AmmoPool"].Spawn(ranged.weapon.projectilePrefab, ranged.weapon.launchPoint.position, ranged.weapon.launchPoint.rotation);

                    // Ammo and clip are used up only if the spawned object has a Bullet component.
                    if (bt != null && (Bullet)bt.GetComponent(typeof(Bullet)) != null)
                    {
                        if (ammoQuantity != -1)
                            ammoQuantity--;

                        bulletsLeft--;

                        if (bulletsLeft <= 0)
                        {
                            reloading = true;

                            // The reload lasts reloadTime plus 1.5 - 0.5 × aim skill. For example,
                            // reloadTime 1 with aim 1 gives 2 seconds, and with aim 3 gives 1
                            // second.
                            if (PlayerController.pc != null)
                                reloadCountdown = reloadTime + (1.5f - 0.5f * PlayerController.pc.skills.aim);

                            if (audio != null && reloadClip != null)
                            {
                                audio.clip = reloadClip;
                                audio.Play();
                            }

                            if (ranged.weapon.particleSystem != null)
                            {
                                ranged.weapon.particleSystem.Stop();

                                if (ranged.weapon.particleSystemAudio != null)
                                    ranged.weapon.particleSystemAudio.Stop();
                            }
                        }

                        bullet = (Bullet)bt.GetComponent(typeof(Bullet));

                        bullet.source = Actors.player;
                        bullet.speed = ranged.weapon.speed;
                        bullet.damage = ranged.weapon.damage;
                        bullet.pushStrength = ranged.weapon.pushStrength;
                        bullet.pushTime = ranged.weapon.pushTime;
                        bullet.range = ranged.weapon.range;

                        // Each shot rolls its own critical hit, with criticalBonus as a percentage
                        // chance.
                        bullet.critical = RandomizeCriticalHit(ranged.weapon.criticalBonus);

                        if (ranged.weapon.overrideAudioClip != null)
                            bullet.overrideAudioClip = ranged.weapon.overrideAudioClip;
                        if (ranged.weapon.overrideAudioPitch != 0)
                            bullet.overrideAudioPitch = ranged.weapon.overrideAudioPitch;
                        if (ranged.weapon.overrideVolume != 0)
                            bullet.overrideVolume = ranged.weapon.overrideVolume;

                        if (poolsExist)
                            bullet.fromPool = true;

                        // Shows every muzzle object and starts muzzleCounter, which FixedUpdate
                        // runs down before HideMuzzles hides them.
                        if (ranged.weapon.muzzleObjects.Length > 0)
                        {
                            int current = 0;
                            GameObject[] aSource = ranged.weapon.muzzleObjects;
                            for (int size = aSource.Length; current < size; current++)
                                aSource[current].SetActive(true);

                            ranged.weapon.muzzleCounter = ranged.weapon.muzzleTime;
                        }

                        HandleBulletRaycast(bt, bullet, ranged.weapon.range, ranged.weapon.usePlayerRaycastSystem);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The weapon's range is divided by 30 to get the ray length; for example, 300 becomes a
    /// 10-unit ray. With the raycast system the hit is decided here: playerHitOverride is set and
    /// any Damager that was hit is passed on. Otherwise the bullet only gets the aim point through
    /// usePlayerHitPoint. With no hit, the point is the end of the ray and playerHitMadeContact is
    /// false.
    /// </summary>
    public virtual void HandleBulletRaycast(Transform bt, Bullet bullet, float range, bool useRaycastSystem)
    {
        bool t = true;

        if (!(range <= 0))
            range = range / 30;

        bulletRay.origin = ranged.weapon.launchPoint.position;
        bulletRay.direction = ranged.weapon.launchPoint.forward;

        if (useRaycastSystem == t)
        {
            if (Physics.Raycast(bulletRay, out bulletHit, range, (int)bulletLayerMask) == t)
            {
                if ((Damager)bulletHit.transform.GetComponent(typeof(Damager)) != null)
                {
                    bullet.playerHitOverride = true;
                    bullet.playerHitDamagerOverride = (Damager)bulletHit.transform.GetComponent(typeof(Damager));
                    bullet.playerHitPoint = bulletHit.point;
                    bullet.playerHitTransform = bulletHit.transform;
                    bullet.playerHitMadeContact = true;
                }
                else
                {
                    if (!RuntimeServices.EqualityOperator(bulletHit, null))
                    {
                        bullet.playerHitOverride = true;
                        bullet.playerHitDamagerOverride = null;
                        bullet.playerHitPoint = bulletHit.point;
                        bullet.playerHitTransform = null;
                        bullet.playerHitMadeContact = true;
                    }
                }
            }
            else
            {
                bullet.playerHitOverride = true;
                bullet.playerHitDamagerOverride = null;
                bullet.playerHitPoint = bulletRay.origin + bulletRay.direction * range;
                bullet.playerHitTransform = null;
                bullet.playerHitMadeContact = false;
            }
        }
        else
        {
            if (!useRaycastSystem)
            {
                if (Physics.Raycast(bulletRay, out bulletHit, range, (int)bulletLayerMask) == t)
                {
                    bullet.playerHitOverride = false;
                    bullet.usePlayerHitPoint = true;
                    bullet.playerHitPoint = bulletHit.point;
                    bullet.playerHitMadeContact = true;
                }
                else
                {
                    bullet.playerHitOverride = false;
                    bullet.usePlayerHitPoint = true;
                    bullet.playerHitPoint = bulletRay.origin + bulletRay.direction * range;
                    bullet.playerHitMadeContact = false;
                }
            }
        }
    }

    /// <summary>
    /// Rolls a number from 0 to 100 and reports a critical hit when it is at or below bonus. For
    /// example, a bonus of 25 succeeds about a quarter of the time, and any bonus of 100 or more
    /// always succeeds.
    /// </summary>
    public virtual bool RandomizeCriticalHit(float bonus)
    {
        float x = UnityEngine.Random.Range(0f, 100f);

        bool ternaryTemp;

        if (x > bonus)
            ternaryTemp = false;
        else
            ternaryTemp = true;

        return ternaryTemp;
    }

    public virtual void HideMuzzles()
    {
        if (ranged.weapon.muzzleObjects.Length > 0)
        {
            int current = 0;
            GameObject[] aSource = ranged.weapon.muzzleObjects;
            for (int size = aSource.Length; current < size; current++)
                if (aSource[current] != null)
                    aSource[current].SetActive(false);
        }
    }

    /// <summary>
    /// The on-screen joystick takes priority while it is moving the character. Next come the cInput
    /// axes, and with no input the turn values decay toward zero by a deltaTime fraction each
    /// frame. Vertical input is negated because a positive X rotation tilts the pivot down, and
    /// invertYAxis flips it back. Sensitivities come from CameraRelativeControl.com.
    /// </summary>
    public virtual void Movement()
    {
        bool t = true;

        if (moveJoystick != null && Joystick.movingCharacter == t)
        {
            newHorizontal = moveJoystick.position.x * CameraRelativeControl.com.sensitivityX;
            newVertical = moveJoystick.position.y * CameraRelativeControl.com.sensitivityY * -1;
        }
        else
        {
            if (cInput.GetAxis("Horizontal") != 0 || cInput.GetAxis("Vertical") != 0)
            {
                newHorizontal = cInput.GetAxis("Horizontal") * CameraRelativeControl.com.sensitivityX;
                newVertical = cInput.GetAxis("Vertical") * CameraRelativeControl.com.sensitivityY * -1;
            }
            else
            {
                newHorizontal = Mathf.Lerp(newHorizontal, 0, Time.deltaTime);
                newVertical = Mathf.Lerp(newVertical, 0, Time.deltaTime);
            }
        }

        newHorizontal *= inputMultiplier;
        newVertical *= inputMultiplier;

        if (CameraRelativeControl.com.invertYAxis == 1)
            newVertical *= -1;

        if (newHorizontal != 0 || newVertical != 0)
        {
            // Yaw is applied in world space so the turret turns about the vertical axis; pitch is
            // applied in local space so it tilts about the pivot's own side axis.
            turretPivot.Rotate(0, newHorizontal, 0, Space.World);
            turretPivot.Rotate(newVertical, 0, 0, Space.Self);
        }

        // The clamps are applied every frame, even with no input.
        turretPivot.rotation = ClampXRotation(bottomClamp, topClamp, 0, turretPivot);
        turretPivot.rotation = ClampYRotation(leftClamp, rightClamp, 0, turretPivot);
    }

    /// <summary>
    /// Shifting by 180, wrapping and shifting back turns the euler angle into a signed angle before
    /// clamping. For example, an x of 350 becomes -10, which lies within [-25, 25]. The extra 360
    /// in the result is the same rotation. ClampYRotation does the same for y.
    /// </summary>
    public virtual Quaternion ClampXRotation(float minAngle, float maxAngle, float clampAroundAngle, Transform t)
    {
        clampAroundAngle += 180;

        float x = t.rotation.eulerAngles.x - clampAroundAngle;

        x = WrapAngle(x);
        x -= 180;
        x = Mathf.Clamp(x, minAngle, maxAngle);
        x += 180;

        return Quaternion.Euler(x + clampAroundAngle, t.rotation.eulerAngles.y, t.rotation.eulerAngles.z);
    }

    public virtual Quaternion ClampYRotation(float minAngle, float maxAngle, float clampAroundAngle, Transform t)
    {
        clampAroundAngle += 180;

        float y = t.rotation.eulerAngles.y - clampAroundAngle;

        y = WrapAngle(y);
        y -= 180;
        y = Mathf.Clamp(y, minAngle, maxAngle);
        y += 180;

        return Quaternion.Euler(t.rotation.eulerAngles.x, y + clampAroundAngle, t.rotation.eulerAngles.z);
    }

    /// <summary>
    /// Returns the angle in [0, 360); for example, -370 becomes -10 and then 350.
    /// </summary>
    public virtual float WrapAngle(float angle)
    {
        while (angle < 0)
            angle += 360;

        return Mathf.Repeat(angle, 360);
    }

    public virtual void InflictDamage(float theDamage, Transform hitSource)
    {
        health -= theDamage;

        // Shows this turret's name, portrait and health in the enemy status UI for 2 seconds.
        if (showHealthWhenAnythingHitsThisEnemy)
        {
            if (ActorStatsUI.com != null)
            {
                ActorStatsUI.com.enemyHealth = health;
                ActorStatsUI.com.enemyMaxHealth = maxHealth;
                ActorStatsUI.com.enemyActorName = actorName;
                ActorStatsUI.com.enemyPortrait = actorPortrait;
                ActorStatsUI.com.enemyShowTime = 2;
            }
        }

        if (!(health > 0) && !destroyed)
        {
            // The destruction effect is spawned only from "BloodPool", so nothing is shown if that
            // pool is missing.
            if (PathologicalGames.PoolManager.Pools.ContainsKey("BloodPool") && destroyPrefab != null)
                PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(destroyPrefab, transform.position, transform.rotation);

            // Removing the pivot takes away the gun, and removing the Damager keeps the body from
            // taking further hits. StopUsingTurret then gives control back to the player.
            Destroy(turretPivot.gameObject);

            if ((Damager)GetComponent(typeof(Damager)) != null)
                Destroy((Damager)GetComponent(typeof(Damager)));

            StopUsingTurret();

            destroyed = true;

            if (createGameObjectIfDestroyed != null)
                Instantiate(createGameObjectIfDestroyed);
        }
    }

    public virtual void Main()
    {
    }
}
