/*
 * Drives an on-screen aiming bar (background image, fill overlay and status text) for either the
 * player's ranged weapon or a turret. Awake publishes the instance and resets the shared static
 * state, and Start finds the "Player" object and hides the bar. Each LateUpdate runs PlayerAiming
 * when the static turret is null and TurretAiming otherwise. Both slide the bar vertically, fade a
 * shared opacity in or out, and then pick one state (ready, stunned, aiming, cooling down,
 * reloading or idle) to set the overlay fill through SetBarOverlay and the label text. The static
 * canShoot and fillAmount expose the outcome to other code.
 */
using System;

[Serializable]
public class AimingUI : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static AimingUI com;

	[NonSerialized]
	public static PlayerTurretController turret;

	[NonSerialized]
	public static bool canShoot;

	[NonSerialized]
	public static float fillAmount;

	/// <summary>
	/// One alpha from 0 to 1 shared by the bar, overlay and text, clamped every frame.
	/// </summary>
	public float opacity;

	/// <summary>
	/// Seconds the bar stays visible after the show condition stops holding; it is reset to 0.5
	/// while fading in.
	/// </summary>
	public float fadeOutDelay;

	public UnityEngine.UI.Image bar;

	public UnityEngine.UI.Image barOverlay;

	public UnityEngine.UI.Text barText;

	public PlayerController pc;

	public PlayerAnimations pa;

	private float totalReloadTime;

	public virtual void Awake()
	{
		// Statics outlive scene loads, so a new instance clears them to avoid carrying a turret or
		// fill over from an earlier one.
		com = this;
		turret = null;
		canShoot = false;
		fillAmount = 0;
	}

	public virtual void Start()
	{
		// If no object named "Player" exists, pc and pa keep their inspector values, and
		// PlayerAiming skips everything after positioning when pc is null.
		if (UnityEngine.GameObject.Find("Player") != null)
		{
			pc = (PlayerController)UnityEngine.GameObject.Find("Player").GetComponent(typeof(PlayerController));
			pa = (PlayerAnimations)UnityEngine.GameObject.Find("Player").GetComponent(typeof(PlayerAnimations));
		}
		if (this.bar != null)
		{
			UnityEngine.Color barColor = this.bar.color;
			// The bar starts fully transparent and only appears once opacity rises.
			barColor.a = 0;
			this.bar.color = barColor;
		}
		if (this.barOverlay != null)
		{
			UnityEngine.Color overlayColor = this.barOverlay.color;
			overlayColor.a = 0;
			this.barOverlay.color = overlayColor;
		}
		if (this.barText != null)
		{
			UnityEngine.Color textColor = this.barText.color;
			textColor.a = 0;
			this.barText.color = textColor;
		}
	}

	public virtual void LateUpdate()
	{
		if (AimingUI.turret == null)
		{
			this.PlayerAiming();
		}
		else
		{
			if (AimingUI.turret != null)
			{
				this.TurretAiming();
			}
		}
	}

	public virtual void SetBarOverlay(float newValue)
	{
		// Steps at most 8 units per second, so a full 0-to-1 change takes 0.125 s; at deltaTime
		// 0.016 one step is 0.128.
		this.barOverlay.fillAmount = UnityEngine.Mathf.MoveTowards(this.barOverlay.fillAmount, newValue, UnityEngine.Time.deltaTime * 8);
		AimingUI.fillAmount = this.barOverlay.fillAmount;
	}

	public virtual void PlayerAiming()
	{
		// While a mini dialog is visible (alpha above 0.1) and no objective popup shows, the bar
		// rises to y -140 above it; otherwise it returns to -240. At 200 units per second the
		// 100-unit move takes 0.5 s.
		if (MiniDialogUI.com != null && !(MiniDialogUI.com.alpha <= 0.1f) && !NewObjectivePopup.showing)
		{
			UnityEngine.Vector3 barPosition = this.bar.transform.localPosition;
			barPosition.y = UnityEngine.Mathf.MoveTowards(barPosition.y, -140f, UnityEngine.Time.deltaTime * 200);
			this.bar.transform.localPosition = barPosition;
		}
		else
		{
			UnityEngine.Vector3 barPosition = this.bar.transform.localPosition;
			barPosition.y = UnityEngine.Mathf.MoveTowards(barPosition.y, -240f, UnityEngine.Time.deltaTime * 200);
			this.bar.transform.localPosition = barPosition;
		}
		AimingUI.canShoot = false;
		if (this.pc != null)
		{
			// The bar shows when the dialog has ended, no mission thread is open, and the player
			// is reloading, stunned, or can attack with ammo left (-1 meaning unlimited) on the
			// ranged weapon while its cooldown runs or while aiming with the shoot animation
			// playing. Opacity climbs 2 per second, so a full fade-in takes 0.5 s.
			if (DialogUI.ended && !MissionThreadUI.showing && (this.pc.reload.reloading || this.pc.stun.stunned || (JoysticksAndButtons.com.settings.canAttack && !(this.pc.ranged.weapon.fireCountdown <= 0) && ((this.pc.ammo.ammoQuantity > 0 || this.pc.ammo.ammoQuantity == -1) && (UnityEngine.Object)this.pc.currentWeapon == (UnityEngine.Object)this.pc.ranged) || JoysticksAndButtons.com.settings.canAttack && !(this.pc.timeAiming <= 0) && (this.pc.ammo.ammoQuantity > 0 || this.pc.ammo.ammoQuantity == -1) && ((UnityEngine.Object)this.pc.currentWeapon == (UnityEngine.Object)this.pc.ranged && this.pa.gunShootAnimationPlaying))) && !(this.opacity >= 1))
			{
				this.opacity += UnityEngine.Time.deltaTime * 2;
				this.fadeOutDelay = 0.5f;
			}
			else if (!(this.opacity <= 0))
			{
				// Otherwise the bar holds for the remaining fadeOutDelay and then fades at 2 per
				// second.
				if (!(this.fadeOutDelay <= 0))
				{
					this.fadeOutDelay -= UnityEngine.Time.deltaTime;
				}
				else
				{
					this.opacity -= UnityEngine.Time.deltaTime * 2;
				}
			}
			// The time-based steps can overshoot, so opacity is clamped back into 0 to 1.
			this.opacity = UnityEngine.Mathf.Clamp01(this.opacity);
			if (this.bar != null)
			{
				UnityEngine.Color barColor = this.bar.color;
				barColor.a = this.opacity;
				this.bar.color = barColor;
			}
			if (this.barOverlay != null)
			{
				UnityEngine.Color overlayColor = this.barOverlay.color;
				overlayColor.a = this.opacity;
				this.barOverlay.color = overlayColor;
			}
			if (this.barText != null)
			{
				UnityEngine.Color textColor = this.barText.color;
				textColor.a = this.opacity;
				this.barText.color = textColor;
			}
			// The state branches only run while the bar is at least partly visible.
			if (!(this.opacity <= 0))
			{
				// Ready to fire: the ranged weapon is current, aiming time has reached
				// delayBeforeFiring, no reload is running and the cooldown is over.
				if (this.pc.ranged != null && (UnityEngine.Object)this.pc.currentWeapon == (UnityEngine.Object)this.pc.ranged && !(this.pc.timeAiming < this.pc.ranged.weapon.delayBeforeFiring) && !this.pc.reload.reloading && !(this.pc.ranged.weapon.fireCountdown > 0))
				{
					AimingUI.canShoot = true;
					this.SetBarOverlay(1);
					// With unlimited reserve (-1) the count is just the rounds in the clip;
					// otherwise it is capped by the reserve, e.g. reserve 3, clip 8, clip size 10
					// gives "Ammo: 3 / 10".
					this.barText.text = "Ammo: " + (this.pc.ammo.ammoQuantity == -1 ? this.pc.reload.bulletsLeft : UnityEngine.Mathf.Min(this.pc.ammo.ammoQuantity, this.pc.reload.bulletsLeft)).ToString() + " / " + this.pc.reload.bulletsPerClip.ToString();
				}
				else
				{
					if (this.pc.stun.stunned && !(this.pc.stun.countdown <= 0))
					{
						this.barOverlay.color = new UnityEngine.Color(0.4f, 0.4f, 0.4f, this.opacity);
						// The fill equals the remaining share of the stun, e.g. original 2 and
						// countdown 0.5 gives 1 - 1.5 / 2 = 0.25, so it drains as the stun wears
						// off.
						this.SetBarOverlay(1 - (this.pc.stun.originalCountdown - this.pc.stun.countdown) / this.pc.stun.originalCountdown);
						this.barText.text = "Stunned ...";
					}
					else
					{
						if (this.pc.ranged != null && (UnityEngine.Object)this.pc.currentWeapon == (UnityEngine.Object)this.pc.ranged && !(this.pc.timeAiming <= 0) && !this.pc.reload.reloading && !(this.pc.timeAiming <= 0) && !(this.pc.ranged.weapon.fireCountdown > 0))
						{
							this.barOverlay.color = new UnityEngine.Color(1, 1, 1, this.opacity);
							// The fill is the share of the firing delay already aimed, e.g. 0.3 s
							// of 0.6 s gives 0.5.
							this.SetBarOverlay(UnityEngine.Mathf.Clamp(this.pc.timeAiming, 0, this.pc.ranged.weapon.delayBeforeFiring) / this.pc.ranged.weapon.delayBeforeFiring);
							if (this.pc.ranged.weapon.replaceFirstShotDelayLabel != string.Empty)
							{
								this.barText.text = this.pc.ranged.weapon.replaceFirstShotDelayLabel;
							}
							else
							{
								this.barText.text = "Aiming ...";
							}
						}
						else
						{
							if (this.pc.ranged != null && (UnityEngine.Object)this.pc.currentWeapon == (UnityEngine.Object)this.pc.ranged && !this.pc.reload.reloading && !(this.pc.ranged.weapon.fireCountdown <= 0))
							{
								this.barOverlay.color = new UnityEngine.Color(1, 1, 1, this.opacity);
								// Intervals shorter than 0.2 s show a full bar; longer ones refill
								// with elapsed time, e.g. interval 1 and countdown 0.25 gives
								// 0.75.
								if (!(this.pc.ranged.weapon.fireEveryXsecs >= 0.2f))
								{
									this.SetBarOverlay(1);
								}
								else
								{
									this.SetBarOverlay((this.pc.ranged.weapon.fireEveryXsecs - this.pc.ranged.weapon.fireCountdown) / this.pc.ranged.weapon.fireEveryXsecs);
								}
								this.barText.text = "Ammo: " + (this.pc.ammo.ammoQuantity == -1 ? this.pc.reload.bulletsLeft : UnityEngine.Mathf.Min(this.pc.ammo.ammoQuantity, this.pc.reload.bulletsLeft)).ToString() + " / " + this.pc.reload.bulletsPerClip.ToString();
							}
							else
							{
								if (this.pc.reload.reloading)
								{
									this.barOverlay.color = new UnityEngine.Color(0.4f, 0.4f, 0.4f, this.opacity);
									// Total reload time adds 1.5 - 0.5 × aim seconds, e.g.
									// reloadTime 2 with aim 1 gives 3, and countdown 1.5 then
									// gives fill 0.5.
									this.totalReloadTime = this.pc.reload.reloadTime + (1.5f - 0.5f * this.pc.skills.aim);
									this.SetBarOverlay(1 - (this.totalReloadTime - this.pc.reload.countdown) / this.totalReloadTime);
									if (this.pc.ranged.weapon.replaceReloadingLabel != string.Empty)
									{
										this.barText.text = this.pc.ranged.weapon.replaceReloadingLabel;
									}
									else
									{
										this.barText.text = "Reloading ...";
									}
								}
								else
								{
									// Idle: the fill empties and the label clears.
									this.SetBarOverlay(0);
									this.barText.text = string.Empty;
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void TurretAiming()
	{
		if (MiniDialogUI.com != null && !(MiniDialogUI.com.alpha <= 0.1f) && !NewObjectivePopup.showing)
		{
			UnityEngine.Vector3 barPosition = this.bar.transform.localPosition;
			// Same slide as the player bar, but it rises to -120 while a mini dialog shows.
			barPosition.y = UnityEngine.Mathf.MoveTowards(barPosition.y, -120f, UnityEngine.Time.deltaTime * 200);
			this.bar.transform.localPosition = barPosition;
		}
		else
		{
			UnityEngine.Vector3 barPosition = this.bar.transform.localPosition;
			barPosition.y = UnityEngine.Mathf.MoveTowards(barPosition.y, -240f, UnityEngine.Time.deltaTime * 200);
			this.bar.transform.localPosition = barPosition;
		}
		if (AimingUI.turret != null)
		{
			// The turret bar shows only while its cooldown runs or it is aiming; there is no stun
			// or reload case here, and canShoot is not touched.
			if (DialogUI.ended && !MissionThreadUI.showing && (JoysticksAndButtons.com.settings.canAttack && AimingUI.turret.ranged.weapon.fireCountdown > 0 || JoysticksAndButtons.com.settings.canAttack && !(AimingUI.turret.timeAiming <= 0)) && !(this.opacity >= 1))
			{
				this.opacity += UnityEngine.Time.deltaTime * 2;
				this.fadeOutDelay = 0.5f;
			}
			else if (!(this.opacity <= 0))
			{
				if (!(this.fadeOutDelay <= 0))
				{
					this.fadeOutDelay -= UnityEngine.Time.deltaTime;
				}
				else
				{
					this.opacity -= UnityEngine.Time.deltaTime * 2;
				}
			}
			this.opacity = UnityEngine.Mathf.Clamp01(this.opacity);
			if (this.bar != null)
			{
				UnityEngine.Color barColor = this.bar.color;
				barColor.a = this.opacity;
				this.bar.color = barColor;
			}
			if (this.barOverlay != null)
			{
				UnityEngine.Color overlayColor = this.barOverlay.color;
				overlayColor.a = this.opacity;
				this.barOverlay.color = overlayColor;
			}
			if (this.barText != null)
			{
				UnityEngine.Color textColor = this.barText.color;
				textColor.a = this.opacity;
				this.barText.color = textColor;
			}
			if (!(this.opacity <= 0))
			{
				// An empty turret (ammoQuantity 0) overrides every other state.
				if (AimingUI.turret.ammoQuantity == 0)
				{
					this.SetBarOverlay(0);
					this.barText.text = "Ammo Depleted";
				}
				else
				{
					if (AimingUI.turret.ranged != null && !(AimingUI.turret.timeAiming <= 0) && !AimingUI.turret.reloading && !(AimingUI.turret.timeAiming <= 0) && !(AimingUI.turret.ranged.weapon.fireCountdown > 0))
					{
						this.barOverlay.color = new UnityEngine.Color(1, 1, 1, this.opacity);
						// Warm-up fill works like the player's aiming fill, and each turret label
						// gets GetTurretAmmoInfo appended.
						this.SetBarOverlay(UnityEngine.Mathf.Clamp(AimingUI.turret.timeAiming, 0, AimingUI.turret.ranged.weapon.delayBeforeFiring) / AimingUI.turret.ranged.weapon.delayBeforeFiring);
						if (AimingUI.turret.ranged.weapon.replaceFirstShotDelayLabel != string.Empty)
						{
							this.barText.text = AimingUI.turret.ranged.weapon.replaceFirstShotDelayLabel + this.GetTurretAmmoInfo();
						}
						else
						{
							this.barText.text = "Warming Up ..." + this.GetTurretAmmoInfo();
						}
					}
					else
					{
						if (!AimingUI.turret.reloading && !(AimingUI.turret.ranged.weapon.fireCountdown <= 0))
						{
							this.barOverlay.color = new UnityEngine.Color(1, 1, 1, this.opacity);
							if (!(AimingUI.turret.ranged.weapon.fireEveryXsecs >= 0.2f))
							{
								this.SetBarOverlay(1);
							}
							else
							{
								this.SetBarOverlay((AimingUI.turret.ranged.weapon.fireEveryXsecs - AimingUI.turret.ranged.weapon.fireCountdown) / AimingUI.turret.ranged.weapon.fireEveryXsecs);
							}
							if (AimingUI.turret.ranged.weapon.replaceAimingLabel != string.Empty)
							{
								this.barText.text = AimingUI.turret.ranged.weapon.replaceAimingLabel + this.GetTurretAmmoInfo();
							}
							else
							{
								this.barText.text = "Firing ..." + this.GetTurretAmmoInfo();
							}
						}
						else
						{
							if (AimingUI.turret.reloading)
							{
								this.barOverlay.color = new UnityEngine.Color(0.4f, 0.4f, 0.4f, this.opacity);
								// Turret reload time uses the player's aim skill, so it depends on
								// pc being set.
								this.totalReloadTime = AimingUI.turret.reloadTime + (1.5f - 0.5f * this.pc.skills.aim);
								this.SetBarOverlay(1 - (this.totalReloadTime - AimingUI.turret.reloadCountdown) / this.totalReloadTime);
								if (AimingUI.turret.ranged.weapon.replaceReloadingLabel != string.Empty)
								{
									this.barText.text = AimingUI.turret.ranged.weapon.replaceReloadingLabel + this.GetTurretAmmoInfo();
								}
								else
								{
									this.barText.text = "Reloading ..." + this.GetTurretAmmoInfo();
								}
							}
							else
							{
								this.SetBarOverlay(0);
								this.barText.text = string.Empty;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a second, smaller rich-text line for turret labels. With unlimited ammo (-1) it shows
	/// only bulletsLeft. Otherwise it shows the lower of bulletsLeft and ammoQuantity against
	/// ammoQuantity, e.g. bulletsLeft 10 and ammoQuantity 4 give "Ammo:  4  of  4". With no turret
	/// it returns an empty string.
	/// </summary>
	public virtual string GetTurretAmmoInfo()
	{
		if (AimingUI.turret != null && AimingUI.turret.ammoQuantity != -1)
		{
			if (AimingUI.turret.bulletsLeft <= AimingUI.turret.ammoQuantity)
			{
				return "\n<size=12>Ammo:  " + AimingUI.turret.bulletsLeft.ToString() + "  of  " + AimingUI.turret.ammoQuantity.ToString() + "</size>";
			}
			else
			{
				return "\n<size=12>Ammo:  " + AimingUI.turret.ammoQuantity.ToString() + "  of  " + AimingUI.turret.ammoQuantity.ToString() + "</size>";
			}
		}
		else
		{
			if (AimingUI.turret != null && AimingUI.turret.ammoQuantity == -1)
			{
				return "\n<size=12>Ammo:  " + AimingUI.turret.bulletsLeft.ToString() + "</size>";
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
