/*
 * Moves a CharacterController-driven player each frame from touch joysticks or desktop axes.
 * Without the auto-follow camera, movement is relative to the camera; with it, the stick drives
 * the player forward and back and turns its yaw. Update turns input into a per-frame movement
 * vector and runs a roll and jump state machine (canJump, rolling, jumpStage, jumpLaunch,
 * jumpDone). It then adds the jump velocity and gravity, scales by frame time and calls Move, then
 * turns the body through FaceMovementDirection and rotates the camera pivot through
 * DoConsoleCameraHandling. The detached smoothRotation transform holds the facing that the body
 * turns toward at a capped rate. Camera invert and sensitivity settings are loaded in Start and
 * persisted in PlayerPrefs by the setters.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(PlayerAnimations))]
public class CameraRelativeControl : MonoBehaviour
{
	/// <summary>
	/// Set to the instance whose Awake ran last; a second instance overwrites it.
	/// </summary>
	[NonSerialized]
	public static CameraRelativeControl com;

	public Animation anim;

	public AnimationEventCatcher aec;

	private PlayerAnimations pa;

	private PlayerController pc;

	private Transform thisTransform;

	[NonSerialized]
	public CharacterController character;

	/// <summary>
	/// Vertical jump velocity carried between frames: set to jumpSpeed at launch, lowered by scaled
	/// gravity while airborne, zeroed whenever the controller is grounded.
	/// </summary>
	private Vector3 velocity;

	public Joystick moveJoystick;

	public Joystick rotateJoystick;

	public Transform cameraPivot;

	public Transform cameraTransform;

	public float speed = 6.75f;

	/// <summary>
	/// Equals speed, or half of it while the animations report stealth; recomputed every Update.
	/// </summary>
	private float actualSpeed;

	public float jumpSpeed = 18f;

	/// <summary>
	/// Factor applied to horizontal movement on each airborne frame after launch.
	/// </summary>
	public float inAirMultiplier = 0.25f;

	/// <summary>
	/// Scales the gravity added to velocity.y after launch.
	/// </summary>
	public float jumpDropMultiplier = 2.5f;

	public Vector2 rotationSpeed = new Vector2(50f, 25f);

	public bool grounded = true;

	public bool jumpLaunch;

	public bool canJump = true;

	public bool jumpDone;

	public bool jumpLanded;

	/// <summary>
	/// 0 when idle, 1 after a jump press while waiting for the jump clip to reach
	/// stopJumpNormalizedTime, 2 once vertical velocity is applied; reset to 0 on landing.
	/// </summary>
	public int jumpStage;

	/// <summary>
	/// Jump clip time that must be reached before the upward velocity is applied.
	/// </summary>
	public float stopJumpNormalizedTime = 0.2f;

	/// <summary>
	/// Seconds after a landing (set to 0.75) during which jump and roll presses are ignored and the
	/// camera joystick's tap count is cleared.
	/// </summary>
	public float blockJumpTimer;

	public bool moving;

	public bool animForceStop;

	public bool movingBackwards;

	public bool rolling = true;

	public bool stoppingRoll;

	/// <summary>
	/// Seconds before another roll may start; set to 1 when a roll begins.
	/// </summary>
	public float rollBlock;

	public bool rollingBackwards;

	public Vector3 cachedRollMovement;

	public bool cachedRollBackwards;

	private Vector3 movement;

	private Vector2 absJoyPos;

	private Vector2 camRotation;

	/// <summary>
	/// Seconds that animForceStop has been continuously set; once it passes 7 the flag is cleared.
	/// </summary>
	private float animMoveBlockFixer;

	/// <summary>
	/// Recomputed each frame: true whenever no touches are present, which selects the cInput axis
	/// path.
	/// </summary>
	public bool desktopBuild;

	private float newHorizontal;

	private float newVertical;

	private Vector2 absJoyPosDT;

	/// <summary>
	/// Target facing for the body. Start unparents it, so its local rotation equals its world
	/// rotation.
	/// </summary>
	public Transform smoothRotation;

	public float smoothRotationSpeed = 720f;

	public float gunRotationSpeed = 180f;

	public float gunAimBonus = 360f;

	public float pushPower = 2f;

	public float autoFollowRotationSpeed = 45f;

	[Header("User Joystick Settings")]
	public float sensitivityX = 2f;

	public float sensitivityY = 2f;

	/// <summary>
	/// A value of 1 leaves pitch input unchanged; any other value negates it.
	/// </summary>
	public int invertYAxis;

	[Header("Camera Settings")]
	public float interactTransitionSpeed = 2.5f;

	/// <summary>
	/// Per-frame turn cap in degrees used by some dialog branches.
	/// </summary>
	private float dialogPlayerRotationSpeed;

	/// <summary>
	/// Set by FaceInteraction and used as the fallback look target during dialog.
	/// </summary>
	public Transform originalInteractionTarget;

	public bool useSmoothCameraRotations = true;

	public float smoothCamStopSpeed = 20f;

	/// <summary>
	/// Publishes this instance through com.
	/// </summary>
	public virtual void Awake()
	{
		com = this;
	}

	/// <summary>
	/// Coroutine: the setup before the yield runs immediately, and the pivot alignment runs on a
	/// later frame.
	/// </summary>
	public virtual IEnumerator Start()
	{
		// Stored preferences replace the inspector values only when their keys exist.
		if (PlayerPrefs.HasKey("USER_INVERT_CAMERA_Y"))
		{
			invertYAxis = PlayerPrefs.GetInt("USER_INVERT_CAMERA_Y");
		}
		if (PlayerPrefs.HasKey("USER_CAMERA_SENSITIVITY_X"))
		{
			sensitivityX = PlayerPrefs.GetFloat("USER_CAMERA_SENSITIVITY_X");
		}
		if (PlayerPrefs.HasKey("USER_CAMERA_SENSITIVITY_Y"))
		{
			sensitivityY = PlayerPrefs.GetFloat("USER_CAMERA_SENSITIVITY_Y");
		}
		// Scene objects are looked up by name only when the field was left unassigned.
		if (moveJoystick == null && GameObject.Find("Left Movement Joystick") != null)
		{
			moveJoystick = (Joystick)GameObject.Find("Left Movement Joystick").GetComponent(typeof(Joystick));
		}
		if (rotateJoystick == null && GameObject.Find("Middle Camera Joystick") != null)
		{
			rotateJoystick = (Joystick)GameObject.Find("Middle Camera Joystick").GetComponent(typeof(Joystick));
		}
		if (cameraPivot == null && GameObject.Find("CameraPivot") != null)
		{
			cameraPivot = GameObject.Find("CameraPivot").transform;
		}
		if (cameraTransform == null && GameObject.Find("Camera") != null)
		{
			cameraTransform = GameObject.Find("Camera").transform;
		}
		thisTransform = (Transform)GetComponent(typeof(Transform));
		character = (CharacterController)GetComponent(typeof(CharacterController));
		pa = (PlayerAnimations)GetComponent(typeof(PlayerAnimations));
		pc = (PlayerController)GetComponent(typeof(PlayerController));
		// Detaching lets smoothRotation keep a world-space facing instead of inheriting the body's
		// rotation.
		smoothRotation.parent = null;
		canJump = true;
		rolling = false;
		if (CamMode.com != null)
		{
			if (CamMode.com.current != PB_CAM_STYLE.ISO)
			{
				if (cameraPivot != null)
				{
					// In non-ISO modes, the pivot's yaw is copied from the player after this wait,
					// so the camera starts aligned with it.
					yield return 2;
					Vector3 pivotAngles = cameraPivot.localEulerAngles;
					pivotAngles.y = transform.localEulerAngles.y;
					cameraPivot.localEulerAngles = pivotAngles;
				}
			}
		}
		originalInteractionTarget = null;
	}

	/// <summary>
	/// During dialog (DialogUI.ended false), turns toward a speaker in this priority: talkLookAt
	/// when the player should talk, talkLookAt otherwise, the AI speaker, the NPC speaker, the
	/// interaction target, else the current facing. Outside dialog, the rule depends on the camera
	/// mode and the auto-follow state.
	/// </summary>
	public virtual void FaceMovementDirection()
	{
		if (!DialogUI.ended)
		{
			if (CamMode.com.current == PB_CAM_STYLE.FOLLOW)
			{
				// The FOLLOW rate is interactTransitionSpeed degrees per second; at 2.5 and 60 fps
				// that is about 0.04 degrees per frame. Other modes use 90.
				dialogPlayerRotationSpeed = Time.deltaTime * interactTransitionSpeed;
			}
			else
			{
				dialogPlayerRotationSpeed = Time.deltaTime * 90f;
			}
			if (DialogUI.talkLookAt != null && DialogUI.talkLookAt != transform && DialogUI.playerShouldTalk)
			{
				// LookAt followed by zeroing the quaternion's x and z parts removes pitch and
				// roll, so the body only turns about the vertical axis.
				smoothRotation.LookAt(DialogUI.talkLookAt);
				Quaternion localRotation = smoothRotation.localRotation;
				localRotation.x = 0f;
				smoothRotation.localRotation = localRotation;
				localRotation = smoothRotation.localRotation;
				localRotation.z = 0f;
				smoothRotation.localRotation = localRotation;
				// THIRDPERSON turns at up to 360 degrees per second, and other modes at 90.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? (Time.deltaTime * 90f) : (Time.deltaTime * 360f));
			}
			else if (DialogUI.talkLookAt != null && DialogUI.talkLookAt != gameObject.transform)
			{
				smoothRotation.LookAt(DialogUI.talkLookAt);
				Quaternion localRotation = smoothRotation.localRotation;
				localRotation.x = 0f;
				smoothRotation.localRotation = localRotation;
				localRotation = smoothRotation.localRotation;
				localRotation.z = 0f;
				smoothRotation.localRotation = localRotation;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? (Time.deltaTime * 90f) : (Time.deltaTime * 360f));
			}
			else if (DialogUI.aiShouldTalk != null)
			{
				smoothRotation.LookAt(DialogUI.aiShouldTalk.transform);
				Quaternion localRotation = smoothRotation.localRotation;
				localRotation.x = 0f;
				smoothRotation.localRotation = localRotation;
				localRotation = smoothRotation.localRotation;
				localRotation.z = 0f;
				smoothRotation.localRotation = localRotation;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? dialogPlayerRotationSpeed : (Time.deltaTime * 360f));
			}
			else if (DialogUI.npcShouldTalk != null)
			{
				smoothRotation.LookAt(DialogUI.npcShouldTalk.transform);
				Quaternion localRotation = smoothRotation.localRotation;
				localRotation.x = 0f;
				smoothRotation.localRotation = localRotation;
				localRotation = smoothRotation.localRotation;
				localRotation.z = 0f;
				smoothRotation.localRotation = localRotation;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? dialogPlayerRotationSpeed : (Time.deltaTime * 360f));
			}
			else if (originalInteractionTarget != null)
			{
				smoothRotation.LookAt(originalInteractionTarget.transform);
				Quaternion localRotation = smoothRotation.localRotation;
				localRotation.x = 0f;
				smoothRotation.localRotation = localRotation;
				localRotation = smoothRotation.localRotation;
				localRotation.z = 0f;
				smoothRotation.localRotation = localRotation;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? (Time.deltaTime * 90f) : (Time.deltaTime * 360f));
			}
			else
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, (CamMode.com.current != PB_CAM_STYLE.THIRDPERSON) ? dialogPlayerRotationSpeed : (Time.deltaTime * 360f));
			}
		}
		else
		{
			// Follow camera with auto-follow on and no stealth kill in progress: while the camera
			// is being moved or its look timer runs, facing copies the camera's yaw and the body
			// turns at up to 720 degrees per second, then the method returns early.
			if (CamMode.com.current == PB_CAM_STYLE.FOLLOW && AutoFollowCam.on && (!pa.stealthKill || !(pa.stealthKillAIC != null)))
			{
				if (AutoFollowCam.movingCameraCounter > 0 || (AutoFollowCam.com != null && AutoFollowCam.com.usedLookCamTimer > 0f))
				{
					float followYaw = AutoFollowCam.com.transform.rotation.eulerAngles.y;
					Quaternion rotation = smoothRotation.rotation;
					Vector3 eulerAngles = rotation.eulerAngles;
					eulerAngles.y = followYaw;
					rotation.eulerAngles = eulerAngles;
					smoothRotation.rotation = rotation;
					Quaternion localRotation = smoothRotation.localRotation;
					localRotation.x = 0f;
					smoothRotation.localRotation = localRotation;
					localRotation = smoothRotation.localRotation;
					localRotation.z = 0f;
					smoothRotation.localRotation = localRotation;
					transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, Time.deltaTime * 720f);
					return;
				}
			}
			if (CamMode.com.current == PB_CAM_STYLE.THIRDPERSON || CamMode.com.current == PB_CAM_STYLE.ISO)
			{
				if (!AutoFollowCam.on)
				{
					// Facing follows horizontal velocity; at speeds of 0.1 or less the previous
					// facing is kept.
					Vector3 velocity = character.velocity;
					velocity.y = 0f;
					if (!(velocity.magnitude <= 0.1f))
					{
						smoothRotation.forward = velocity.normalized;
					}
					// A stealth kill overrides the velocity facing and turns toward the target at
					// 720 degrees per second.
					if (pa.stealthKill && pa.stealthKillAIC != null)
					{
						smoothRotation.LookAt(pa.stealthKillAIC.transform);
						Quaternion localRotation = smoothRotation.localRotation;
						localRotation.x = 0f;
						smoothRotation.localRotation = localRotation;
						localRotation = smoothRotation.localRotation;
						localRotation.z = 0f;
						smoothRotation.localRotation = localRotation;
						transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, Time.deltaTime * 720f);
					}
					else if (pa.current == pa.names.pointGunIdle)
					{
						// The turn rate while aiming idle is 90 plus 60 per aim skill level; for
						// example, aim 3 gives 270 degrees per second.
						transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, Time.deltaTime * (90f + (float)pc.skills.aim * 60f));
					}
					else if (!MainUI.paused && Time.deltaTime != 0f)
					{
						transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, Time.deltaTime * smoothRotationSpeed);
					}
					return;
				}
			}
			if (CamMode.com.current == PB_CAM_STYLE.FOLLOW && AutoFollowCam.on)
			{
				if (pa.stealthKill && pa.stealthKillAIC != null)
				{
					smoothRotation.LookAt(pa.stealthKillAIC.transform);
					Quaternion localRotation = smoothRotation.localRotation;
					localRotation.x = 0f;
					smoothRotation.localRotation = localRotation;
					localRotation = smoothRotation.localRotation;
					localRotation.z = 0f;
					smoothRotation.localRotation = localRotation;
					transform.rotation = Quaternion.RotateTowards(transform.rotation, smoothRotation.rotation, Time.deltaTime * 720f);
				}
				else if (!MainUI.paused && Time.deltaTime != 0f)
				{
					// Here the body is steered directly by Update, so the facing follows the body
					// instead of leading it.
					smoothRotation.rotation = Quaternion.RotateTowards(smoothRotation.rotation, transform.rotation, Time.deltaTime * 720f);
				}
			}
			else
			{
				// In every other case the facing simply mirrors the body.
				smoothRotation.rotation = transform.rotation;
			}
		}
	}

	/// <summary>
	/// Stores a yaw-only facing toward target and remembers the target for the dialog fallback; the
	/// body turns toward it in FaceMovementDirection while dialog is open.
	/// </summary>
	public virtual void FaceInteraction(Transform target)
	{
		smoothRotation.LookAt(target);
		Quaternion localRotation = smoothRotation.localRotation;
		localRotation.x = 0f;
		smoothRotation.localRotation = localRotation;
		localRotation = smoothRotation.localRotation;
		localRotation.z = 0f;
		smoothRotation.localRotation = localRotation;
		originalInteractionTarget = target;
	}

	/// <summary>
	/// Each frame: landing detection, timers, input to movement, roll and jump state, Move, facing
	/// and camera, in that order.
	/// </summary>
	public virtual void Update()
	{
		// The grounded field lags the controller's state, so the drop sound plays once per
		// landing; if the jump clip is current, the jump is also marked landed and done.
		if (character != null && character.isGrounded && !grounded)
		{
			grounded = true;
			aec.PlayDrop();
			if (pa.current == pa.names.jump)
			{
				jumpLanded = true;
				jumpDone = true;
			}
		}
		else if (!character.isGrounded)
		{
			grounded = false;
		}
		// While blocked, taps on the camera joystick are discarded each frame.
		if (!(blockJumpTimer <= 0f))
		{
			blockJumpTimer -= Time.deltaTime;
			if (rotateJoystick != null)
			{
				rotateJoystick.tapCount = 0;
			}
		}
		if (!(rollBlock <= 0f))
		{
			rollBlock -= Time.deltaTime;
		}
		desktopBuild = false;
		if (Input.touchCount == 0)
		{
			desktopBuild = true;
		}
		actualSpeed = ((!pa.stealth) ? speed : (speed / 2f));
		// Input and movement run only while the player is alive and no dialog, game-over screen or
		// mission thread UI is showing.
		if (!PlayerController.dead && (RuntimeServices.EqualityOperator(typeof(DialogUI), null) || (!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && DialogUI.ended)) && (RuntimeServices.EqualityOperator(typeof(GameOver), null) || !GameOver.isShowing) && (RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) || !MissionThreadUI.showing))
		{
			if (!pc.stun.stunned)
			{
				if (!desktopBuild)
				{
					movement = Vector3.zero;
					if (!AutoFollowCam.on)
					{
						if (!Joystick.ApplyingZoom)
						{
							movement = cameraTransform.TransformDirection(new Vector3(moveJoystick.position.x, 0f, moveJoystick.position.y));
						}
						movement.y = 0f;
						movement.Normalize();
						absJoyPos = new Vector2(Mathf.Abs(moveJoystick.position.x), Mathf.Abs(moveJoystick.position.y));
						// Movement is normalized and then scaled by the larger absolute stick
						// axis, so a diagonal is no faster than a straight push. For example, a
						// stick at (0.6, 0.8) with speed 6.75 gives a magnitude of 5.4.
						movement *= actualSpeed * ((!(absJoyPos.x <= absJoyPos.y)) ? absJoyPos.x : absJoyPos.y);
						movingBackwards = false;
						if (rolling && AutoFollowCam.on && Joystick.movingCamera)
						{
							movement = cachedRollMovement;
							rollingBackwards = cachedRollBackwards;
						}
					}
					else if (AutoFollowCam.on)
					{
						// The auto-follow stick has a 0.5 dead zone on each side, remapped to a
						// full range: 0.75 gives 0.5, 0.4 gives 0, and -0.9 gives -0.8.
						newVertical = moveJoystick.position.y;
						if (!(newVertical <= 0f))
						{
							newVertical = Mathf.Clamp(newVertical - 0.5f, 0f, 1f) * 2f;
						}
						else if (!(newVertical >= 0f))
						{
							newVertical = Mathf.Clamp(newVertical + 0.5f, -1f, 0f) * 2f;
						}
						// A roll forces full forward or full backward input.
						if (rolling && rollingBackwards)
						{
							newVertical = -1f;
						}
						else if (rolling && !rollingBackwards)
						{
							newVertical = 1f;
						}
						// Movement runs along the body's forward axis. The horizontal stick turns
						// yaw at autoFollowRotationSpeed times sensitivityX degrees per second,
						// for example 45 × 2 = 90.
						movement = transform.TransformDirection(0f, 0f, newVertical * actualSpeed);
						float yaw = transform.localEulerAngles.y + moveJoystick.position.x * autoFollowRotationSpeed * sensitivityX * Time.deltaTime;
						Vector3 localEulerAngles = transform.localEulerAngles;
						localEulerAngles.y = yaw;
						transform.localEulerAngles = localEulerAngles;
						if (newVertical < 0 || rollingBackwards)
						{
							movingBackwards = true;
						}
						else
						{
							movingBackwards = false;
						}
					}
				}
				else
				{
					newHorizontal = cInput.GetAxis("Horizontal");
					newVertical = cInput.GetAxis("Vertical");
					if (!AutoFollowCam.on)
					{
						movement = cameraTransform.TransformDirection(new Vector3(newHorizontal, 0f, newVertical));
						movement.y = 0f;
						movement.Normalize();
						absJoyPosDT = new Vector2(Mathf.Abs(newHorizontal), Mathf.Abs(newVertical));
						movement *= actualSpeed * ((!(absJoyPosDT.x <= absJoyPosDT.y)) ? absJoyPosDT.x : absJoyPosDT.y);
						movingBackwards = false;
						if (rolling && AutoFollowCam.on && Joystick.movingCamera)
						{
							movement = cachedRollMovement;
							rollingBackwards = cachedRollBackwards;
						}
					}
					else if (AutoFollowCam.on)
					{
						// The desktop auto-follow path applies no dead zone to the vertical axis.
						if (rolling && rollingBackwards)
						{
							newVertical = -1f;
						}
						else if (rolling && !rollingBackwards)
						{
							newVertical = 1f;
						}
						movement = transform.TransformDirection(0f, 0f, newVertical * actualSpeed);
						float yaw = transform.localEulerAngles.y + newHorizontal * autoFollowRotationSpeed * sensitivityX * Time.deltaTime;
						Vector3 localEulerAngles = transform.localEulerAngles;
						localEulerAngles.y = yaw;
						transform.localEulerAngles = localEulerAngles;
						if (newVertical < 0 || rollingBackwards)
						{
							movingBackwards = true;
						}
						else
						{
							movingBackwards = false;
						}
					}
				}
			}
			// Jump and roll can start only when grounded, allowed to jump, not rolling, and more
			// than 2 seconds after level load. Roll is checked first, so pressing both buttons
			// rolls.
			if (character.isGrounded && canJump && !rolling && !(Time.timeSinceLevelLoad <= 2f))
			{
				if (grounded && !jumpLaunch && canJump && !jumpLanded && !rolling && !stoppingRoll && !(rollBlock > 0f) && !Joystick.ApplyingZoom && JoysticksAndButtons.com.settings.canRoll && !pa.attackLock && !(pa.attackLockTimer > 0f) && !pc.stun.stunned && ((TouchButtons.roll && blockJumpTimer <= 0f) || (cInput.GetButton("Roll") && !(blockJumpTimer > 0f))))
				{
					pa.Stop(pa.names.roll);
					pa.Stop(pa.names.jump);
					pa.Stop(pa.names.jumpLanded);
					pa.Stop(pa.names.jumpAttack);
					// A roll blocks rolling for 1 second and blocks jumping until the landing
					// reset.
					rollBlock = 1f;
					canJump = false;
					rolling = true;
					cachedRollMovement = movement;
					cachedRollBackwards = rollingBackwards;
					// The roll direction comes from movingBackwards, which only the auto-follow
					// branches set to true.
					if (movingBackwards)
					{
						rollingBackwards = true;
					}
					else
					{
						rollingBackwards = false;
					}
					if (GlobalAchievements.com != null)
					{
						GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic();
					}
				}
				else if (canJump && !jumpLanded && !rolling && !Joystick.ApplyingZoom && JoysticksAndButtons.com.settings.canJump && !pa.jumpAttackFlag && !Joystick.attack && !pc.stun.stunned && ((TouchButtons.jump && blockJumpTimer <= 0f) || (cInput.GetButton("Jump") && !(blockJumpTimer > 0f))))
				{
					// A press only requests stage 1; the upward velocity waits for the jump clip
					// to reach its threshold.
					canJump = false;
					rolling = false;
					jumpStage = 1;
					if (GlobalAchievements.com != null)
					{
						GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic();
					}
				}
			}
			else if (!canJump && !rolling && jumpStage == 1 && pa.current == pa.names.jump && !(anim[pa.names.jump].time < stopJumpNormalizedTime))
			{
				// Stage 1 becomes stage 2 here, with velocity.y set to jumpSpeed.
				velocity = character.velocity;
				velocity.y = jumpSpeed;
				jumpStage = 2;
			}
			else if (!canJump && !rolling && jumpStage == 2)
			{
				if (pa.current == pa.names.jump && !(anim[pa.names.jump].time < stopJumpNormalizedTime))
				{
					animForceStop = false;
				}
				animForceStop = false;
				// The first stage-2 frame marks the launch. After that, gravity times
				// jumpDropMultiplier is added: with -9.81 and 2.5, velocity.y falls about 24.5 per
				// second, so 18 reaches zero after about 0.73 s. Horizontal input is cut to a
				// quarter.
				if (!jumpLaunch && !animForceStop)
				{
					velocity = character.velocity;
					velocity.y = jumpSpeed;
					jumpLaunch = true;
				}
				else if (jumpLaunch && !animForceStop)
				{
					velocity.y += Physics.gravity.y * jumpDropMultiplier * Time.deltaTime;
					movement.x *= inAirMultiplier;
					movement.z *= inAirMultiplier;
				}
			}
			// Landing after JumpComplete resets the jump state and starts the 0.75 s block.
			if (jumpDone && character.isGrounded)
			{
				animForceStop = false;
				blockJumpTimer = 0.75f;
				canJump = true;
				rolling = false;
				jumpLaunch = false;
				jumpDone = false;
				jumpStage = 0;
			}
			// When grounded and unblocked, the jump clip is stopped; the roll clip is stopped only
			// once its weight has dropped below 0.25.
			if (character.isGrounded && !(blockJumpTimer > 0f))
			{
				pa.anim.Stop(pa.names.jump);
				if (!(pa.anim[pa.names.roll].weight >= 0.25f))
				{
					pa.anim.Stop(pa.names.roll);
				}
			}
			// A roll with no input moves at half speed along the body's facing (backwards if
			// rolling backwards), then scales by evasionSpeed.
			if (rolling && !rollingBackwards)
			{
				if (movement == Vector3.zero)
				{
					movement = transform.forward * (speed / 2f);
				}
				movement *= pc.stats.evasionSpeed;
			}
			else if (rolling && rollingBackwards)
			{
				if (movement == Vector3.zero)
				{
					movement = -transform.forward * (speed / 2f);
				}
				movement *= pc.stats.evasionSpeed;
			}
			// Input movement, jump velocity and gravity are added, then scaled by frame time.
			// Gravity is added fresh each frame rather than accumulated, so a plain fall runs at a
			// steady 9.81 units per second.
			movement += velocity;
			movement += Physics.gravity;
			movement *= Time.deltaTime;
			// No Move happens while animForceStop is set, during a stealth kill, or while the
			// mission thread UI is showing.
			if (!animForceStop && !pa.stealthKill && (RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) || (!RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) && !MissionThreadUI.showing)))
			{
				character.Move(movement);
			}
			if (character.isGrounded)
			{
				velocity = Vector3.zero;
			}
			FaceMovementDirection();
			DoConsoleCameraHandling();
			// moving reflects the controller's actual velocity, not the input.
			if (character.velocity != Vector3.zero)
			{
				moving = true;
			}
			else
			{
				moving = false;
			}
			// If animForceStop stays set for more than 7 seconds, it is cleared and logged.
			if (animForceStop)
			{
				animMoveBlockFixer += Time.deltaTime;
				if (!(animMoveBlockFixer <= 7f))
				{
					animForceStop = false;
					animMoveBlockFixer = 0f;
					Debug.Log("BUGFIX: animForceStop released after 7 seconds!");
				}
			}
			else
			{
				animMoveBlockFixer = 0f;
			}
		}
		else
		{
			// While input is blocked by dialog, the body still turns toward speakers, as long as
			// the player is alive and no game-over or mission thread UI is showing.
			if (!PlayerController.dead && (RuntimeServices.EqualityOperator(typeof(GameOver), null) || !GameOver.isShowing) && (RuntimeServices.EqualityOperator(typeof(MissionThreadUI), null) || !MissionThreadUI.showing))
			{
				FaceMovementDirection();
			}
		}
		// Movement and velocity are cleared while dialog is open, or when velocity is upward while
		// canJump is true, so the upward velocity does not carry into the next frame.
		if ((!RuntimeServices.EqualityOperator(typeof(DialogUI), null) && !DialogUI.ended) || (!(velocity.y <= 0f) && canJump))
		{
			movement = Vector3.zero;
			velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Sets jumpDone unless rolling; Update resets the jump state once the controller is grounded.
	/// </summary>
	public virtual void JumpComplete()
	{
		if (!rolling)
		{
			jumpDone = true;
		}
	}

	/// <summary>
	/// Runs in third-person with a rotate joystick, or in follow mode while the camera is being
	/// moved. The input source is chosen in priority order: touch joystick, standalone mouse,
	/// gamepad, then decay toward zero.
	/// </summary>
	public virtual void DoConsoleCameraHandling()
	{
		if ((CamMode.com != null && CamMode.com.current == PB_CAM_STYLE.THIRDPERSON && rotateJoystick != null) || (CamMode.com != null && CamMode.com.current == PB_CAM_STYLE.FOLLOW && Joystick.movingCamera))
		{
			if (Joystick.movingCamera)
			{
				camRotation = rotateJoystick.position;
				camRotation.y *= ((invertYAxis != 1) ? (-1) : 1);
				// Touch uses half the sensitivity. Dividing by timeScale cancels the scaling of
				// deltaTime, so camera speed holds during slow motion. For example, x = 1,
				// rotationSpeed.x = 50 and sensitivity 2 give 50 degrees per second.
				camRotation.x *= rotationSpeed.x * (1f / Time.timeScale) * (sensitivityX * 0.5f);
				camRotation.y *= rotationSpeed.y * (1f / Time.timeScale) * (sensitivityY * 0.5f);
				camRotation *= Time.deltaTime;
			}
			else
			{
				if (Engine.build == ENGINEBUILD.STANDALONE && (cInput.GetAxis("Mouse Look X") != 0f || cInput.GetAxis("Mouse Look Y") != 0f))
				{
					camRotation = new Vector3(cInput.GetAxis("Mouse Look X"), cInput.GetAxis("Mouse Look Y"), 0f);
					camRotation.y *= ((invertYAxis != 1) ? (-1) : 1);
					camRotation.x *= rotationSpeed.x * (1f / Time.timeScale) * sensitivityX;
					camRotation.y *= rotationSpeed.y * (1f / Time.timeScale) * sensitivityY;
					camRotation *= Time.deltaTime;
				}
				else if (Engine.com != null && !RuntimeServices.EqualityOperator(Engine.com.cursor, null) && Engine.com.cursor.joystickCount > 0 && (cInput.GetAxis("Joystick Look X") != 0f || cInput.GetAxis("Joystick Look Y") != 0f))
				{
					camRotation = new Vector3(cInput.GetAxis("Joystick Look X"), cInput.GetAxis("Joystick Look Y"), 0f);
					camRotation.y *= ((invertYAxis != 1) ? (-1) : 1);
					camRotation.x *= rotationSpeed.x * (1f / Time.timeScale) * sensitivityX;
					camRotation.y *= rotationSpeed.y * (1f / Time.timeScale) * sensitivityY;
					camRotation *= Time.deltaTime;
				}
				else if (useSmoothCameraRotations)
				{
					// Without input, the rotation speed decays toward zero at smoothCamStopSpeed
					// per second, so the camera coasts to a stop.
					camRotation = Vector3.MoveTowards(camRotation, Vector3.zero, smoothCamStopSpeed * Time.deltaTime);
				}
				else
				{
					camRotation = Vector3.zero;
				}
			}
			// No pivot rotation happens while paused or during the first 2 seconds of game time.
			if (!MainUI.paused && !(Time.time <= 2f) && cameraPivot != null)
			{
				if (!RuntimeServices.EqualityOperator(camRotation, null) && camRotation != (Vector2)Vector3.zero)
				{
					// Yaw turns about world up and pitch about the pivot's local x axis, which
					// keeps the horizon level.
					cameraPivot.Rotate(0f, camRotation.x, 0f, Space.World);
					cameraPivot.Rotate(camRotation.y, 0f, 0f);
				}
				// Roll is zeroed, and pitch is clamped to between 20 and 60 degrees.
				Vector3 pivotAngles = cameraPivot.localEulerAngles;
				pivotAngles.z = 0f;
				cameraPivot.localEulerAngles = pivotAngles;
				if (!(cameraPivot.localEulerAngles.x >= 20f))
				{
					pivotAngles = cameraPivot.localEulerAngles;
					pivotAngles.x = 20f;
					cameraPivot.localEulerAngles = pivotAngles;
				}
				if (!(cameraPivot.localEulerAngles.x <= 60f))
				{
					pivotAngles = cameraPivot.localEulerAngles;
					pivotAngles.x = 60f;
					cameraPivot.localEulerAngles = pivotAngles;
				}
			}
		}
		else if (useSmoothCameraRotations)
		{
			camRotation = Vector3.MoveTowards(camRotation, Vector3.zero, smoothCamStopSpeed * Time.deltaTime);
		}
		else
		{
			camRotation = Vector3.zero;
		}
	}

	/// <summary>
	/// Each setter rewrites its PlayerPrefs key and applies the value at once; Start reads the same
	/// keys back on the next load.
	/// </summary>
	public virtual void SetInvertYAxis(int val)
	{
		if (PlayerPrefs.HasKey("USER_INVERT_CAMERA_Y"))
		{
			PlayerPrefs.DeleteKey("USER_INVERT_CAMERA_Y");
		}
		PlayerPrefs.SetInt("USER_INVERT_CAMERA_Y", val);
		invertYAxis = val;
	}

	public virtual void SetCameraSensitivityX(float val)
	{
		if (PlayerPrefs.HasKey("USER_CAMERA_SENSITIVITY_X"))
		{
			PlayerPrefs.DeleteKey("USER_CAMERA_SENSITIVITY_X");
		}
		PlayerPrefs.SetFloat("USER_CAMERA_SENSITIVITY_X", val);
		sensitivityX = val;
	}

	public virtual void SetCameraSensitivityY(float val)
	{
		if (PlayerPrefs.HasKey("USER_CAMERA_SENSITIVITY_Y"))
		{
			PlayerPrefs.DeleteKey("USER_CAMERA_SENSITIVITY_Y");
		}
		PlayerPrefs.SetFloat("USER_CAMERA_SENSITIVITY_Y", val);
		sensitivityY = val;
	}
}
