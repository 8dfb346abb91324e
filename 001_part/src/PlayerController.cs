/*
 * Drives the player each frame: it ticks the reload, stun, hit and out-of-ammo timers, regenerates
 * health, runs the COVERT cloak cycle by swapping materials and shaders, and fires the ranged
 * weapon by spawning and configuring projectiles. Start waits one frame, then restores skills from
 * Engine storage and copies player state into dialog tokens once a second; OnDestroy writes the
 * skills back in the same pipe-separated order. The static pc and dead fields are shared with
 * other code, and pc is only set in Start, so the static helpers need Start to have run. Targeting
 * goes through FaceClosestEnemy, which keeps a current target in references and otherwise scans
 * Actors.enemies and Actors.breakables. InflictDamage reduces incoming damage, plays hurt or death
 * audio, and starts a stun or calls Die.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour {
	
	/// <summary>
	/// Filled in Awake only when a CameraRelativeControl is on the same object; Update, Attack and
	/// InflictDamage read its rolling flag.
	/// </summary>
	[System.NonSerialized]
	public CameraRelativeControl crc;
	/// <summary>
	/// Assigned in Start to the instance that started most recently; OutOfAmmo, UpdateAmmoIndex and
	/// the per-frame ammo refresh reach the player through it.
	/// </summary>
	[System.NonSerialized]
	public static PlayerController pc;
	/// <summary>
	/// Static, so every instance shares one flag. Awake resets it, Die sets it once, and while it
	/// is true Update stops regenerating health.
	/// </summary>
	[System.NonSerialized]
	public static bool dead = false;

	public PlayerControllerAudio audioHits;
	public CloakingClass cloaking;
	public PlayerStun stun;
	public PlayerStatistics stats;
	public CharacterSkills skills;
	public WeaponController melee;
	public WeaponController ranged;
	public WeaponController currentWeapon;
	public PlayerReload reload;
	public PlayerAmmo ammo;
	public PlayerReferences references;
	
	/// <summary>
	/// Set in Start; InflictDamage uses it to choose between spawning the burned-alive effect from
	/// the BloodPool pool and instantiating it.
	/// </summary>
	private bool bloodPoolFound = false;
	/// <summary>
	/// Slack added to weapon range when choosing targets. FaceClosestEnemy overwrites it with each
	/// checked target's HitBufferDistance, so a target without a Damager reuses whatever value was
	/// last read.
	/// </summary>
	private float attackBufferDistance = 10;
	/// <summary>
	/// Seconds left before non-instant damage is accepted again; InflictDamage sets it to 0.5 and
	/// Update counts it down.
	/// </summary>
	private float hitCooldown = 0;
	private bool debug = true;
	/// <summary>
	/// Grows while the gun shoot animation plays and the jump and jump-attack checks pass, and is
	/// reset to 0 otherwise; a shot waits until it reaches the weapon's delayBeforeFiring.
	/// </summary>
	public float timeAiming = 0;

	public PlayerAttachPoints attachPoints;

	/// <summary>
	/// True when an AmmoPool exists at Start; bullets are then spawned from that pool and marked
	/// fromPool instead of being instantiated.
	/// </summary>
	private bool poolsExist = false;
	public bool debugNetwork = false;
	public PlayerControllerGC gameCenter;
	/// <summary>
	/// Checked only in the editor: while it is set, Update calls Die every frame, and Die acts only
	/// the first time.
	/// </summary>
	public bool debugKillswitch = false;
	public Transform[] diePrefabs;

	[Header("Out Of Ammo")]
	public GameObject outOfAmmoMiniDialog;
	/// <summary>
	/// Seconds before the out-of-ammo dialog may appear again; OutOfAmmo sets it to 10 and Update
	/// counts it down.
	/// </summary>
	public float outOfAmmoCounter = 0;

	[Header("Bullet Raycasts")]
	public LayerMask bulletLayerMask;
	/// <summary>
	/// Reused for every shot and overwritten by each HandleBulletRaycast call.
	/// </summary>
	private Ray bulletRay;
	private RaycastHit bulletHit;

	/// <summary>
	/// Result of the latest melee stun roll, passed straight to Damager.Hit.
	/// </summary>
	private bool hasStunned;
	/// <summary>
	/// Selects which of the two hurt clips InflictDamage plays.
	/// </summary>
	private int inflictRandomizer;

	/// <summary>
	/// Resets the shared dead flag and the killswitch for each new instance, and caches crc when
	/// that component exists.
	/// </summary>
	public void Awake () {
		dead = false;
		debugKillswitch = false;

		if (GetComponent("CameraRelativeControl") != null) {
			crc = (CameraRelativeControl) GetComponent (typeof(CameraRelativeControl));
		}

		outOfAmmoCounter = 0;
	}

	/// <summary>
	/// Instantiates the out-of-ammo dialog at most once every 10 seconds: the counter must have run
	/// down to 0 or below. Does nothing while pc is still null.
	/// </summary>
	public static void OutOfAmmo () {
		if (pc != null && pc.outOfAmmoMiniDialog != null && pc.outOfAmmoCounter <= 0) {
			pc.outOfAmmoCounter = 10;
			Object.Instantiate(pc.outOfAmmoMiniDialog);
		}
	}
	
	/// <summary>
	/// Runs as a coroutine, so the skill load and the token updates start one frame after the rest
	/// of this setup.
	/// </summary>
	public IEnumerator Start () {
		if (PathologicalGames.PoolManager.Pools.ContainsKey ("BloodPool")) {
			bloodPoolFound = true;
		}
		else {
			bloodPoolFound = false;
		}
		
		// Set here and not in Awake, so static callers see null until the first Start runs.
		PlayerController.pc = this;	
		
		// These lookups fill references; Update uses cc every frame and pa for the animation
		// checks.
		references.pa = (PlayerAnimations) GetComponent (typeof(PlayerAnimations));
		references.pi = (PlayerInventory) GetComponent (typeof(PlayerInventory));
		references.cc = (CapsuleCollider) GetComponent (typeof(CapsuleCollider));
		
		if (typeof(XP) != null) {
			// Each XP level adds 10 to the 90 base: level 0 gives 90 and level 3 gives 120.
			stats.maxHealth = 90 + (10 * XP.level);
		}
		
		// Clears all cloak state so the player starts uncloaked; Update then fills cloakCounter
		// again from 0.
		Actors.playerCloaked = false;
		stats.cloakCooldown = 0;
		stats.cloakCounter = 0;
		stats.cloakEnabled = false;
		if (typeof (PathologicalGames.PoolManager) != null && PathologicalGames.PoolManager.Pools != null && PathologicalGames.PoolManager.Pools.ContainsKey ("AmmoPool")) {
			poolsExist = true;
		}
		
		if (Engine.HasKey ("NAME")) {
			stats.name = Engine.GetString ("NAME");
		}

		// Default skin tone, replaced only when all three stored components exist; alpha is forced
		// to 1.
		stats.skinTone = new Color (0.95f, 0.73f, 0.67f);
		if (Engine.HasKey ("FACEROOM_SKIN_TONE_R") && Engine.HasKey ("FACEROOM_SKIN_TONE_G") && Engine.HasKey ("FACEROOM_SKIN_TONE_B")) {
			stats.skinTone.r = Engine.GetFloat ("FACEROOM_SKIN_TONE_R");
			stats.skinTone.g = Engine.GetFloat ("FACEROOM_SKIN_TONE_G");
			stats.skinTone.b = Engine.GetFloat ("FACEROOM_SKIN_TONE_B");
			stats.skinTone.a = 1;
		}

		// Waits one frame before loading skills and starting the token updates.
		yield return null;

		LoadSkills ();
		// First runs after 0.1 s and then once every second.
		InvokeRepeating ("UpdateLDCTokens", 0.1f, 1);
	}

	/// <summary>
	/// Expects exactly five clips in the order die, hurt1, hurt2, roll, jump, and a null entry
	/// keeps the current clip. With any other count no clip changes, but clipsReady is still set to
	/// true.
	/// </summary>
	public void SetupCachedPlayerAudio (AudioClip[] clips) {
		if (clips.Length == 5) {
			if (clips [0] != null)
				audioHits.die = clips [0];
			if (clips [1] != null)
				audioHits.hurt1 = clips [1];
			if (clips [2] != null)
				audioHits.hurt2 = clips [2];
			if (clips [3] != null)
				audioHits.roll = clips [3];
			if (clips [4] != null)
				audioHits.jump = clips [4];
			audioHits.clipsReady = true;
			Debug.Log ("PLAYER CONTROLLER: Audio Clips Recieved Successfully!");
		} else {
			audioHits.clipsReady = true;
			Debug.Log ("PLAYER CONTROLLER: Setup Cached Audio didn't recieve the correct number of Audioclips");
		}
	}

	/// <summary>
	/// Writes player state as strings into fixed DialogUI token slots, so dialogs depend on these
	/// indices. Needs at least 28 tokens; slot 29 is written only above 29 entries, and slots 41
	/// and 42 only above 42.
	/// </summary>
	public void UpdateLDCTokens () {
		if (DialogUI.dui != null && DialogUI.dui.tokens.Length >= 28) {
			DialogUI.dui.tokens [0].value = stats.name;
			DialogUI.dui.tokens [1].value = stats.sex.ToString ();
			if (PlayerInventory.db != null) {
				// Salvage is updated only when the inventory database exists; otherwise the slot
				// keeps its old value.
				DialogUI.dui.tokens [2].value = PlayerInventory.GetSalvageQuantity ().ToString ();
			}
			DialogUI.dui.tokens [3].value = stats.xp.level.ToString ();
			DialogUI.dui.tokens [4].value = stats.xp.current.ToString ();
			DialogUI.dui.tokens [5].value = stats.xp.max.ToString ();
			if (MainUI.mui != null) {
				// Writes "1" in melee mode and "0" in ranged mode.
				DialogUI.dui.tokens [6].value = MainUI.useMelee ? "1" : "0";
			}
			DialogUI.dui.tokens [7].value = stats.health.ToString ();
			DialogUI.dui.tokens [8].value = stats.maxHealth.ToString ();
			DialogUI.dui.tokens [9].value = stats.armor.ToString ();
			DialogUI.dui.tokens [10].value = skills.map.ToString ();
			DialogUI.dui.tokens [11].value = skills.aim.ToString ();
			DialogUI.dui.tokens [12].value = skills.stealth.ToString ();
			DialogUI.dui.tokens [13].value = skills.strength.ToString ();
			DialogUI.dui.tokens [14].value = skills.marksman.ToString ();
			DialogUI.dui.tokens [15].value = skills.lockpick.ToString ();
			DialogUI.dui.tokens [16].value = skills.adrenaline.ToString ();
			DialogUI.dui.tokens [17].value = skills.toughness.ToString ();
			if (DialogUI.dui.tokens.Length > 42) {
				DialogUI.dui.tokens [41].value = skills.demolitions.ToString ();
				DialogUI.dui.tokens [42].value = skills.medic.ToString ();
			}
			// PlayerPrefs.GetInt returns 0 when the key is not set.
			DialogUI.dui.tokens [18].value = PlayerPrefs.GetInt ("CAMERA_CONTROL_MODE").ToString ();
			if (typeof(Actors) != null && DialogUI.dui.tokens.Length > 29) {
				DialogUI.dui.tokens [29].value = (Actors.playerDetected ? 1 : 0).ToString ();
			}
		}
	}

	/// <summary>
	/// Saves all ten skills, pipe-separated, in the order LoadSkills reads them, then flushes
	/// PlayerPrefs.
	/// </summary>
	public void OnDestroy () {
		Debug.Log ("PLAYER CONTROLLER: Saving Skills...");
		// Example: map 2, aim 1, stealth 0, strength 1.5 and the rest 0 produce
		// "2|1|0|1.5|0|0|0|0|0|0".
		string playerSkills = skills.map + "|" + skills.aim + "|" + skills.stealth + "|" + skills.strength + "|" + skills.marksman + "|" + skills.lockpick + "|" + skills.adrenaline + "|" + skills.toughness + "|" + skills.demolitions + "|" + skills.medic;
		Engine.SetString ("SKILLS", playerSkills);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Accepts 8 to 10 fields. The first eight are required, and demolitions and medic are read
	/// only when present, so an 8-field string still loads. A malformed field makes int.Parse or
	/// float.Parse throw.
	/// </summary>
	public void LoadSkills () {
		if (Engine.HasKey ("SKILLS")) {
			// This local array hides the skills field, which is why the assignments below go
			// through this.skills.
			string[] skills = Engine.GetString ("SKILLS").Split (new char[]{ '|' });
			if (skills.Length >= 8) {
				// The first three fields are parsed as integers, so a decimal value in any of them
				// throws.
				this.skills.map = int.Parse (skills [0]);	
				this.skills.aim = int.Parse (skills [1]);
				this.skills.stealth = int.Parse (skills [2]);
				this.skills.strength = float.Parse (skills [3]);
				this.skills.marksman = float.Parse (skills [4]);
				this.skills.lockpick = float.Parse (skills [5]);
				this.skills.adrenaline = float.Parse (skills [6]);
				this.skills.toughness = float.Parse (skills [7]);
				if (skills.Length >= 9) {
					this.skills.demolitions = float.Parse (skills [8]);
				}
				if (skills.Length >= 10) {
					this.skills.medic = float.Parse (skills [9]);
				}
			} else {
				Debug.Log ("PLAYER CONTROLLER: Skills were not saved correctly and were not applied.");
			}
		}
	}

	/// <summary>
	/// The static dead flag makes the body run once per death, so repeated calls spawn the death
	/// prefabs only once. Each prefab appears 1 unit above the player with the player's rotation.
	/// </summary>
	public void Die () {
		if (!dead) {
			Debug.Log ("PlayerController.dead = true");
			dead = true;
			stats.health = 0;
			if (diePrefabs != null && diePrefabs.Length > 0) {
				foreach (Transform theTransform in diePrefabs) {
					if (theTransform != null) {
						Object.Instantiate (theTransform, transform.position + new Vector3 (0, 1, 0), transform.rotation);
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
		// Each frame runs in this order: timers, dialog collider toggle, weapon choice, reload and
		// stun timers, ammo refresh, cloak cycle, regeneration, then ranged firing.
		if (outOfAmmoCounter > 0) {
			outOfAmmoCounter -= Time.deltaTime;
		}

		// Dialog
		if (typeof(DialogUI) != null && !DialogUI.ended && !references.cc.enabled) {
			// The capsule collider is enabled while a dialog runs (DialogUI.ended false) and
			// disabled after it ends; each branch writes only when the state differs.
			references.cc.enabled = true;
		} else if (typeof(DialogUI) != null && DialogUI.ended && references.cc.enabled) {
			references.cc.enabled = false;
		}

		// While a dialog runs, the ranged weapon's particle effect and its audio are stopped every
		// frame.
		if (typeof(DialogUI) != null && !DialogUI.ended && ranged.weapon.particleSystem != null) {
			ranged.weapon.particleSystem.Stop ();
			if (ranged.weapon.particleSystemAudio != null) {
				ranged.weapon.particleSystemAudio.Stop ();
			}
		}

		if (Application.isEditor) {
			if (debugKillswitch) {
				Die ();
			}
		}

		if (typeof (MainUI) != null) {
			if (MainUI.useMelee) {
				// currentWeapon follows MainUI.useMelee again every frame.
				currentWeapon = melee;
			} else {
				currentWeapon = ranged;
			}
		}
		
		// When the countdown reaches 0, the clip refills to bulletsPerClip and reloading clears on
		// the following check.
		if (reload.reloading && reload.countdown > 0) {
			reload.countdown -= Time.deltaTime;
		} else if (reload.reloading && reload.countdown <= 0) {
			reload.reloading = false;
			reload.countdown = 0;
			reload.bulletsLeft = reload.bulletsPerClip;
		}
		
		// The stun clears on the first frame after its countdown has run out.
		if (stun.stunned && stun.countdown > 0) {
			stun.countdown -= Time.deltaTime;
		}
		else if (stun.stunned && stun.countdown <= 0) {
			stun.stunned = false;
			stun.countdown = 0;
			stun.originalCountdown = 0;
		}
		
		// ammo.runOnce starts false, so UpdateAmmoIndex runs on the first Update. After that,
		// ammoIndex changes only when UpdateAmmoIndex is called again.
		if (!ammo.runOnce) {
			ammo.runOnce = true;
			UpdateAmmoIndex ();
		}

		// Reads the quantity for the cached index every frame; the fire check treats -1 as
		// unlimited ammo.
		pc.ammo.ammoQuantity = PlayerInventory.GetAmmoQuantity (pc.ammo.ammoIndex);
		
		// Cloak cycle, for the COVERT class only. While the cloak is off, cloakCounter grows by
		// real seconds up to maxCloakTimer and cloakReady turns true once it is full. With the
		// defaults, the cloak is ready 5 s after the last one ended.
		if (stats.playerClass == PLAYER_CLASSES.COVERT) {
			if (!stats.cloakEnabled) {
				if (stats.cloakCounter < stats.maxCloakTimer) {
					stats.cloakCounter += Time.deltaTime;
					stats.cloakReady = false;
				} else {
					stats.cloakCounter = stats.maxCloakTimer;
					stats.cloakReady = true;
				}
			}
			
			if (stats.cloakEnabled) {
				// Material.Lerp with t = deltaTime closes only part of the remaining gap each
				// frame, so the fade moves toward cloakedFull without a fixed end time.
				// cloakedFull needs an entry for each body material.
				if (cloaking.fadeIn && !cloaking.fadeOut && cloaking.bodyRenderer != null) {
					for (int i = 0; i < cloaking.bodyRenderer.materials.Length; i++) {
						cloaking.bodyRenderer.materials [i].Lerp (cloaking.bodyRenderer.materials [i], cloaking.cloakedFull [i], Time.deltaTime);
					}
				}

				// On the first enabled frame while ready: the renderer named "Body" takes the
				// cloaked materials with the skin tone on slot 0 and becomes bodyRenderer. Every
				// other renderer's shared material switches to a transparent shader, and the
				// head's shared colour drops to alpha 0.75. A shared-material change affects every
				// object that uses that material.
				if (stats.cloakReady) {
					stats.cloakReady = false;
					stats.cloakCounter = 0;
					// The cloak lasts cloakDuration seconds, 3 by default.
					stats.cloakCooldown = stats.cloakDuration;
					if (cloaking.renderers != null && cloaking.renderers.Length > 0) {
						foreach (Renderer meshRenderer in cloaking.renderers) {
							if (meshRenderer != null && meshRenderer.gameObject.name == "Body") {
								meshRenderer.materials = cloaking.cloaked;
								cloaking.bodyRenderer = meshRenderer;
								meshRenderer.materials[0].color = stats.skinTone;
							}
							
							if (meshRenderer != null && meshRenderer.gameObject.name != "Body") {
								meshRenderer.sharedMaterial.shader = Shader.Find ("Transparent/VertexLit");
							}
							
							if (meshRenderer != null && meshRenderer.gameObject.name == "Unity_Head") {
								float tempFloat = 0.75f;
								Color tempColor = meshRenderer.sharedMaterial.color;
								tempColor.a = tempFloat;
								meshRenderer.sharedMaterial.color = tempColor;
							}
						}
						cloaking.fadeIn = true;
						cloaking.fadeOut = false;
					}
				}
				// While the cooldown runs the player counts as cloaked. After it expires, this
				// branch runs every frame until the fade-out ends, reapplying the same opaque
				// shaders.
				if (stats.cloakCooldown > 0) {
					Actors.playerCloaked = true;
					stats.cloakCooldown -= Time.deltaTime;
				} else if (cloaking.renderers != null && cloaking.renderers.Length > 0) {
					foreach (Renderer meshRenderer in cloaking.renderers) {
						if (meshRenderer != null && meshRenderer.gameObject.name == "Unity_Head") {
							if (Engine.options.shaders == ENGINELEVEL.VERYLOW) {
								meshRenderer.sharedMaterial.shader = Shader.Find ("Mobile/Vertex Colored");
							} else {
								meshRenderer.sharedMaterial.shader = Shader.Find ("Bumped Diffuse");
							}
						} else if (meshRenderer != null && meshRenderer.gameObject.name == "Body") {
							// These three writes set red, green and blue to the skin tone in turn,
							// so the colour ends as the skin tone with its current alpha.
							meshRenderer.materials[0].color = new Color(stats.skinTone.r, meshRenderer.materials[0].color.g, meshRenderer.materials[0].color.b, meshRenderer.materials[0].color.a);
							meshRenderer.materials[0].color = new Color(meshRenderer.materials[0].color.r, stats.skinTone.g, meshRenderer.materials[0].color.b, meshRenderer.materials[0].color.a);
							meshRenderer.materials[0].color = new Color(meshRenderer.materials[0].color.r, meshRenderer.materials[0].color.g, stats.skinTone.b, meshRenderer.materials[0].color.a);
						} else if (meshRenderer != null) {
							meshRenderer.sharedMaterial.shader = Shader.Find ("Bumped Diffuse");
						}
					}
					
					cloaking.fadeIn = false;
					cloaking.fadeOut = true;
				}
				
				// Fades the body toward cloakedNone. Once the body material has no _Color property
				// or its alpha is at least 0.95, the standard materials return and every cloak
				// flag and counter resets, so the next cloak needs a full recharge.
				if (cloaking.fadeOut && !cloaking.fadeIn && cloaking.bodyRenderer != null) {
					for (int i = 0; i < cloaking.bodyRenderer.materials.Length; i++) {
						cloaking.bodyRenderer.materials [i].Lerp (cloaking.bodyRenderer.materials [i], cloaking.cloakedNone [i], Time.deltaTime);
					}

					if (!cloaking.bodyRenderer.material.HasProperty ("_Color") || !(cloaking.bodyRenderer.material.color.a < 0.95f)) {
						if (cloaking.bodyRenderer != null && cloaking.bodyRenderer.gameObject.name == "Body") {
							cloaking.bodyRenderer.materials = cloaking.standard;
							cloaking.bodyRenderer.materials [0].color = stats.skinTone;
							cloaking.fadeIn = false;
							cloaking.fadeOut = false;
							Actors.playerCloaked = false;
							stats.cloakCooldown = 0;
							stats.cloakCounter = 0;
							stats.cloakEnabled = false;
						}
					}
				}
			} 
		}

		// smoothRotation follows the player's position but keeps its own rotation, which the fire
		// check compares with the player's facing.
		if (references.smoothRotation != null) {
			references.smoothRotation.position = transform.position;
		}
		
		if (hitCooldown > 0)
			hitCooldown -= Time.deltaTime;
		
		// Adds regeneration once per frame, not scaled by time, so the rate per second depends on
		// frame rate: 0.01 at 60 fps gives 0.6 health per second.
		if (!dead) {
			stats.health += stats.regeneration;
			if (stats.health > stats.maxHealth)
				stats.health = stats.maxHealth;
		}
		
		if (ranged != null && ranged.weapon != null) {
			if (ranged.weapon.fireCountdown > 0) {
				ranged.weapon.fireCountdown -= Time.deltaTime;
			}

			// Shows the out-of-ammo prompt when the player aims the gun with exactly 0 ammo while
			// firing would otherwise be allowed; -1 ammo never triggers it, and OutOfAmmo limits
			// how often it appears.
			if (MainUI.mui != null && MainUI.mui.weaponCooldown <= 0 && !reload.reloading && JoysticksAndButtons.com.settings.canAttack && ammo.ammoQuantity == 0 && ranged.weapon.projectilePrefab != null && references.pa.gunShootAnimationPlaying 
			    && references.pa.anim[references.pa.names.reloadIdle].weight < 0.1f && !crc.rolling && !Interaction.mouseOver) {
				OutOfAmmo ();
			}
			
			if (references.pa.gunShootAnimationPlaying && !references.pa.jumpAttackFlag && !crc.jumpLanded && crc.canJump == true) {
				timeAiming += Time.deltaTime;
			} else {
				timeAiming = 0;
			}

			// Tracks whether the particle effect may keep playing this frame; if it stays false,
			// the effect is stopped below.
			bool isFiring = false;
			
			// Outer gate: the dialog has ended, no FMV is playing, the game is not paused, the
			// weapon cooldown is done, ranged mode is active, no reload is running, and attacks
			// are allowed.
			if (DialogUI.ended == true && !FMV.playing && Time.timeScale > 0 && MainUI.mui != null && MainUI.mui.weaponCooldown <= 0 && !MainUI.useMelee && !reload.reloading && JoysticksAndButtons.com.settings.canAttack) {
				if (ammo.ammoQuantity > 0 || ammo.ammoQuantity == -1) {
					if (ranged.weapon.projectilePrefab != null) {
						// Input comes from the Attack button, ignored while the pointer is over
						// the UI, or from the joystick attack flag.
						if ((cInput.GetButton ("Attack") && !MainUI.mouseOver && JoysticksAndButtons.com.settings.canAttack) || Joystick.attack == true) {
							// Requires the gun shoot animation, a reload-idle blend weight below
							// 0.1, no roll, and no pointer over an interaction.
							if (references.pa.gunShootAnimationPlaying && references.pa.anim [references.pa.names.reloadIdle].weight < 0.1f && !crc.rolling && !Interaction.mouseOver) {
								// Outside the idle shoot pose, or when the player camera is
								// hidden, this passes. In the idle pose it also passes with the
								// FOLLOW camera, or through IsAutoAimWithinRange, which always
								// returns true after turning toward a nearby enemy.
								if (!references.pa.gunShootIdleAnimationPlaying || !HidePlayerCam.com.show || (references.pa.gunShootIdleAnimationPlaying && (CamMode.com != null && CamMode.com.current == PB_CAM_STYLE.FOLLOW || IsAutoAimWithinRange () == true))) {
									if (timeAiming >= ranged.weapon.delayBeforeFiring) {
										isFiring = true;

										// The particle effect plays on every frame the fire
										// conditions hold, separately from the projectile rate
										// below.
										if (ranged.weapon.particleSystem != null) {
											ranged.weapon.particleSystem.Play (true);
											if (ranged.weapon.particleSystemAudio != null && !ranged.weapon.particleSystemAudio.isPlaying) {
												ranged.weapon.particleSystemAudio.Play ();
											}
										}

										// A projectile is launched only when fireCountdown has run
										// out, the prefab and launch point exist, and
										// smoothRotation is within 1 degree of the player's
										// facing. Example: fireEveryXsecs 0.2 allows at most five
										// shots a second.
										if (!(ranged.weapon.fireCountdown > 0) && ranged.weapon.projectilePrefab != null && ranged.weapon.launchPoint != null && !(Vector3.Angle (references.smoothRotation.forward, transform.forward) >= 1)) {
											ranged.weapon.fireCountdown = ranged.weapon.fireEveryXsecs;
									
											Transform newBullet = null;
									
											// Both spawn paths aim the new bullet at
											// playerBulletTarget when that target exists.
											if (!poolsExist) {
												newBullet = (Transform)Object.Instantiate (ranged.weapon.projectilePrefab, ranged.weapon.launchPoint.position, ranged.weapon.launchPoint.rotation);
												if (AnimationAimHelper.com != null && AnimationAimHelper.com.playerBulletTarget != null) {
													newBullet.LookAt (AnimationAimHelper.com.playerBulletTarget.transform);
												}
											} else {
												newBullet = PathologicalGames.PoolManager.Pools ["AmmoPool"].Spawn (ranged.weapon.projectilePrefab, ranged.weapon.launchPoint.position, ranged.weapon.launchPoint.rotation);
												if (AnimationAimHelper.com != null && AnimationAimHelper.com.playerBulletTarget != null) {
													newBullet.LookAt (AnimationAimHelper.com.playerBulletTarget.transform);
												}
											}

											// Ammo and a clip round are spent only when the
											// spawned object carries a Bullet component.
											if (newBullet != null && newBullet.GetComponent (typeof(Bullet)) as Bullet != null) {
												PlayerInventory.DeductAmmo (ammo.ammoIndex, 1);
												reload.bulletsLeft--;
												if (reload.bulletsLeft <= 0) {
													reload.reloading = true;
													// Reload time falls by 0.5 s per aim point, starting
													// 1.5 s above reloadTime: reloadTime 2 with aim 1
													// gives 3 s, and aim 3 gives 2 s.
													reload.countdown = reload.reloadTime + (1.5f - (0.5f * skills.aim));
													if (references.pa != null && references.pa.anim != null)
														references.pa.anim.Rewind (references.pa.names.reloadIdle);
													if (reload.clip != null && reload.source != null) {
														reload.source.clip = reload.clip;
														reload.source.Play ();
													}
													if (ranged.weapon.particleSystem != null) {
														ranged.weapon.particleSystem.Stop ();
														if (ranged.weapon.particleSystemAudio != null) {
															ranged.weapon.particleSystemAudio.Stop ();
														}
													}
												}
										
												Bullet bullet = (Bullet)newBullet.GetComponent (typeof(Bullet));
										
												// In the idle shoot pose the bullet also receives a
												// target from FaceClosestEnemy and that target's
												// Damager.
												if (references.pa.gunShootIdleAnimationPlaying) {
													bullet.target = FaceClosestEnemy (ranged.weapon.range, false);
													if (bullet.target != null && bullet.target.GetComponent (typeof(Damager)) as Damager != null) {
														bullet.targetDamager = bullet.target.GetComponent (typeof(Damager)) as Damager;
													}
												}
													
												bullet.source = transform;
												bullet.speed = ranged.weapon.speed;
												// Each marksman point adds 10% of base damage: 20
												// damage with marksman 2 gives 20 + 2 × 2 = 24.
												bullet.damage = (ranged.weapon.damage + (((ranged.weapon.damage / 100) * 10) * skills.marksman));
												bullet.pushStrength = ranged.weapon.pushStrength;
												bullet.pushTime = ranged.weapon.pushTime;
												bullet.range = ranged.weapon.range;
												if (ranged.weapon.overrideAudioClip != null)
													bullet.overrideAudioClip = ranged.weapon.overrideAudioClip;
												if (ranged.weapon.overrideAudioPitch != 0)
													bullet.overrideAudioPitch = ranged.weapon.overrideAudioPitch;
												if (ranged.weapon.overrideVolume != 0)
													bullet.overrideVolume = ranged.weapon.overrideVolume;
												// Marksman 3 or higher adds 15 to the critical roll:
												// criticalChance 10 plus criticalBonus 5 plus 15
												// gives about a 30% chance.
												if (skills.marksman >= 3.0f)
													bullet.critical = RandomizeCriticalHit (ranged.weapon.criticalBonus + 15);
												else
													bullet.critical = RandomizeCriticalHit (ranged.weapon.criticalBonus);
												
												if (poolsExist)
													bullet.fromPool = true;

												// Muzzle objects stay visible for muzzleTime
												// seconds; at the end of Update, HideMuzzles runs
												// every frame once the counter has run out.
												if (ranged.weapon.muzzleObjects.Length > 0) {
													foreach (GameObject muzzle in ranged.weapon.muzzleObjects) {
														muzzle.SetActive (true);
													}
													ranged.weapon.muzzleCounter = ranged.weapon.muzzleTime;
												}
										
												// Points smoothRotation at the target, then zeroes
												// the quaternion's x and z so the rotation is about
												// the vertical axis only.
												if (references.smoothRotation != null && bullet.target != null) {
													references.smoothRotation.LookAt (bullet.target);
													Quaternion tempRotation = references.smoothRotation.rotation;
													tempRotation.x = 0;
													references.smoothRotation.rotation = tempRotation;
													tempRotation = references.smoothRotation.rotation;
													tempRotation.z = 0;
													references.smoothRotation.rotation = tempRotation;
												}

												HandleBulletRaycast (newBullet, bullet, ranged.weapon.range, ranged.weapon.usePlayerRaycastSystem);

												if (GlobalAchievements.com != null) {
													GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic ();
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			if (!isFiring) {
				if (ranged.weapon.particleSystem != null) {
					ranged.weapon.particleSystem.Stop ();
					if (ranged.weapon.particleSystemAudio != null) {
						ranged.weapon.particleSystemAudio.Stop ();
					}
				}
			}
			
			if (ranged.weapon.muzzleCounter > 0)
				ranged.weapon.muzzleCounter -= Time.deltaTime;
			else
				HideMuzzles ();
		}
	}
	
	/// <summary>
	/// Static: finds the ammo index for the active weapon's id, passing true for melee, and reads
	/// that index's quantity. Dereferences pc, so it needs Start to have run.
	/// </summary>
	public static void UpdateAmmoIndex () {
		if (!MainUI.useMelee) {
			pc.ammo.ammoIndex = PlayerInventory.GetAmmoIndex (pc.ranged.id, false);
			pc.ammo.ammoQuantity = PlayerInventory.GetAmmoQuantity (pc.ammo.ammoIndex);
		} else {
			pc.ammo.ammoIndex = PlayerInventory.GetAmmoIndex (pc.melee.id, true);
			pc.ammo.ammoQuantity = PlayerInventory.GetAmmoQuantity (pc.ammo.ammoIndex);
		}
	}

	public void HandleBulletRaycast (Transform bt, Bullet bullet, float range, bool useRaycastSystem) {
		// The ray length is range divided by 30: a range of 300 casts 10 units. A range of 0 stays
		// 0, so the ray finds no hit.
		if (range > 0) {
			range = range / 30;
		}
		
		// The ray starts from the main camera through the screen centre, not from the weapon's
		// launch point.
		bulletRay = Camera.main.ScreenPointToRay (new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f));

		// With the player raycast system, the bullet receives playerHitOverride true, plus the
		// struck Damager and transform when the hit object has a Damager. Otherwise it only
		// receives the point and usePlayerHitPoint.
		if (useRaycastSystem) {
			if (Physics.Raycast (bulletRay, out bulletHit, range, bulletLayerMask)) {
				if ((bulletHit.transform.GetComponent (typeof(Damager)) as Damager)) {
					bullet.playerHitOverride = true;
					bullet.playerHitDamagerOverride = (Damager)bulletHit.transform.GetComponent (typeof(Damager));
					bullet.playerHitPoint = bulletHit.point;
					bullet.playerHitTransform = bulletHit.transform;
					bullet.playerHitMadeContact = true;
				} else {
					bullet.playerHitOverride = true;
					bullet.playerHitDamagerOverride = null;
					bullet.playerHitPoint = bulletHit.point;
					bullet.playerHitTransform = null;
					bullet.playerHitMadeContact = true;
				}
			} else {
				bullet.playerHitOverride = true;
				bullet.playerHitDamagerOverride = null;
				// On a miss the point lies the full scaled range along the ray, and
				// playerHitMadeContact is false.
				bullet.playerHitPoint = bulletRay.origin + (bulletRay.direction * range);
				bullet.playerHitTransform = null;
				bullet.playerHitMadeContact = false;
			}
		} else {
			if (!useRaycastSystem) {
				if (Physics.Raycast (bulletRay, out bulletHit, range, bulletLayerMask)) {
					bullet.playerHitOverride = false;
					bullet.usePlayerHitPoint = true;
					bullet.playerHitPoint = bulletHit.point;
					bullet.playerHitMadeContact = true;
				} else {
					bullet.playerHitOverride = false;
					bullet.usePlayerHitPoint = true;
					bullet.playerHitPoint = bulletRay.origin + (bulletRay.direction * range);
					bullet.playerHitMadeContact = false;
				}
			}
		}
	}

	/// <summary>
	/// Returns true in every case. Its effect is the FaceClosestEnemy call, which updates the
	/// current target and the point-gun animation, and turning smoothRotation toward the enemy when
	/// one is found.
	/// </summary>
	public bool IsAutoAimWithinRange () {
		Transform enemy = FaceClosestEnemy (ranged.weapon.range, false);
		if (enemy == null) {
			return true;
		} else {
			if (references.smoothRotation != null && enemy != null) {
				references.smoothRotation.LookAt (enemy);
				Quaternion tempRotation = references.smoothRotation.rotation;
				tempRotation.x = 0;
				references.smoothRotation.rotation = tempRotation;
				tempRotation = references.smoothRotation.rotation;
				tempRotation.z = 0;
				references.smoothRotation.rotation = tempRotation;
			}

			return true;
		}
	}

	/// <summary>
	/// Skips null entries, unlike the activation loop in Update.
	/// </summary>
	public void HideMuzzles () {
		if (ranged.weapon.muzzleObjects.Length > 0) {
			foreach (GameObject muzzle in ranged.weapon.muzzleObjects) {
				if (muzzle != null)
					muzzle.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Restores opaque shaders, the standard body materials and renderer visibility at once, then
	/// sets fadeOut. Update's fade-out branch clears the cloak flags only while cloakEnabled is
	/// true for a COVERT player.
	/// </summary>
	public void DisableCloakingAbility () {
		Debug.Log ("DisableCloakingAbility");

		if (cloaking.renderers != null && cloaking.renderers.Length > 0) {
			foreach (Renderer meshRenderer in cloaking.renderers) {
				
				if (meshRenderer != null && meshRenderer.gameObject.name == "Unity_Head") {
					if (Engine.options.shaders == ENGINELEVEL.VERYLOW) {
						meshRenderer.sharedMaterial.shader = Shader.Find ("Mobile/Vertex Colored");
					} else {
						meshRenderer.sharedMaterial.shader = Shader.Find ("Bumped Diffuse");
					}
				} else if (meshRenderer != null && meshRenderer.gameObject.name == "Body") {
					meshRenderer.materials = cloaking.standard;
				} else if (meshRenderer != null && meshRenderer.gameObject.name != "Body") {
					if (Engine.options.shaders == ENGINELEVEL.VERYLOW) {
						meshRenderer.sharedMaterial.shader = Shader.Find ("Unlit/Texture");
						meshRenderer.enabled = true;
					} else {
						meshRenderer.sharedMaterial.shader = Shader.Find ("Bumped Diffuse");
						meshRenderer.enabled = true;
					}
				}
				
				// Runs inside the loop, so bodyRenderer gets the standard materials again for each
				// renderer in the array.
				if (cloaking.bodyRenderer != null)
					cloaking.bodyRenderer.materials = cloaking.standard;
			}
			
			cloaking.fadeIn = false;
			cloaking.fadeOut = true;
		}
	}
	
	/// <summary>
	/// Hits one target. With the FOLLOW camera the target comes from the forward ray fan, otherwise
	/// from FaceClosestEnemy in melee mode. Does nothing without crc or while rolling, and a true
	/// critical argument only allows the roll, which can still fail.
	/// </summary>
	public void Attack (bool critical) {
		if (crc != null && !crc.rolling) {
			Transform enemy = null;
			if (CamMode.com.current == PB_CAM_STYLE.FOLLOW) {
				enemy = PlayerMeleeRayCastEnemyInFront (melee.weapon.range);
			} else {
				enemy = FaceClosestEnemy (melee.weapon.range, true);
			}
			if (enemy != null) {
				if (references.smoothRotation != null && enemy != null) {
					references.smoothRotation.LookAt (enemy);
					Quaternion tempRotation = references.smoothRotation.rotation;
					tempRotation.x = 0;
					references.smoothRotation.rotation = tempRotation;
					tempRotation = references.smoothRotation.rotation;
					tempRotation.z = 0;
					references.smoothRotation.rotation = tempRotation;
				}
				
				if (critical) {
					critical = RandomizeCriticalHit (melee.weapon.criticalBonus);
				}
				
				hasStunned = RandomizeStunnedHit (melee.weapon.chanceToStun);
				
				if ((enemy.GetComponent (typeof(Damager)) as Damager) != null) {
					Damager d = (Damager)enemy.GetComponent (typeof(Damager));
					// Each strength point adds 5% of base damage: 40 damage with strength 2 gives
					// 40 + 2 × 2 = 44. The melee roll for stealth is made here, once per hit.
					d.Hit ((melee.weapon.damage + (((melee.weapon.damage / 100) * 5) * skills.strength)), transform, false, 10, 0.5f, critical, true, melee.weapon.hitStyle, RandomizeStealthHit (), transform, hasStunned, melee.weapon.stunDuration);
				}
			}
		}
	}
	
	public bool RandomizeCriticalHit (float bonus) {
		// Random.Range over floats includes both ends. The hit is critical when the roll is at
		// most criticalChance + bonus, so 10 + 5 gives about 15%, and a total of 100 or more
		// always succeeds.
		float random = Random.Range (0f, 100f);
		return random > (stats.criticalChance + bonus) ? false : true;
	}
	
	public bool RandomizeStunnedHit (float bonus) {
		// bonus acts as a direct percentage: 25 stuns about a quarter of hits, and 0 stuns only on
		// an exact 0 roll.
		float random = Random.Range (0f, 100f);
		return random > bonus ? false : true;
	}
	
	public bool RandomizeStealthHit () {
		float random = Random.Range (0f, 100f);
		// Each stealth point adds 15 to the weapon's stealthChance: stealthChance 10 with stealth
		// 2 gives about 40%.
		return random > (melee.weapon.stealthChance + (skills.stealth * 15)) ? false : true;
	}
	
	public void AutoFaceEnemy () {
		Transform enemy = FaceClosestEnemy (melee.weapon.range, true);
		if (references.smoothRotation != null && enemy != null) {
			references.smoothRotation.LookAt (enemy);
			Quaternion tempRotation = references.smoothRotation.rotation;
			tempRotation.x = 0;
			references.smoothRotation.rotation = tempRotation;
			tempRotation = references.smoothRotation.rotation;
			tempRotation.z = 0;
			references.smoothRotation.rotation = tempRotation;
		}
	}

	/// <summary>
	/// Casts six rays in priority order: straight, 30° left and 30° right at 1.5 units up, then the
	/// same three at 0.25 up. The first hit tagged Actors whose Alliance status is ENEMY is
	/// returned. A nearer non-enemy on a ray blocks that ray, and null is returned when no ray
	/// qualifies.
	/// </summary>
	public Transform PlayerMeleeRayCastEnemyInFront (float weaponRange) {
		// Covers layers 9, 10, 11, 16, 17 and 18; FaceClosestEnemy's line-of-sight mask leaves out
		// layer 10.
		int attackLayerMask = (1 << 9) | (1 << 10) | (1 << 11) | (1 << 16) | (1 << 17) | (1 << 18);

		Vector3 forward = transform.TransformDirection (Vector3.forward);
		RaycastHit hit = new RaycastHit();

		if (Physics.Raycast (transform.position + new Vector3 (0, 1.5f, 0), forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (M): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}

		Quaternion quaternionLeft = Quaternion.AngleAxis (-30, new Vector3 (0, 1, 0));

		if (Physics.Raycast (transform.position + new Vector3 (0, 1.5f, 0), quaternionLeft * forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (L): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}

		Quaternion quaternionRight = Quaternion.AngleAxis (30, new Vector3 (0, 1, 0));

		if (Physics.Raycast (transform.position + new Vector3 (0, 1.5f, 0), quaternionRight * forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (R): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}

		// An angle of 0 gives the identity rotation, so this lower ray points straight ahead.
		Quaternion quaternionMiddle = Quaternion.AngleAxis (0, new Vector3 (0, 1, 0));

		if (Physics.Raycast (transform.position + new Vector3 (0, 0.25f, 0), quaternionMiddle * forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (BC): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}
		
		Quaternion quaternionLeftBottom = Quaternion.AngleAxis (-30, new Vector3 (0, 1, 0));
		 
		if (Physics.Raycast (transform.position + new Vector3 (0, 0.25f, 0), quaternionLeftBottom * forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (BL): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}
		
		Quaternion quaternionRightBottom = Quaternion.AngleAxis (30, new Vector3 (0, 1, 0));

		if (Physics.Raycast (transform.position + new Vector3 (0, 0.25f, 0), quaternionRightBottom * forward, out hit, weaponRange, attackLayerMask)) {
			print ("PlayerMeleeRayCastEnemyInFront (BR): " + hit.transform.gameObject.name);

			if (hit.transform.tag == "Actors") {
				if (hit.transform.GetComponent (typeof(Alliance)) as Alliance != null) {
					Alliance temp = (Alliance) hit.transform.GetComponent (typeof(Alliance));
					if (temp != null && temp.status == ALLIANCE_STATUS.ENEMY) {
						return hit.transform;
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Keeps the current target while it stays valid, otherwise finds the nearest target in range
	/// among enemies and breakables. On success it feeds the point-gun animation and stores the
	/// result as the current target. The melee argument sets the keep distance, while
	/// MainUI.useMelee decides whether a kept target is checked at all.
	/// </summary>
	public Transform FaceClosestEnemy (float weaponRange, bool melee) {
		// Starting value so that any real candidate is nearer.
		float bestDistance = 100000;
		Transform bestTarget = null;
		float distanceFromTarget;
		float previousDistanceFromTarget = 0;
		bool needNewTarget = false;
		
		int attackLayerMask = (1 << 9) | (1 << 11) | (1 << 16) | (1 << 17) | (1 << 18);
		
		// The current target is dropped in these cases: beyond 7 units for ranged checks, beyond
		// weaponRange + 1 for melee, inactive, dead, or without an AI_ActorController. In melee
		// mode it is always dropped and a new scan runs.
		if (references.currentAttackTarget != null && !MainUI.useMelee) {		
			if (!melee && Vector3.Distance (transform.position, references.currentAttackTarget.position) > 7) {
				needNewTarget = true;
				references.currentAttackTarget = null;
			} else if (melee && !(Vector3.Distance (transform.position, references.currentAttackTarget.position) <= weaponRange + 1)) {
				needNewTarget = true;
				references.currentAttackTarget = null;
			} else if ((references.currentAttackTarget.GetComponent (typeof(AI_ActorController)) as AI_ActorController) != null) {
				if (!references.currentAttackTarget.gameObject.activeSelf) {
					needNewTarget = true;
					references.currentAttackTarget = null;
				} else {
					AI_ActorController aac = (AI_ActorController) references.currentAttackTarget.GetComponent (typeof(AI_ActorController));
					if (aac.mode == AIMODE.DEAD) {
						needNewTarget = true;
						references.currentAttackTarget = null;
					} else {
						distanceFromTarget = Vector3.Distance (transform.position, references.currentAttackTarget.position);

						Damager targetToCheckForWithinAttackDistance = (Damager)references.currentAttackTarget.GetComponent (typeof(Damager));
						if (targetToCheckForWithinAttackDistance != null) {
							attackBufferDistance = targetToCheckForWithinAttackDistance.HitBufferDistance;
						}
						
						// A candidate qualifies when it is nearer than weaponRange plus its buffer
						// and nearer than the best so far. With weaponRange 10 and buffer 2, 11.5
						// qualifies and 12 does not; the empty branch means rejection.
						if (distanceFromTarget >= (weaponRange + attackBufferDistance + previousDistanceFromTarget) || distanceFromTarget >= bestDistance) {
						} else {
							// Any collider on the mask between the target and the player at 1.5
							// units height rejects the target.
							if (Physics.Linecast (references.currentAttackTarget.position + new Vector3 (0, 1.5f, 0), transform.position + new Vector3 (0, 1.5f, 0), attackLayerMask)) {
								
							} else {
								bestDistance = distanceFromTarget;
								bestTarget = references.currentAttackTarget;
							}
						}
					}
				}
			} else {
				needNewTarget = true;
				references.currentAttackTarget = null;
			}
		} else if (MainUI.useMelee) {
			needNewTarget = true;
			references.currentAttackTarget = null;
		}
		
		// A new scan runs whenever no current target survived the checks above.
		if (references.currentAttackTarget == null || needNewTarget || bestTarget == null) {
			if (Actors.enemies != null && Actors.enemies.Length > 0) {
				foreach (Transform theEnemy in Actors.enemies) {
					if (theEnemy != null) {
						bool skip = false;
						// Only enemies whose AI reports DEAD are skipped; enemies without an
						// AI_ActorController are always considered.
						if ((theEnemy.GetComponent (typeof(AI_ActorController)) as AI_ActorController) != null) {
							AI_ActorController aac = (AI_ActorController)theEnemy.GetComponent (typeof(AI_ActorController));
							if (aac.mode == AIMODE.DEAD)
								skip = true;
						}
						
						if (!skip) {
							distanceFromTarget = Vector3.Distance (transform.position, theEnemy.transform.position);

							Damager targetToCheckForWithinAttackDistance = (Damager)theEnemy.GetComponent (typeof(Damager));
							if (targetToCheckForWithinAttackDistance != null) {
								attackBufferDistance = targetToCheckForWithinAttackDistance.HitBufferDistance;
							}
							
							if (distanceFromTarget >= (weaponRange + attackBufferDistance + previousDistanceFromTarget) || distanceFromTarget >= bestDistance) {
							} else {
								if (Physics.Linecast (theEnemy.transform.position + new Vector3 (0, 1.5f, 0), transform.position + new Vector3 (0, 1.5f, 0), attackLayerMask)) {
									
								} else {
									bestDistance = distanceFromTarget;
									bestTarget = theEnemy.transform;
								}
							}
						}
					}
				}
			}
			
			// Breakables skip the line-of-sight test. Each breakable must carry a Damager, because
			// HitBufferDistance is read directly.
			if (Actors.breakables != null && Actors.breakables.Length > 0) {
				foreach (Transform theEnemy in Actors.breakables) {
					if (theEnemy != null) {
						distanceFromTarget = Vector3.Distance (transform.position, theEnemy.transform.position);

						Damager targetToCheckForWithinAttackDistance = (Damager)theEnemy.GetComponent (typeof(Damager));
						attackBufferDistance = targetToCheckForWithinAttackDistance.HitBufferDistance;
						
						if (distanceFromTarget >= (weaponRange + attackBufferDistance + previousDistanceFromTarget) || distanceFromTarget >= bestDistance) {
						} else {
							bestDistance = distanceFromTarget;
							bestTarget = theEnemy.transform;
						}
					}
				}
			}
		}
		
		if (bestTarget != null) {
			// Passes the target's height above the player and the flat XZ distance: player at y 0
			// and target at y 2, 5 units away across the ground, gives (2, 5).
			references.pa.SetupPointGunAnim (((transform.position.y - bestTarget.position.y) * -1), Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (bestTarget.position.x, bestTarget.position.z)));
			references.currentAttackTarget = bestTarget;
		}
		
		return bestTarget;
	}
	
	/// <summary>
	/// Ignored during a dialog, when health is already 0, and within 0.5 s of the previous hit
	/// unless instantDamage is set. The hit resets hitCooldown, plays a hurt or death sound, and
	/// either calls Die or starts a stun.
	/// </summary>
	public void InflictDamage (float theDamage, bool instantDamage, bool stunned, float stunDuration, HIT_STYLE style) {
		if (DialogUI.ended) {
			if (instantDamage || !(hitCooldown > 0)) {
				if (!(stats.health <= 0)) {
					if (GlobalAchievements.com != null) {
						GlobalAchievements.ProcessAchievementsPlayerTakesDamageLogic (style);
					}
					
					// Work damage math here
					theDamage = Mathf.Clamp (theDamage - (stats.armor + (skills.toughness * 0.5f)), 0, theDamage);
					
					// Medic 3 or higher trims damage by 5% while the health button timeout runs.
					if (skills.medic >= 3.0f && MainUI.mui != null && MainUI.mui.healthButtonTimeOut > 0)
						theDamage *= 0.95f;
					
					// Dereferences crc, so the player needs a CameraRelativeControl to take
					// damage.
					if (crc.rolling)
						theDamage *= 0.5f;
					
					if (typeof(Adrenaline) != null && Adrenaline.duration > 0)
						theDamage *= 0.5f;
					
					stats.health -= theDamage;
					
					if (stats.health < 0)
						stats.health = 0;
					
					hitCooldown = 0.5f;

					// From here down make death, hit sounds, and stun
					
					if (stats.health > 0 && audioHits.source != null && audioHits.hurt1 != null && audioHits.hurt2 != null) {
						// The integer Random.Range excludes its upper bound, so this picks 0 or 1
						// with equal chance; the pitch varies between 0.9 and 1.05.
						inflictRandomizer = Mathf.Clamp(Random.Range(0, 2), 0, 1);
						if (inflictRandomizer == 0) {
							audioHits.source.clip = audioHits.hurt1;
							audioHits.source.pitch = Random.Range(0.9f, 1.05f);
							audioHits.source.Play ();
						} else {
							audioHits.source.clip = audioHits.hurt2;
							audioHits.source.pitch = Random.Range(0.9f, 1.05f);
							audioHits.source.Play ();
						}
					}
					
					// A lethal hit calls Die and plays the death clip at normal pitch; a stun
					// applies only when the player survives.
					if (stats.health <= 0) {
						Die ();

						if (audioHits.source != null && audioHits.die != null) {
							audioHits.source.pitch = 1;
							audioHits.source.clip = audioHits.die;
							audioHits.source.Play ();
						}
					} else if (stunned) {
						if (typeof(Dazed) != null) {
							Dazed.CreateDazedObject (this);
						}
						// originalCountdown keeps the full duration while countdown runs down in
						// Update.
						stun.stunned = true;
						stun.countdown = stunDuration;
						stun.originalCountdown = stunDuration;
					}
					
					// Fire and explosive kills add the burned-alive effect; the AttachToTransform
					// coroutine attaches it to the player.
					if (stats.health <= 0 && (style == HIT_STYLE.FIRE || style == HIT_STYLE.EXPLOSIVE)) {
						if (SFX.com != null) {
							if (bloodPoolFound) {
								Transform tempTransform = PathologicalGames.PoolManager.Pools ["BloodPool"].Spawn (SFX.com.burnedAlive, transform.position, Quaternion.identity);
								if (tempTransform != null && tempTransform.GetComponent (typeof(DespawnShurikenEffects)) as DespawnShurikenEffects != null) {
									DespawnShurikenEffects dse = (DespawnShurikenEffects)tempTransform.GetComponent (typeof(DespawnShurikenEffects));
									dse.attachTo = transform;
									dse.StartCoroutine ("AttachToTransform");
								}
							} else {
								Transform tempTransform = (Transform)Object.Instantiate (SFX.com.burnedAlive, transform.position, Quaternion.identity);
								if (tempTransform != null && tempTransform.GetComponent (typeof(DespawnShurikenEffects)) as DespawnShurikenEffects != null) {
									DespawnShurikenEffects dse = (DespawnShurikenEffects)tempTransform.GetComponent (typeof(DespawnShurikenEffects));
									dse.attachTo = transform;
									dse.StartCoroutine ("AttachToTransform");
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds cloaking.renderers from the body, the custom head, and the direct children of both
	/// weapon pivots, since enumerating a Transform visits only immediate children. The cloak code
	/// walks only this array, so it must be rebuilt after those objects change.
	/// </summary>
	public void UpdateCloakingRenderers () {
		ArrayList tempList = new ArrayList ();
		tempList.Clear ();
		
		if (attachPoints.body != null && attachPoints.body.renderer != null)
			tempList.Add (attachPoints.body.renderer);
		
		if (attachPoints.customHead != null && attachPoints.customHead.renderer != null)
			tempList.Add (attachPoints.customHead.renderer);
		
		if (attachPoints.rightWeaponPivot != null) {
			foreach (Transform attachPoint in attachPoints.rightWeaponPivot) {
				if (attachPoint.renderer != null)
					tempList.Add (attachPoint.renderer);
			}
		}
		
		if (attachPoints.leftWeaponPivot != null) {
			foreach (Transform attachPoint in attachPoints.leftWeaponPivot) {
				if (attachPoint.renderer != null)
					tempList.Add (attachPoint.renderer);
			}
		}
		
		cloaking.renderers = (Renderer[])tempList.ToArray (typeof(Renderer));
	}
}
