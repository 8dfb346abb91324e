/*
 * Drives the player's legacy Animation component, choosing each frame which clips play, fade or
 * stop. Start sets wrap modes, speeds, layers and mixing transforms once. Each LateUpdate turns
 * the Attack button into Joystick.attack, records the heaviest enabled clip as current, and walks
 * a priority chain: death, game over, mission UI, dialog, landing, stealth kill, stun, then
 * movement, jump and attack cases. The shared AnimationNames object is part of that state, because
 * names.idle and names.pointGunIdle are rewritten at runtime to point at other clips. Gun aiming
 * scrubs a nearly frozen clip toward a time derived from an aim helper's pitch, and OnGUI shows an
 * averaged frame rate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class PlayerAnimations : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the instance being woken, so with more than one instance the last one awoken
	/// is the one reachable here.
	/// </summary>
	[NonSerialized()]
	public static PlayerAnimations com;
	private CameraRelativeControl crc;
	private PlayerController pc;
	public AnimationEventCatcher aec;
	public MeleeWeaponTrail trail;
	public Camera StandardCam;
	public Camera stealthKillCam;
	public Animation anim;
	public AnimationNames names;
	public float jumpAnimationSpeed = 1.1f;
	public float jumpLandedAnimationSpeed = 1.25f;
	public float jumpAttackSpeed = 0.950f;
	public float attackSpeedMultiplier = 1.2f;
	public float idleWalkAnimationSpeed = 1;
	public Transform mixTransform;
	/// <summary>
	/// Records whether mixTransform is currently added to melee2, so the toggles in LateUpdate only
	/// add or remove it when the moving state actually changes.
	/// </summary>
	public bool transformMixed;
	public string previous;
	/// <summary>
	/// Updated only by GetCurrentAnimation; previous keeps the last clip that differed from
	/// current, not the one from the previous frame.
	/// </summary>
	public string current;
	/// <summary>
	/// Advanced before each melee swing and wrapped after 3. Starting from 1, the first swing plays
	/// melee2, then melee3, then melee1 (4 wraps to 1).
	/// </summary>
	public int nextAttack = 1;
	public bool attackLock;
	/// <summary>
	/// Set to 1.1 seconds when a melee clip starts and counted down each LateUpdate; attackLock is
	/// cleared once it reaches zero or below.
	/// </summary>
	public float attackLockTimer;
	public bool allAttackAnimationsStopped;
	public bool stealth;
	public bool melee = true;
	public bool gunShootAnimationPlaying;
	public bool gunShootIdleAnimationPlaying;
	/// <summary>
	/// Written by SetupPointGunAnim and read by GetPointGunIdle to pick an aiming pose.
	/// </summary>
	public float attackV2Distance;
	public float attackHeightDifference;
	public float attackVerticalAngle;
	public bool stealthKill;
	public AI_ActorController stealthKillAIC;
	public float updateInterval = 0.5f;
	/// <summary>
	/// accum, frames and timeleft form a running frame-rate sample that is reset every
	/// updateInterval seconds.
	/// </summary>
	private float accum;
	private int frames;
	private float timeleft;
	private string fpsText;
	private string GCNetworkFunctionArrayArgs;
	private Vector3 GCEnemyPos;
	private Quaternion GCEnemyRot;
	/// <summary>
	/// Set when Attack is held late in a jump. While airborne it routes LateUpdate to the
	/// jump-attack branch, and it is cleared once the jump clips fade below weight 0.2 or JumpStop
	/// runs.
	/// </summary>
	public bool jumpAttackFlag;
	public bool showFPS = true;
	[Header("Gun Aiming")]
	public float gunAngleMoveOffsetIdle = 25;
	public float gunAngleMoveOffsetMoving = 3;
	public float minimumGunAngleClamp = 0.4f;
	public float maximumGunAngleClamp = 1.25f;
	public float minimumGunAngleClampMoving = 1f;
	public float maximumGunAngleClampMoving = 1.6f;
	public float currentGunFrame;
	public float gunAngle;
	/// <summary>
	/// Multiplied by Time.deltaTime to form the per-frame lerp factor toward the target gun frame.
	/// </summary>
	public float aimSpeed = 2f;
	public virtual void Awake ()
	{
		com = this;
	}
	public virtual void Start ()
	{
		timeleft = updateInterval;
		// Expects a scene object named Camera; if Find returns null, the GetComponent call throws.
		StandardCam = (Camera)GameObject.Find("Camera").GetComponent(typeof(Camera));
		stealthKillCam.enabled = false;
		crc = (CameraRelativeControl)GetComponent(typeof(CameraRelativeControl));
		pc = (PlayerController)GetComponent(typeof(PlayerController));
		current = names.idle;
		previous = names.idle;
		nextAttack = 1;
		// Loop becomes the default for every state; the lines below override the clips that must
		// play once or hold their last frame.
		anim.wrapMode = WrapMode.Loop;
		anim[names.roll].wrapMode = WrapMode.Loop;
		// ClampForever holds the final frame and leaves the state enabled with its weight, so
		// LateUpdate's weight tests, not the clip's end, decide when jump clips are stopped.
		anim[names.jump].wrapMode = WrapMode.ClampForever;
		anim[names.jump].speed = jumpAnimationSpeed;
		anim[names.jumpLanded].wrapMode = WrapMode.ClampForever;
		anim[names.jumpLanded].speed = jumpLandedAnimationSpeed;
		anim[names.jumpAttack].wrapMode = WrapMode.ClampForever;
		anim[names.jumpAttack].speed = jumpAttackSpeed;
		anim[names.stealthKill].wrapMode = WrapMode.ClampForever;
		// Once lets each melee swing stop on its own at the end, which allows its weight to drop
		// and allAttackAnimationsStopped to become true.
		anim[names.melee1].wrapMode = WrapMode.Once;
		anim[names.melee2].wrapMode = WrapMode.Once;
		anim[names.melee3].wrapMode = WrapMode.Once;
		anim[names.pointGunIdle].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleMid].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleHigh].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleHigher].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleHighest].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleLow].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleLower].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleLowest].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleLongLow].wrapMode = WrapMode.Loop;
		anim[names.pointGunIdleLongHigh].wrapMode = WrapMode.Loop;
		anim[names.pointGunRun].wrapMode = WrapMode.Loop;
		anim[names.reloadIdle].wrapMode = WrapMode.Loop;
		anim[names.stunned].wrapMode = WrapMode.Loop;
		// ClampForever plus a speed of almost zero keeps this clip nearly still; DynamicGunAiming
		// sets its time directly, so the clip works as a pose picked by time.
		anim[names.pointGunDynamicY].wrapMode = WrapMode.ClampForever;
		anim[names.pointGunDynamicY].speed = 0.00001f;
		anim[names.die].wrapMode = WrapMode.ClampForever;
		anim[names.idle].speed = idleWalkAnimationSpeed;
		anim[names.idleSword].speed = idleWalkAnimationSpeed;
		anim[names.idleGun].speed = idleWalkAnimationSpeed;
		anim[names.idleCrouch].speed = idleWalkAnimationSpeed;
		anim[names.walk].speed = idleWalkAnimationSpeed;
		anim[names.walkCrouch].speed = idleWalkAnimationSpeed;
		// Locomotion clips share layer 1, and SyncLayer keeps them in step so cross-fades between
		// idle and walk variants don't jump in the cycle. This uses whatever names.idle held at
		// Start; LateUpdate later repoints it.
		anim[names.idle].layer = 1;
		anim[names.idleSword].layer = 1;
		anim[names.idleGun].layer = 1;
		anim[names.idleCrouch].layer = 1;
		anim[names.walk].layer = 1;
		anim[names.walkCrouch].layer = 1;
		anim.SyncLayer(1);
		// In the legacy system higher layers take weight first, so roll, jumps, melee and gun
		// overlays sit above locomotion, and die on layer 20 overrides everything.
		anim[names.roll].layer = 9;
		anim[names.jump].layer = 10;
		anim[names.jumpAttack].layer = 11;
		anim[names.jumpLanded].layer = 12;
		anim[names.melee1].layer = 3;
		anim[names.melee2].layer = 4;
		anim[names.melee3].layer = 5;
		anim[names.pointGunIdle].layer = 6;
		anim[names.pointGunIdleMid].layer = 6;
		anim[names.pointGunIdleHigh].layer = 6;
		anim[names.pointGunIdleHigher].layer = 6;
		anim[names.pointGunIdleHighest].layer = 6;
		anim[names.pointGunIdleLow].layer = 6;
		anim[names.pointGunIdleLower].layer = 6;
		anim[names.pointGunIdleLowest].layer = 6;
		anim[names.pointGunIdleLongLow].layer = 6;
		anim[names.pointGunIdleLongHigh].layer = 6;
		anim.SyncLayer(6);
		anim[names.pointGunDynamicY].layer = 7;
		anim[names.pointGunRun].layer = 10;
		anim[names.reloadIdle].layer = 11;
		anim[names.stunned].layer = 13;
		anim[names.talk].layer = 13;
		anim[names.stealthKill].layer = 14;
		anim[names.die].layer = 20;
		// A mixing transform limits the clip to mixTransform and its children, so these clips
		// animate only that part of the rig while lower layers drive the rest. melee3 gets none
		// and plays on the whole body.
		anim[names.melee1].AddMixingTransform(mixTransform);
		anim[names.melee2].AddMixingTransform(mixTransform);
		transformMixed = true;
		anim[names.pointGunIdle].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleMid].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleHigh].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleHigher].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleHighest].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleLow].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleLower].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleLowest].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleLongLow].AddMixingTransform(mixTransform);
		anim[names.pointGunIdleLongHigh].AddMixingTransform(mixTransform);
		anim[names.pointGunRun].AddMixingTransform(mixTransform);
		anim[names.reloadIdle].AddMixingTransform(mixTransform);
		anim[names.pointGunDynamicY].AddMixingTransform(mixTransform);
	}
	/// <summary>
	/// The distance arrives boxed and is unboxed to a float; the pair is cached for the next
	/// GetPointGunIdle call.
	/// </summary>
	public virtual void SetupPointGunAnim (float heightDifference, object vector2Distance)
	{
		attackHeightDifference = heightDifference;
		attackV2Distance = (float) (RuntimeServices.UnboxSingle(vector2Distance));
	}
	/// <summary>
	/// Picks an aiming pose from height bands and stores it in names.pointGunIdle, so later code
	/// using that name plays the chosen clip. Below distance 7 there are seven bands, closed below
	/// and open above; from 7 up there are three. Example: distance 5, height -0.7 falls in [-1,
	/// -0.5), giving Low. Distance 8, height 0.6 gives LongHigh.
	/// </summary>
	public virtual string GetPointGunIdle ()
	{
		if (!(attackV2Distance >= 7))
		{
			// A NaN height fails every >= test, so it lands in this first branch (Lowest), or in
			// LongLow at long range.
			if (!(attackHeightDifference >= -1.5f))
			{
				names.pointGunIdle = names.pointGunIdleLowest;
			}
			else if (!(attackHeightDifference < -1.5f) && !(attackHeightDifference >= -1))
			{
				names.pointGunIdle = names.pointGunIdleLower;
			}
			else if (!(attackHeightDifference < -1) && !(attackHeightDifference >= -0.5f))
			{
				names.pointGunIdle = names.pointGunIdleLow;
			}
			else if (!(attackHeightDifference < -0.5f) && !(attackHeightDifference >= 0.5f))
			{
				names.pointGunIdle = names.pointGunIdleMid;
			}
			else if (!(attackHeightDifference < 0.5f) && !(attackHeightDifference >= 1))
			{
				names.pointGunIdle = names.pointGunIdleHigh;
			}
			else if (!(attackHeightDifference < 1) && !(attackHeightDifference >= 1.5f))
			{
				names.pointGunIdle = names.pointGunIdleHigher;
			}
			else if (!(attackHeightDifference < 1.5f))
			{
				names.pointGunIdle = names.pointGunIdleHighest;
			}
			else
			{
				names.pointGunIdle = names.pointGunIdleMid;
			}
		}
		else
		{
			if (!(attackHeightDifference >= -0.5f))
			{
				names.pointGunIdle = names.pointGunIdleLongLow;
			}
			else if (!(attackHeightDifference < -0.5f) && !(attackHeightDifference >= 0.5f))
			{
				names.pointGunIdle = names.pointGunIdleMid;
			}
			else if (!(attackHeightDifference < 0.5f))
			{
				names.pointGunIdle = names.pointGunIdleLongHigh;
			}
		}
		return names.pointGunIdle;
	}
	/// <summary>
	/// Scans every state and keeps the enabled one with the strictly greatest weight, so the first
	/// state met wins ties. Starting at -1 lets an enabled state with zero weight still count. If
	/// no state is enabled, current becomes null.
	/// </summary>
	public virtual void GetCurrentAnimation ()
	{
		if (anim != null)
		{
			float mostVisibleAnimationWeight = -1;
			string mostVisibleAnimationName = null;
			foreach (AnimationState state in anim)
			{
				if (state.enabled && !(state.weight <= mostVisibleAnimationWeight))
				{
					mostVisibleAnimationWeight = state.weight;
					mostVisibleAnimationName = state.name;
				}
			}
			if (mostVisibleAnimationName != current)
			{
				previous = current;
				current = mostVisibleAnimationName;
			}
		}
	}
	public virtual void LateUpdate ()
	{
		// Always true; the later comparisons against processAttack simply test a flag for true.
		bool processAttack = true;
		GCNetworkFunctionArrayArgs = string.Empty;
		// typeof never yields null, so each such test is false and the condition reduces to the
		// static UI status checks. This sets Joystick.attack but never clears it.
		if (RuntimeServices.EqualityOperator(typeof(DialogUI), null) || !RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.status == DUISTATUS.ENDED)
		{
			if (RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) || !RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) && !MissionThreadUI.showing)
			{
				if (RuntimeServices.EqualityOperator(typeof(GameOver), null) || !GameOver.isShowing)
				{
					if (cInput.GetButton("Attack") && !MainUI.mouseOver && JoysticksAndButtons.com.settings.canAttack)
					{
						Joystick.attack = true;
					}
				}
			}
		}
		// When the melee weapon uses ammo (ID above -1) and none is left, the attack is cancelled
		// and the out-of-ammo handler runs. This happens only in melee mode or while airborne
		// (canJump false).
		if (Joystick.attack == processAttack && pc != null && pc.melee != null && pc.melee.weapon.meleeAmmoID > -1 && PlayerInventory.GetAmmoQuantity(pc.melee.weapon.meleeAmmoID) <= 0)
		{
			if (melee || !crc.canJump)
			{
				Joystick.attack = false;
				PlayerController.OutOfAmmo();
			}
		}
		// Refreshes current before the flags below and the trail windows read it.
		GetCurrentAnimation();
		// The first flag also counts pointGunRun; the second covers only the standing gun poses
		// and the dynamic aim clip.
		if (current == names.pointGunIdle || current == names.pointGunRun || current == names.pointGunIdleMid || current == names.pointGunIdleHigh || current == names.pointGunIdleHigher || current == names.pointGunIdleHighest || current == names.pointGunIdleLow || current == names.pointGunIdleLower || current == names.pointGunIdleLowest || current == names.pointGunIdleLongLow || current == names.pointGunIdleLongHigh || current == names.pointGunDynamicY)
		{
			gunShootAnimationPlaying = true;
		}
		else
		{
			gunShootAnimationPlaying = false;
		}
		if (current == names.pointGunIdle || current == names.pointGunIdleMid || current == names.pointGunIdleHigh || current == names.pointGunIdleHigher || current == names.pointGunIdleHighest || current == names.pointGunIdleLow || current == names.pointGunIdleLower || current == names.pointGunIdleLowest || current == names.pointGunIdleLongLow || current == names.pointGunIdleLongHigh || current == names.pointGunDynamicY)
		{
			gunShootIdleAnimationPlaying = true;
		}
		else
		{
			gunShootIdleAnimationPlaying = false;
		}
		if (!(attackLockTimer <= 0))
		{
			attackLockTimer -= Time.deltaTime;
		}
		else
		{
			attackLock = false;
		}
		if (!RuntimeServices.EqualityOperator(typeof(MainUI), null))
		{
			// Melee or gun mode follows the UI selection every frame.
			melee = MainUI.useMelee;
		}
		// Repoints names.idle each frame in the priority stealth, then melee, then gun. Every
		// later cross-fade to names.idle uses this choice.
		if (stealth)
		{
			names.idle = names.idleCrouch;
		}
		else if (melee)
		{
			names.idle = names.idleSword;
		}
		else
		{
			names.idle = names.idleGun;
		}
		if (!(anim[names.melee1].weight > 0) && !(anim[names.melee2].weight > 0) && !(anim[names.melee3].weight > 0) && !(anim[names.jump].weight > 0) && !(anim[names.jumpAttack].weight > 0) && !(anim[names.jumpLanded].weight > 0))
		{
			allAttackAnimationsStopped = true;
		}
		else
		{
			allAttackAnimationsStopped = false;
		}
		if (trail != null)
		{
			// The trail emits only after dialog has ended and inside fixed windows of normalized
			// time, each open after 0.25: melee1 up to 0.55 and melee2 up to 0.65 (both only while
			// Adrenaline.duration is positive), melee3 up to 0.7, and jumpAttack up to 0.9.
			// Otherwise an emitting trail is switched off.
			if (!trail._emit && DialogUI.ended && (!(Adrenaline.duration <= 0) && current == names.melee1 && !(anim[current].normalizedTime <= 0.25f) && anim[current].normalizedTime < 0.55f || (!(Adrenaline.duration <= 0) && current == names.melee2 && !(anim[current].normalizedTime <= 0.25f) && anim[current].normalizedTime < 0.65f || (current == names.melee3 && !(anim[current].normalizedTime <= 0.25f) && anim[current].normalizedTime < 0.7f || current == names.jumpAttack && !(anim[current].normalizedTime <= 0.25f) && !(anim[current].normalizedTime >= 0.9f)))))
			{
				trail._emit = true;
			}
			else if (trail._emit == processAttack)
			{
				trail._emit = false;
			}
		}
		// Only the first matching branch of this chain runs each frame, so earlier states such as
		// death or game over mask everything after them.
		if (
		!RuntimeServices.EqualityOperator(typeof(PlayerController), null) && PlayerController.dead == processAttack)
		{
			CrossFadeNoValue(names.die);
		}
		else if (!RuntimeServices.EqualityOperator(typeof(GameOver), null) && GameOver.isShowing == processAttack)
		{
			// Fades jump and stun clips, matches reloadIdle to the reload state, and returns to
			// idle. Jump clips are only stopped once both weigh under 0.2, the fade threshold used
			// throughout.
			Blend(names.jump, 0, 0.2f);
			Blend(names.jumpAttack, 0, 0.2f);
			Blend(names.stunned, 0, 0.5f);
			if (!pc.reload.reloading)
				Blend(names.reloadIdle, 0);
			else
				Blend(names.reloadIdle, 1);
			if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f))
			{
				Stop(names.jump);
				Stop(names.jumpAttack);
				jumpAttackFlag = false;
			}
			CrossFadeNoValue(names.idle);
			attackLock = false;
			if (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)
			{
				Stop(names.talk);
			}
			if (!crc.rolling)
			{
				Blend(names.roll, 0);
			}
			if (!melee)
			{
				Blend(names.pointGunIdle, 0);
				Blend(names.pointGunIdleMid, 0);
				Blend(names.pointGunIdleHigh, 0);
				Blend(names.pointGunIdleHigher, 0);
				Blend(names.pointGunIdleHighest, 0);
				Blend(names.pointGunIdleLow, 0);
				Blend(names.pointGunIdleLower, 0);
				Blend(names.pointGunIdleLowest, 0);
				Blend(names.pointGunIdleLongLow, 0);
				Blend(names.pointGunIdleLongHigh, 0);
				Blend(names.pointGunRun, 0);
				BlendOutDynamicGunAiming();
			}
			if (!stealthKill && stealthKillCam != null && stealthKillCam.enabled)
			{
				EndStealthKillCamera();
			}
		}
		else if (!RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) && MissionThreadUI.showing == processAttack && crc.canJump)
		{
			Blend(names.jump, 0, 0.2f);
			Blend(names.jumpAttack, 0, 0.2f);
			Blend(names.stunned, 0, 0.5f);
			if (!pc.reload.reloading)
				Blend(names.reloadIdle, 0);
			else
				Blend(names.reloadIdle, 1);
			if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f))
			{
				Stop(names.jump);
				Stop(names.jumpAttack);
				jumpAttackFlag = false;
			}
			CrossFadeNoValue(names.idle);
			attackLock = false;
			if (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)
			{
				Stop(names.talk);
			}
			if (!crc.rolling)
			{
				Blend(names.roll, 0);
			}
			if (!melee)
			{
				Blend(names.pointGunIdle, 0);
				Blend(names.pointGunIdleMid, 0);
				Blend(names.pointGunIdleHigh, 0);
				Blend(names.pointGunIdleHigher, 0);
				Blend(names.pointGunIdleHighest, 0);
				Blend(names.pointGunIdleLow, 0);
				Blend(names.pointGunIdleLower, 0);
				Blend(names.pointGunIdleLowest, 0);
				Blend(names.pointGunIdleLongLow, 0);
				Blend(names.pointGunIdleLongHigh, 0);
				Blend(names.pointGunRun, 0);
				BlendOutDynamicGunAiming();
			}
			if (!stealthKill && stealthKillCam != null && stealthKillCam.enabled)
			{
				EndStealthKillCamera();
			}
		}
		else if (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && !DialogUI.ended)
		{
			AnimationState state;
			foreach (AnimationState state_ in anim)
			{
				state = (AnimationState) ((state_ as AnimationState) ?? (AnimationState) (RuntimeServices.Coerce(state_, typeof(AnimationState)))
				);
				if (state.name == names.pointGunIdle || state.name == names.pointGunIdleMid || state.name == names.pointGunIdleHigh || state.name == names.pointGunIdleHigher || state.name == names.pointGunIdleHighest || state.name == names.pointGunIdleLow || state.name == names.pointGunIdleLower || state.name == names.pointGunIdleLowest || state.name == names.pointGunIdleLongLow || state.name == names.pointGunIdleLongHigh || state.name == names.pointGunRun || state.name == names.melee1 || state.name == names.melee2 || state.name == names.melee3 || state.name == names.pointGunDynamicY)
				{
					if (state.enabled && !(state.weight >= 0.1f))
					{
						Stop(state.name);
						continue;
					}
					if (state.enabled)
					{
						Blend(state.name, 0);
						continue;
					}
				}
			}
			Stop(names.roll);
			if (DialogUI.playerShouldTalk)
			{
				CrossFadeNoValue(names.talk);
			}
			else
			{
				CrossFadeNoValue(names.idleGun);
				Blend(names.talk, 0);
			}
			Blend(names.stunned, 0, 0.5f);
			if (DialogUI.npcShouldTalk != null)
			{
				// Zeroing y keeps the turn to yaw only. The Slerp factor deltaTime*4 covers about
				// 7% of the remaining angle per frame at 60 fps.
				Vector3 relativePos = DialogUI.npcShouldTalk.transform.position - transform.position;
				relativePos.y = 0;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), Time.deltaTime * 4);
			}
		}
		else if (crc.jumpLanded)
		{
			// A normalizedTime still at or below zero means the landing clip hasn't started yet,
			// so it starts only once per landing.
			if (current != names.jumpLanded && !(anim[names.jumpLanded].normalizedTime > 0))
			{
				SetSpeed(names.jumpLanded, jumpLandedAnimationSpeed);
				CrossFadeNoValue(names.jumpLanded);
				Stop(names.jump);
				Stop(names.jumpAttack);
				Stop(names.roll);
			}
			// Past 90% of the landing, air and melee clips are cut, locomotion resumes, and
			// crc.jumpLanded is cleared only after the landing clip's weight falls under 0.1.
			if (!(anim[names.jumpLanded].normalizedTime <= 0.9f))
			{
				anim[names.jump].weight = 0;
				Stop(names.jump);
				anim[names.jumpAttack].weight = 0;
				Stop(names.jumpAttack);
				anim[names.roll].weight = 0;
				Stop(names.roll);
				anim[names.melee1].weight = 0;
				Stop(names.melee1);
				anim[names.melee2].weight = 0;
				Stop(names.melee2);
				anim[names.melee3].weight = 0;
				Stop(names.melee3);
				if (crc.moving)
				{
					// A speed of -1 plays walk in reverse for backward movement.
					SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
					CrossFadeNoValue(names.walk);
				}
				else
				{
					CrossFadeNoValue(names.idle);
				}
				Blend(names.jumpLanded, 0, 0.15f);
				if (!(anim[names.jumpLanded].weight >= 0.1f))
				{
					Stop(names.jumpLanded);
					crc.jumpLanded = false;
				}
			}
		}
		else if (stealthKill)
		{
			SetSpeed(names.jump, 1.25f);
			CrossFadeNoValue(names.stealthKill);
			Blend(names.stunned, 0, 0.5f);
			// Clips above half weight fade to zero; lighter ones are cut at once. The same pattern
			// recurs in the roll and jump branches.
			if (!(anim[names.idleSword].weight >= 0.5f))
				Stop(names.idleSword);
			else
				Blend(names.idleSword, 0);
			if (!(anim[names.idleGun].weight >= 0.5f))
				Stop(names.idleGun);
			else
				Blend(names.idleGun, 0);
			if (!(anim[names.walk].weight >= 0.5f))
				Stop(names.walk);
			else
				Blend(names.walk, 0);
			if (!melee)
			{
				Stop(names.pointGunRun);
				Stop(names.pointGunIdle);
				Stop(names.pointGunIdleMid);
				Stop(names.pointGunIdleHigh);
				Blend(names.pointGunIdleHigher, 0);
				Blend(names.pointGunIdleHighest, 0);
				Blend(names.pointGunIdleLow, 0);
				Blend(names.pointGunIdleLower, 0);
				Blend(names.pointGunIdleLowest, 0);
				Blend(names.pointGunIdleLongLow, 0);
				Blend(names.pointGunIdleLongHigh, 0);
				Blend(names.reloadIdle, 0);
				BlendOutDynamicGunAiming();
			}
		}
		else if (pc.stun.stunned && crc.canJump && !crc.rolling)
		{
			Blend(names.stunned, 1, 0.5f);
			Blend(names.jump, 0, 0.2f);
			Blend(names.jumpAttack, 0, 0.2f);
			jumpAttackFlag = false;
			if (!(anim[names.stunned].weight <= 0.8f))
			{
				Stop(names.jump);
				Stop(names.jumpAttack);
				Stop(names.pointGunRun);
				Stop(names.pointGunIdle);
				Stop(names.pointGunIdleMid);
				Stop(names.pointGunIdleHigh);
				Stop(names.pointGunIdleHigher);
				Stop(names.pointGunIdleHighest);
				Stop(names.pointGunIdleLow);
				Stop(names.pointGunIdleLower);
				Stop(names.pointGunIdleLowest);
				Stop(names.pointGunIdleLongLow);
				Stop(names.pointGunIdleLongHigh);
				Stop(names.melee1);
				Stop(names.melee2);
				Stop(names.melee3);
				Stop(names.reloadIdle);
				StopDynamicGunAiming();
			}
		}
		else
		{
			// Standing idle. This branch also runs while Attack is held if jumpAttackFlag is still
			// set, so a landing jump attack settles into idle.
			if (!crc.moving && crc.canJump && !crc.rolling && (!Joystick.attack || jumpAttackFlag))
			{
				// When all three jump clips are under 0.2 they are zeroed and stopped; while any
				// is still heavy and playing, it only fades.
				if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f) && !(anim[names.jumpLanded].weight >= 0.2f))
				{
					anim[names.jump].weight = 0;
					anim[names.jumpAttack].weight = 0;
					anim[names.jumpLanded].weight = 0;
					Stop(names.jump);
					Stop(names.jumpAttack);
					Stop(names.jumpLanded);
					jumpAttackFlag = false;
				}
				else if (anim.IsPlaying(names.jump) && anim[names.jump].weight >= 0.2f || (anim.IsPlaying(names.jumpAttack) && anim[names.jumpAttack].weight >= 0.2f || anim.IsPlaying(names.jumpLanded) && !(anim[names.jumpLanded].weight < 0.2f)))
				{
					Blend(names.jump, 0, 0.2f);
					Blend(names.jumpAttack, 0, 0.2f);
					Blend(names.jumpLanded, 0, 0.1f);
				}
				Blend(names.stunned, 0, 0.5f);
				// Switching to melee abandons any reload: the countdown is zeroed, the clip is
				// refilled to bulletsPerClip and the reload sound stops.
				if (!pc.reload.reloading || melee)
				{
					Blend(names.reloadIdle, 0);
					if (melee)
					{
						pc.reload.reloading = false;
						pc.reload.countdown = 0;
						pc.reload.bulletsLeft = pc.reload.bulletsPerClip;
						if (pc.reload.source.isPlaying)
							pc.reload.source.Stop();
					}
				}
				else if (pc.reload.reloading)
				{
					Blend(names.reloadIdle, 1);
				}
				CrossFadeNoValue(names.idle);
				attackLock = false;
				if (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)
				{
					Stop(names.talk);
				}
				// The roll speed sign is kept current even when idle, so a roll started next frame
				// plays in the right direction.
				SetSpeed(names.roll, !crc.movingBackwards ? 1f : -1f);
				if (!crc.rolling)
				{
					Blend(names.roll, 0);
				}
				if (!(anim[names.roll].weight >= 0.2f))
				{
					Stop(names.roll);
				}
				if (!melee)
				{
					Blend(names.pointGunIdle, 0);
					Blend(names.pointGunIdleMid, 0);
					Blend(names.pointGunIdleHigh, 0);
					Blend(names.pointGunIdleHigher, 0);
					Blend(names.pointGunIdleHighest, 0);
					Blend(names.pointGunIdleLow, 0);
					Blend(names.pointGunIdleLower, 0);
					Blend(names.pointGunIdleLowest, 0);
					Blend(names.pointGunIdleLongLow, 0);
					Blend(names.pointGunIdleLongHigh, 0);
					Blend(names.pointGunRun, 0);
				}
				if (!stealthKill && stealthKillCam != null && stealthKillCam.enabled)
				{
					EndStealthKillCamera();
				}
				DynamicGunAiming();
			}
			else if (crc.moving && crc.canJump && !crc.rolling && (!Joystick.attack || jumpAttackFlag))
			{
				Blend(names.stunned, 0, 0.5f);
				if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f) && !(anim[names.jumpLanded].weight >= 0.2f))
				{
					anim[names.jump].weight = 0;
					anim[names.jumpAttack].weight = 0;
					anim[names.jumpLanded].weight = 0;
					Stop(names.jump);
					Stop(names.jumpAttack);
					Stop(names.jumpLanded);
					jumpAttackFlag = false;
				}
				else if (anim.IsPlaying(names.jump) && anim[names.jump].weight >= 0.2f || (anim.IsPlaying(names.jumpAttack) && anim[names.jumpAttack].weight >= 0.2f || anim.IsPlaying(names.jumpLanded) && !(anim[names.jumpLanded].weight < 0.2f)))
				{
					Blend(names.jump, 0, 0.2f);
					Blend(names.jumpAttack, 0, 0.2f);
					Blend(names.jumpLanded, 0, 0.1f);
				}
				if (!pc.reload.reloading || melee)
				{
					Blend(names.reloadIdle, 0);
					if (melee)
					{
						pc.reload.reloading = false;
						pc.reload.countdown = 0;
						pc.reload.bulletsLeft = pc.reload.bulletsPerClip;
						if (pc.reload.source.isPlaying)
							pc.reload.source.Stop();
					}
				}
				else if (pc.reload.reloading)
				{
					Blend(names.reloadIdle, 1);
				}
				// Stealth swaps in the crouch walk. Both walk and roll follow the backward sign.
				if (stealth)
				{
					SetSpeed(names.walkCrouch, !crc.movingBackwards ? 1f : -1f);
					SetSpeed(names.roll, !crc.movingBackwards ? 1f : -1f);
					CrossFadeNoValue(names.walkCrouch);
				}
				else
				{
					SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
					SetSpeed(names.roll, !crc.movingBackwards ? 1f : -1f);
					CrossFadeNoValue(names.walk);
				}
				if (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)
				{
					Stop(names.talk);
				}
				attackLock = false;
				if (!crc.rolling)
				{
					Blend(names.roll, 0);
				}
				if (!(anim[names.roll].weight >= 0.2f))
				{
					Stop(names.roll);
				}
				if (!melee)
				{
					Blend(names.pointGunIdle, 0);
					Blend(names.pointGunIdleMid, 0);
					Blend(names.pointGunIdleHigh, 0);
					Blend(names.pointGunIdleHigher, 0);
					Blend(names.pointGunIdleHighest, 0);
					Blend(names.pointGunIdleLow, 0);
					Blend(names.pointGunIdleLower, 0);
					Blend(names.pointGunIdleLowest, 0);
					Blend(names.pointGunIdleLongLow, 0);
					Blend(names.pointGunIdleLongHigh, 0);
					Blend(names.pointGunRun, 0);
				}
				if (!stealthKill && stealthKillCam != null && stealthKillCam.enabled)
				{
					EndStealthKillCamera();
				}
				DynamicGunAiming();
			}
			else if (crc.rolling)
			{
				SetSpeed(names.roll, !crc.movingBackwards ? 1f : -1f);
				SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
				if (!crc.stoppingRoll)
				{
					CrossFade(names.roll, 0.1f);
					crc.blockJumpTimer = 0.75f;
					if (!(anim[names.idleSword].weight >= 0.5f))
						Stop(names.idleSword);
					else
						Blend(names.idleSword, 0);
					if (!(anim[names.idleGun].weight >= 0.5f))
						Stop(names.idleGun);
					else
						Blend(names.idleGun, 0);
					if (!(anim[names.walk].weight >= 0.5f))
						Stop(names.walk);
					else
						Blend(names.walk, 0);
					attackLock = false;
					Blend(names.stunned, 0, 0.5f);
					if (!melee)
					{
						Stop(names.pointGunRun);
						Stop(names.pointGunIdle);
						Stop(names.pointGunIdleMid);
						Stop(names.pointGunIdleHigh);
						Stop(names.pointGunIdleHigher);
						Stop(names.pointGunIdleHighest);
						Stop(names.pointGunIdleLow);
						Stop(names.pointGunIdleLower);
						Stop(names.pointGunIdleLowest);
						Stop(names.pointGunIdleLongLow);
						Stop(names.pointGunIdleLongHigh);
						Stop(names.reloadIdle);
						StopDynamicGunAiming();
					}
					else
					{
						Stop(names.melee1);
						Stop(names.melee2);
						Stop(names.melee3);
						Stop(names.reloadIdle);
					}
					if (crc.movingBackwards && !(anim[names.roll].normalizedTime >= -0.7f))
					{
						crc.stoppingRoll = true;
						aec.PlayDrop();
					}
					else if (!crc.movingBackwards && !(anim[names.roll].normalizedTime <= 0.65f))
					{
						crc.stoppingRoll = true;
						aec.PlayDrop();
					}
				}
				else
				{
					Blend(names.roll, 0);
					if (crc.moving)
						CrossFadeNoValue(names.walk);
					else
						CrossFadeNoValue(names.idle);
					if (!(anim[names.roll].weight <= 0.35f))
					{
						Stop(names.jump);
						Stop(names.jumpLanded);
						Stop(names.jumpAttack);
						Stop(names.melee1);
						Stop(names.melee2);
						Stop(names.melee3);
						crc.rollBlock = 0.5f;
					}
					else
					{
						crc.grounded = true;
						crc.jumpLaunch = false;
						crc.canJump = true;
						crc.jumpDone = false;
						crc.jumpLanded = false;
						crc.blockJumpTimer = 0;
						crc.rolling = false;
						crc.stoppingRoll = false;
						crc.rollingBackwards = false;
					}
				}
			}
			else if (!crc.canJump && !crc.rolling && !jumpAttackFlag && !attackLock)
			{
				SetSpeed(names.jump, 1);
				CrossFadeNoValue(names.jump);
				anim[names.jump].speed = jumpAnimationSpeed;
				crc.blockJumpTimer = 0.75f;
				Stop(names.jumpAttack);
				Stop(names.roll);
				if (Joystick.attack && !(anim[names.jump].normalizedTime <= 0.4f))
				{
					jumpAttackFlag = true;
					anim[names.jumpAttack].normalizedTime = 0.4f;
				}
				Blend(names.stunned, 0, 0.1f);
				if (!(anim[names.idleSword].weight >= 0.5f))
					Stop(names.idleSword);
				else
					Blend(names.idleSword, 0);
				if (!(anim[names.idleGun].weight >= 0.5f))
					Stop(names.idleGun);
				else
					Blend(names.idleGun, 0);
				if (!(anim[names.walk].weight >= 0.5f))
					Stop(names.walk);
				else
					Blend(names.walk, 0);
				Stop(names.pointGunRun);
				Stop(names.pointGunIdle);
				Stop(names.pointGunIdleMid);
				Stop(names.pointGunIdleHigh);
				Stop(names.pointGunIdleHigher);
				Stop(names.pointGunIdleHighest);
				Stop(names.pointGunIdleLow);
				Stop(names.pointGunIdleLower);
				Stop(names.pointGunIdleLowest);
				Stop(names.pointGunIdleLongLow);
				Stop(names.pointGunIdleLongHigh);
				Stop(names.melee1);
				Stop(names.melee2);
				Stop(names.melee3);
				Stop(names.reloadIdle);
				StopDynamicGunAiming();
			}
			else if (!crc.canJump && !crc.rolling && jumpAttackFlag && !pc.stun.stunned)
			{
				jumpAttackFlag = true;
				SetSpeed(names.jumpAttack, jumpAttackSpeed);
				CrossFadeNoValue(names.jumpAttack);
				crc.blockJumpTimer = 0.75f;
				Blend(names.jump, 0, 0.1f);
				Stop(names.jumpLanded);
				Blend(names.stunned, 0, 1);
				Stop(names.roll);
				if (!(anim[names.jump].weight >= 0.2f))
					Stop(names.jump);
				if (!(anim[names.idleSword].weight >= 0.5f))
					Stop(names.idleSword);
				else
					Blend(names.idleSword, 0);
				if (!(anim[names.idleGun].weight >= 0.5f))
					Stop(names.idleGun);
				else
					Blend(names.idleGun, 0);
				if (!(anim[names.walk].weight >= 0.5f))
					Stop(names.walk);
				else
					Blend(names.walk, 0);
				Stop(names.pointGunRun);
				Stop(names.pointGunIdle);
				Stop(names.pointGunIdleMid);
				Stop(names.pointGunIdleHigh);
				Stop(names.pointGunIdleHigher);
				Stop(names.pointGunIdleHighest);
				Stop(names.pointGunIdleLow);
				Stop(names.pointGunIdleLower);
				Stop(names.pointGunIdleLowest);
				Stop(names.pointGunIdleLongLow);
				Stop(names.pointGunIdleLongHigh);
				Stop(names.melee1);
				Stop(names.melee2);
				Stop(names.melee3);
				Stop(names.reloadIdle);
				StopDynamicGunAiming();
			}
			else if (Joystick.attack && !jumpAttackFlag && melee && crc.canJump && !crc.rolling && !Interaction.mouseOver && !(attackLockTimer > 0))
			{
				Blend(names.pointGunRun, 0);
				Blend(names.pointGunIdle, 0);
				Blend(names.pointGunIdleMid, 0);
				Blend(names.pointGunIdleHigh, 0);
				Blend(names.pointGunIdleHigher, 0);
				Blend(names.pointGunIdleHighest, 0);
				Blend(names.pointGunIdleLow, 0);
				Blend(names.pointGunIdleLower, 0);
				Blend(names.pointGunIdleLowest, 0);
				Blend(names.pointGunIdleLongLow, 0);
				Blend(names.pointGunIdleLongHigh, 0);
				Blend(names.reloadIdle, 0);
				BlendOutDynamicGunAiming();
				Blend(names.jump, 0, 0.2f);
				Blend(names.jumpAttack, 0, 0.2f);
				if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f))
				{
					Stop(names.jump);
					Stop(names.jumpAttack);
					jumpAttackFlag = false;
				}
				if (!(anim[names.jumpLanded].weight >= 0.2f))
					Stop(names.jumpLanded);
				else
					Blend(names.jumpLanded, 0, 0.1f);
				Stop(names.roll);
				Blend(names.stunned, 0, 0.2f);
				// While moving, melee1 and melee2 are limited to mixTransform so the legs keep
				// walking; standing still, mixTransform is removed from melee2 only, so that swing
				// plays on the whole body.
				if (crc.moving && !transformMixed)
				{
					anim[names.melee1].AddMixingTransform(mixTransform);
					anim[names.melee2].AddMixingTransform(mixTransform);
					transformMixed = true;
				}
				else if (!crc.moving && transformMixed)
				{
					anim[names.melee2].RemoveMixingTransform(mixTransform);
					transformMixed = false;
				}
				if (crc.moving && !(crc.blockJumpTimer > 0))
				{
					SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
					CrossFadeNoValue(names.walk);
				}
				else
				{
					CrossFadeNoValue(names.idle);
				}
				if (!(attackLockTimer > 0))
				{
					attackLock = true;
					// With default values a full combo runs melee2 (speed 1.2), melee3 (1.44) and
					// melee1 (1.8), each locking further swings for 1.1 seconds.
					nextAttack++;
					if (nextAttack > 3)
					{
						nextAttack = 1;
					}
				}
				// The swing clip starts only if Jump is not pressed or blockJumpTimer is still
				// positive. Otherwise nextAttack and attackLock have already advanced without a
				// clip playing.
				if ((!cInput.GetButton("Jump") && !TouchButtons.jump) || !(crc.blockJumpTimer <= 0))
				{
					if (nextAttack == 1 && attackLock)
					{
						SetSpeed(names.melee1, 1.5f * attackSpeedMultiplier);
						CrossFadeNoValue(names.melee1);
						attackLockTimer = 1.1f;
					}
					else if (nextAttack == 2 && attackLock)
					{
						SetSpeed(names.melee2, 1f * attackSpeedMultiplier);
						CrossFadeNoValue(names.melee2);
						attackLockTimer = 1.1f;
					}
					else if (nextAttack == 3 && attackLock)
					{
						SetSpeed(names.melee3, 1.2f * attackSpeedMultiplier);
						CrossFadeNoValue(names.melee3);
						attackLockTimer = 1.1f;
					}
				}
				// Attacking breaks stealth and turns off cloaking.
				stealth = false;
				if (pc.stats.cloakEnabled)
					pc.DisableCloakingAbility();
			}
			else if (Joystick.attack && pc.reload.reloading && !jumpAttackFlag && !melee && !crc.rolling)
			{
				if (crc.moving)
				{
					if (stealth)
					{
						SetSpeed(names.walkCrouch, !crc.movingBackwards ? 1f : -1f);
						CrossFadeNoValue(names.walkCrouch);
					}
					else
					{
						SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
						CrossFadeNoValue(names.walk);
					}
				}
				else
				{
					CrossFadeNoValue(names.idle);
				}
				CrossFadeNoValue(names.reloadIdle);
			}
			else if (Joystick.attack && !pc.reload.reloading && !jumpAttackFlag && !melee && crc.canJump && !crc.rolling && !Interaction.mouseOver && !(attackLockTimer > 0))
			{
				Stop(names.roll);
				Blend(names.stunned, 0, 0.2f);
				Blend(names.jump, 0, 0.2f);
				Blend(names.jumpAttack, 0, 0.2f);
				if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f))
				{
					Stop(names.jump);
					Stop(names.jumpAttack);
					jumpAttackFlag = false;
				}
				if (!(anim[names.jump].weight >= 0.2f) && !(anim[names.jumpAttack].weight >= 0.2f))
				{
					Stop(names.jump);
					Stop(names.jumpAttack);
					jumpAttackFlag = false;
				}
				DynamicGunAiming();
				if (crc.moving)
				{
					SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
					CrossFadeNoValue(names.walk);
					DynamicGunAiming();
					Blend(names.reloadIdle, 0);
				}
				else
				{
					CrossFadeNoValue(names.idle);
					DynamicGunAiming();
					Blend(names.reloadIdle, 0);
				}
				stealth = false;
				if (pc.stats.cloakEnabled)
					pc.DisableCloakingAbility();
			}
		}
		// While a swing is locked in, locomotion under it cross-fades over 0.5 seconds.
		// mixTransform is removed from melee2 only once idle weighs over 0.5, so the swing doesn't
		// switch to full body mid-step.
		if (!(attackLockTimer <= 0))
		{
			if (current == names.melee1 || current == names.melee2 || current == names.melee3)
			{
				if (crc.moving)
				{
					SetSpeed(names.walk, !crc.movingBackwards ? 1f : -1f);
					CrossFade(names.walk, 0.5f);
				}
				else
				{
					CrossFade(names.idle, 0.5f);
				}
				if (crc.moving && !transformMixed)
				{
					anim[names.melee2].AddMixingTransform(mixTransform);
					transformMixed = true;
				}
				else if (!crc.moving && transformMixed && !(anim[names.idle].weight <= 0.5f))
				{
					anim[names.melee2].RemoveMixingTransform(mixTransform);
					transformMixed = false;
				}
			}
		}
		// Each frame adds timeScale/deltaTime, the scaled instant rate; after updateInterval the
		// mean is shown. Example: 30 frames at 1/60 s and timeScale 1 give 1800/30, shown as
		// "60.00". The float division gives NaN or infinity rather than throwing when deltaTime is
		// zero.
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (!(timeleft > 0))
		{
			fpsText = RuntimeServices.op_Addition(string.Empty, (accum / frames).ToString("f2"));
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
	/// <summary>
	/// Clears the jump-attack route and fades the jump clip out with the default fade time.
	/// </summary>
	public virtual void JumpStop ()
	{
		jumpAttackFlag = false;
		Blend(names.jump, 0);
	}
	public virtual void StartStealthKillCamera ()
	{
		// StandardCam uses UnityEngine.Object's bool conversion, so a destroyed camera counts as
		// absent.
		if (stealthKillCam != null && StandardCam)
		{
			stealthKillCam.enabled = true;
			StandardCam.enabled = false;
		}
	}
	public virtual void EndStealthKillCamera ()
	{
		if (stealthKillCam != null && StandardCam)
		{
			StandardCam.enabled = true;
			stealthKillCam.enabled = false;
		}
	}
	/// <summary>
	/// Passes the kill to whichever AI controller was stored in stealthKillAIC; it does nothing if
	/// none is set.
	/// </summary>
	public virtual void SendStealthKillToAIC ()
	{
		if (stealthKillAIC != null)
		{
			stealthKillAIC.KilledFromBack();
		}
	}
	/// <summary>
	/// As an iterator this only runs when started as a coroutine. It fades the kill clip, ends the
	/// kill state and restores the camera at once, then waits 0.33 seconds before stopping the clip
	/// so the fade can finish.
	/// </summary>
	public virtual IEnumerator StealthKillComplete ()
	{
		Blend(names.stealthKill, 0);
		stealthKill = false;
		EndStealthKillCamera();
		yield return new WaitForSeconds(0.33f);
		Stop(names.stealthKill);
	}
	public virtual void OnGUI ()
	{
		// The label is drawn only while current names a state that exists, 80 px from the right
		// and 40 px from the bottom.
		if (showFPS && anim[current] != null)
		{
			GUI.Label(new Rect(Screen.width - 80, Screen.height - 40, 800, 100), RuntimeServices.op_Addition("\n FPS: ", fpsText));
		}
	}
	public virtual void CrossFade (string name, float value)
	{
		anim.CrossFade(name, value);
	}
	/// <summary>
	/// Unity's default fade length of 0.3 seconds applies here.
	/// </summary>
	public virtual void CrossFadeNoValue (string name)
	{
		anim.CrossFade(name);
	}
	/// <summary>
	/// Blend only moves a state's weight and never stops it, which is why LateUpdate pairs it with
	/// explicit Stop calls once weights are low.
	/// </summary>
	public virtual void Blend (string name, float value, float time)
	{
		anim.Blend(name, value, time);
	}
	public virtual void Blend (string name, float value)
	{
		anim.Blend(name, value);
	}
	public virtual void Stop (string name)
	{
		anim.Stop(name);
	}
	public virtual void StopAll ()
	{
		anim.Stop();
	}
	public virtual void SetSpeed (string name, float value)
	{
		// Negative values play the clip backwards, as the walk and roll branches use for backward
		// movement.
		anim[name].speed = value * 1f;
	}
	/// <summary>
	/// Converts the aim helper's pitch into a time in pointGunDynamicY. Standing, a pitch of 10
	/// gives 45-35=10, then 1+10/30≈1.33, clamped to 1.25. Because eulerAngles.x runs 0 to 360, an
	/// upward pitch of 350 gives about -10, clamped to 0.4. Moving, a pitch of 10 gives 13, then
	/// about 1.43, within [1, 1.6].
	/// </summary>
	public virtual void DynamicGunAiming ()
	{
		if (AnimationAimHelper.com != null)
		{
			if (!MainUI.useMelee && !MainUI.stealth && JoysticksAndButtons.com != null && JoysticksAndButtons.com.settings.canAttack)
			{
				Blend(names.pointGunDynamicY, 1);
				if (!crc.moving)
				{
					gunAngle = 45 - (AnimationAimHelper.com.transform.eulerAngles.x + gunAngleMoveOffsetIdle);
					currentGunFrame = Mathf.Clamp(1 + gunAngle / 30, minimumGunAngleClamp, maximumGunAngleClamp);
				}
				else
				{
					gunAngle = 45 - (AnimationAimHelper.com.transform.eulerAngles.x + gunAngleMoveOffsetMoving);
					currentGunFrame = Mathf.Clamp(1 + gunAngle / 30, minimumGunAngleClampMoving, maximumGunAngleClampMoving);
					// If the clip's time sits above the moving maximum, it is snapped down before
					// the lerp.
					if (!(anim[names.pointGunDynamicY].time <= maximumGunAngleClampMoving))
					{
						anim[names.pointGunDynamicY].time = maximumGunAngleClampMoving;
					}
				}
				// Eases toward the target rather than jumping; at 60 fps with aimSpeed 2 each
				// frame covers about 3% of the gap.
				anim[names.pointGunDynamicY].time = Mathf.Lerp(anim[names.pointGunDynamicY].time, currentGunFrame, Time.deltaTime * aimSpeed);
			}
			else
			{
				// In melee, stealth, or when attacking is disallowed, the aim pose fades instead
				// of being scrubbed.
				BlendOutDynamicGunAiming();
			}
		}
	}
	public virtual void BlendOutDynamicGunAiming ()
	{
		Blend(names.pointGunDynamicY, 0);
	}
	/// <summary>
	/// Unlike BlendOutDynamicGunAiming, this disables the aim clip at once, which the roll, jump
	/// and stun branches use.
	/// </summary>
	public virtual void StopDynamicGunAiming ()
	{
		anim.Stop(names.pointGunDynamicY);
	}
	public virtual void Main ()
	{
	}
}
