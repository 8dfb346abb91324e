/*
 * Turns on-screen GUITexture buttons into per-frame input flags for a touch-driven player, and
 * manages how those buttons look. Start loads the three contextual-button preferences and scales
 * the designer layout from a 960-pixel-wide reference to the current screen (CachePositions, then
 * FixResolution). It then overlays any user-saved layout (LoadButtons) and publishes the final
 * rectangles through static fields. Each LateUpdate first holds a short input block while menus,
 * dialogs, death or pause are active, then clears the static flags and raises them again for held
 * touches that land on a visible, permitted button. It then fades the buttons in or out, with the
 * attack button's alpha acting as the master value most other buttons copy, and swaps icons to
 * match the current context.
 */
using UnityEngine;

[System.Serializable]
public class TouchButtons : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recent instance, so other code can reach this component without a
	/// lookup.
	/// </summary>
	public static TouchButtons com;
	/// <summary>
	/// Found on the object named Player in Start; stays null if there is none, and then the stealth
	/// toggle and stealth icon updates are skipped.
	/// </summary>
	PlayerAnimations pa;
	public GUITexture attackButton;
	public GUITexture jumpButton;
	public GUITexture rollButton;
	public GUITexture stealthButton;
	public GUITexture abilityButton;
	public GUITexture adrenalineButton;
	public GUITexture weaponSwitcherButton;
	public GUITexture weaponSwitcherIcon;
	/// <summary>
	/// Original designer insets, captured once by CachePositions. FixResolution scales from these,
	/// so repeated calls never compound, and LoadButtons uses the switcher pair as the reference
	/// size for the icon.
	/// </summary>
	Rect cachedAttackButton = new Rect();
	Rect cachedRollButton = new Rect();
	Rect cachedJumpButton = new Rect();
	Rect cachedAbilityButton = new Rect();
	Rect cachedStealthButton = new Rect();
	Rect cachedWeaponSwitcherButton = new Rect();
	Rect cachedWeaponSwitcherIcon = new Rect();
	Rect cachedAdrenalineButton = new Rect();
	/// <summary>
	/// Cooldown in seconds before stealth can be toggled again; set to 0.75 on each toggle and
	/// counted down at the end of LateUpdate.
	/// </summary>
	public float stealthDelay;
	public Texture2D stealthDisabled;
	public Texture2D stealthEnabled;
	/// <summary>
	/// Per-frame input state. Every flag is cleared whenever LateUpdate blocks input or begins
	/// reading touches, and is set true only while a qualifying touch is on the button, so readers
	/// see held state rather than a single press event.
	/// </summary>
	public static bool attack;
	public static bool jump;
	public static bool roll;
	public static bool stealth;
	public static bool ability;
	public static bool adrenaline;
	public static bool weaponSwitcher;
	/// <summary>
	/// Static copies of the final button insets, written at the end of LoadButtons and again in
	/// Start.
	/// </summary>
	public static Rect attackRect = new Rect();
	public static Rect jumpRect = new Rect();
	public static Rect rollRect = new Rect();
	public static Rect stealthRect = new Rect();
	public static Rect abilityRect = new Rect();
	public static Rect adrenalineRect = new Rect();
	public static Rect weaponSwitcherRect = new Rect();
	public GUITexture camRotation;
	/// <summary>
	/// Last distance measured by IsGUITextureDistanceFarEnough; camBuffer is the smallest distance
	/// in pixels it accepts while the camera moves.
	/// </summary>
	public float camDistance = 0;
	public float camBuffer = 210;
	public bool disableAbilityButton = true;
	[Header("Interaction Icons")]
	public Texture2D interactTake;
	public Texture2D interactTalk;
	public Texture2D interactKill;
	public Texture2D interactGo;
	public Texture2D interactLook;
	[Header("Attack Icons")]
	public Texture2D attackIcon;
	public Texture2D emptyIcon;
	[Header("User Preferences")]
	public int useContextualInteraction = 1;
	public int useContextualAdrenaline = 1;
	public int useContextualWeaponSwitcher = 1;
	bool hasCachedPositions = false;
	/// <summary>
	/// Seconds of remaining input block; while it is above zero no touch is read and the flags stay
	/// cleared.
	/// </summary>
	public float blockTimer = 0;

	/// <summary>
	/// Reset for each touch in LateUpdate and set when that touch belongs to the camera joystick.
	/// </summary>
	public bool joystickIsUsingThisTouch;

	/// <summary>
	/// Copies each button's pixelInset into its cached field on the first call only;
	/// hasCachedPositions turns later calls into no-ops, so the cache keeps the unscaled layout. It
	/// reads all eight GUITextures without null checks, so each must be assigned before the first
	/// call.
	/// </summary>
	public virtual void CachePositions ()
	{
		if (!hasCachedPositions)
		{
			hasCachedPositions = true;
			cachedAttackButton = attackButton.pixelInset;
			cachedRollButton = rollButton.pixelInset;
			cachedJumpButton = jumpButton.pixelInset;
			cachedAbilityButton = abilityButton.pixelInset;
			cachedStealthButton = stealthButton.pixelInset;
			cachedWeaponSwitcherButton = weaponSwitcherButton.pixelInset;
			cachedWeaponSwitcherIcon = weaponSwitcherIcon.pixelInset;
			cachedAdrenalineButton = adrenalineButton.pixelInset;
		}
	}

	/// <summary>
	/// Scales every button from its cached inset by the ratio of screen width to the 960-pixel
	/// reference. All four components, including y and height, use that same width ratio, so each
	/// button keeps its shape. Example: on a 1920-wide screen the ratio is 2, and a cached jump
	/// inset of (800, 40, 100, 100) becomes (1600, 80, 200, 200).
	/// </summary>
	public virtual void FixResolution ()
	{
		// Must run before any inset is overwritten below, so the cache holds the designer values
		// rather than already scaled ones.
		CachePositions();
		float orgWidth = 960.0f;
		float orgHeight = 640.0f;
		float width = (float)Screen.width / orgWidth;
		float height = (float)Screen.height / orgHeight;
		// Each block rebuilds the inset four times, replacing one component per step, because Rect
		// is a struct returned by value and its fields cannot be assigned through the property.
		if (jumpButton != null)
		{
			float x = cachedJumpButton.x * width;
			Rect jumpTempRect = jumpButton.pixelInset;
			jumpButton.pixelInset = jumpTempRect = new Rect(x, jumpTempRect.y, jumpTempRect.width, jumpTempRect.height);
			float y = cachedJumpButton.y * width;
			jumpTempRect = jumpButton.pixelInset;
			jumpButton.pixelInset = jumpTempRect = new Rect(jumpTempRect.x, y, jumpTempRect.width, jumpTempRect.height);
			float w = cachedJumpButton.width * width;
			jumpTempRect = jumpButton.pixelInset;
			jumpButton.pixelInset = jumpTempRect = new Rect(jumpTempRect.x, jumpTempRect.y, w, jumpTempRect.height);
			float h = cachedJumpButton.height * width;
			jumpTempRect = jumpButton.pixelInset;
			jumpButton.pixelInset = jumpTempRect = new Rect(jumpTempRect.x, jumpTempRect.y, jumpTempRect.width, h);
		}
		if (rollButton != null)
		{
			float x = cachedRollButton.x * width;
			Rect rollTempRect = rollButton.pixelInset;
			rollButton.pixelInset = rollTempRect = new Rect(x, rollTempRect.y, rollTempRect.width, rollTempRect.height);
			float y = cachedRollButton.y * width;
			rollTempRect = rollButton.pixelInset;
			rollButton.pixelInset = rollTempRect = new Rect(rollTempRect.x, y, rollTempRect.width, rollTempRect.height);
			float w = cachedRollButton.width * width;
			rollTempRect = rollButton.pixelInset;
			rollButton.pixelInset = rollTempRect = new Rect(rollTempRect.x, rollTempRect.y, w, rollTempRect.height);
			float h = cachedRollButton.height * width;
			rollTempRect = rollButton.pixelInset;
			rollButton.pixelInset = rollTempRect = new Rect(rollTempRect.x, rollTempRect.y, rollTempRect.width, h);
		}
		if (stealthButton != null)
		{
			float x = cachedStealthButton.x * width;
			Rect stealthTempRect = stealthButton.pixelInset;
			stealthButton.pixelInset = stealthTempRect = new Rect(x, stealthTempRect.y, stealthTempRect.width, stealthTempRect.height);
			float y = cachedStealthButton.y * width;
			stealthTempRect = stealthButton.pixelInset;
			stealthButton.pixelInset = stealthTempRect = new Rect(stealthTempRect.x, y, stealthTempRect.width, stealthTempRect.height);
			float w = cachedStealthButton.width * width;
			stealthTempRect = stealthButton.pixelInset;
			stealthButton.pixelInset = stealthTempRect = new Rect(stealthTempRect.x, stealthTempRect.y, w, stealthTempRect.height);
			float h = cachedStealthButton.height * width;
			stealthTempRect = stealthButton.pixelInset;
			stealthButton.pixelInset = stealthTempRect = new Rect(stealthTempRect.x, stealthTempRect.y, stealthTempRect.width, h);
		}
		if (abilityButton != null)
		{
			float x = cachedAbilityButton.x * width;
			Rect abilityTempRect = abilityButton.pixelInset;
			abilityButton.pixelInset = abilityTempRect = new Rect(x, abilityTempRect.y, abilityTempRect.width, abilityTempRect.height);
			float y = cachedAbilityButton.y * width;
			abilityTempRect = abilityButton.pixelInset;
			abilityButton.pixelInset = abilityTempRect = new Rect(abilityTempRect.x, y, abilityTempRect.width, abilityTempRect.height);
			float w = cachedAbilityButton.width * width;
			abilityTempRect = abilityButton.pixelInset;
			abilityButton.pixelInset = abilityTempRect = new Rect(abilityTempRect.x, abilityTempRect.y, w, abilityTempRect.height);
			float h = cachedAbilityButton.height * width;
			abilityTempRect = abilityButton.pixelInset;
			abilityButton.pixelInset = abilityTempRect = new Rect(abilityTempRect.x, abilityTempRect.y, abilityTempRect.width, h);
		}
		if (adrenalineButton != null)
		{
			float x = cachedAdrenalineButton.x * width;
			Rect adrenalineTempRect = adrenalineButton.pixelInset;
			adrenalineButton.pixelInset = adrenalineTempRect = new Rect(x, adrenalineTempRect.y, adrenalineTempRect.width, adrenalineTempRect.height);
			float y = cachedAdrenalineButton.y * width;
			adrenalineTempRect = adrenalineButton.pixelInset;
			adrenalineButton.pixelInset = adrenalineTempRect = new Rect(adrenalineTempRect.x, y, adrenalineTempRect.width, adrenalineTempRect.height);
			float w = cachedAdrenalineButton.width * width;
			adrenalineTempRect = adrenalineButton.pixelInset;
			adrenalineButton.pixelInset = adrenalineTempRect = new Rect(adrenalineTempRect.x, adrenalineTempRect.y, w, adrenalineTempRect.height);
			float h = cachedAdrenalineButton.height * width;
			adrenalineTempRect = adrenalineButton.pixelInset;
			adrenalineButton.pixelInset = adrenalineTempRect = new Rect(adrenalineTempRect.x, adrenalineTempRect.y, adrenalineTempRect.width, h);
		}
		if (weaponSwitcherButton != null)
		{
			float x = cachedWeaponSwitcherButton.x * width;
			Rect weaponTempRect = weaponSwitcherButton.pixelInset;
			weaponSwitcherButton.pixelInset = weaponTempRect = new Rect(x, weaponTempRect.y, weaponTempRect.width, weaponTempRect.height);
			float y = cachedWeaponSwitcherButton.y * width;
			weaponTempRect = weaponSwitcherButton.pixelInset;
			weaponSwitcherButton.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, y, weaponTempRect.width, weaponTempRect.height);
			float w = cachedWeaponSwitcherButton.width * width;
			weaponTempRect = weaponSwitcherButton.pixelInset;
			weaponSwitcherButton.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, weaponTempRect.y, w, weaponTempRect.height);
			float h = cachedWeaponSwitcherButton.height * width;
			weaponTempRect = weaponSwitcherButton.pixelInset;
			weaponSwitcherButton.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, weaponTempRect.y, weaponTempRect.width, h);
		}
		// The icon is scaled from its own cached inset by the same ratio; LoadButtons later
		// resizes it again and centres it on the switcher button.
		if (weaponSwitcherIcon != null)
		{
			float x = cachedWeaponSwitcherIcon.x * width;
			Rect weaponTempRect = weaponSwitcherIcon.pixelInset;
			weaponSwitcherIcon.pixelInset = weaponTempRect = new Rect(x, weaponTempRect.y, weaponTempRect.width, weaponTempRect.height);
			float y = cachedWeaponSwitcherIcon.y * width;
			weaponTempRect = weaponSwitcherIcon.pixelInset;
			weaponSwitcherIcon.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, y, weaponTempRect.width, weaponTempRect.height);
			float w = cachedWeaponSwitcherIcon.width * width;
			weaponTempRect = weaponSwitcherIcon.pixelInset;
			weaponSwitcherIcon.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, weaponTempRect.y, w, weaponTempRect.height);
			float h = cachedWeaponSwitcherIcon.height * width;
			weaponTempRect = weaponSwitcherIcon.pixelInset;
			weaponSwitcherIcon.pixelInset = weaponTempRect = new Rect(weaponTempRect.x, weaponTempRect.y, weaponTempRect.width, h);
		}
		if (attackButton != null)
		{
			float x = cachedAttackButton.x * width;
			Rect attackTempRect = attackButton.pixelInset;
			attackButton.pixelInset = attackTempRect = new Rect(x, attackTempRect.y, attackTempRect.width, attackTempRect.height);
			float y = cachedAttackButton.y * width;
			attackTempRect = attackButton.pixelInset;
			attackButton.pixelInset = attackTempRect = new Rect(attackTempRect.x, y, attackTempRect.width, attackTempRect.height);
			float w = cachedAttackButton.width * width;
			attackTempRect = attackButton.pixelInset;
			attackButton.pixelInset = attackTempRect = new Rect(attackTempRect.x, attackTempRect.y, w, attackTempRect.height);
			float h = cachedAttackButton.height * width;
			attackTempRect = attackButton.pixelInset;
			attackButton.pixelInset = attackTempRect = new Rect(attackTempRect.x, attackTempRect.y, attackTempRect.width, h);
		}
	}

	/// <summary>
	/// Replaces each button's inset with the rect UserButtonCustomizer.LoadRect returns for its
	/// key, passing the current inset along. It then refits the weapon switcher icon to the loaded
	/// switcher button and publishes every inset to the static rects. It divides by the cached
	/// switcher width and height, so CachePositions must already have run on a switcher with
	/// nonzero size; Start ensures this by calling FixResolution first.
	/// </summary>
	public virtual void LoadButtons ()
	{
		Debug.Log("USER BUTTON CUSTOMIZER: Load() - Loading Button Rects ...");
		attackButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_ATTACK", attackButton.pixelInset);
		rollButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_ROLL", rollButton.pixelInset);
		jumpButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_JUMP", jumpButton.pixelInset);
		abilityButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_ABILITY", abilityButton.pixelInset);
		stealthButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_STEALTH", stealthButton.pixelInset);
		adrenalineButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_ADRENALINE", adrenalineButton.pixelInset);
		weaponSwitcherButton.pixelInset = UserButtonCustomizer.LoadRect("USER_TOUCHBUTTON_WEAPONSWITCHER", weaponSwitcherButton.pixelInset);
		// The icon keeps its designer proportion to the button. Example: with a cached button
		// width of 100, a cached icon width of 60 and a loaded button width of 200, the icon width
		// is 200 / 100 * 60 = 120.
		float w = weaponSwitcherButton.pixelInset.width / cachedWeaponSwitcherButton.width * cachedWeaponSwitcherIcon.width;
		Rect weaponIconRect = weaponSwitcherIcon.pixelInset;
		weaponSwitcherIcon.pixelInset = weaponIconRect = new Rect(weaponIconRect.x, weaponIconRect.y, w, weaponIconRect.height);
		float h = weaponSwitcherButton.pixelInset.height / cachedWeaponSwitcherButton.height * cachedWeaponSwitcherIcon.height;
		weaponIconRect = weaponSwitcherIcon.pixelInset;
		weaponSwitcherIcon.pixelInset = weaponIconRect = new Rect(weaponIconRect.x, weaponIconRect.y, weaponIconRect.width, h);
		// Centres the icon inside the button. With the button at x 500 and width 200 and an icon
		// width of 120, x = 500 + (200 - 120) * 0.5 = 540. The size must be set first because this
		// step reads the new icon width.
		float x = weaponSwitcherButton.pixelInset.x + (weaponSwitcherButton.pixelInset.width - weaponSwitcherIcon.pixelInset.width) * 0.5f;
		weaponIconRect = weaponSwitcherIcon.pixelInset;
		weaponSwitcherIcon.pixelInset = weaponIconRect = new Rect(x, weaponIconRect.y, weaponIconRect.width, weaponIconRect.height);
		float y = weaponSwitcherButton.pixelInset.y + (weaponSwitcherButton.pixelInset.height - weaponSwitcherIcon.pixelInset.height) * 0.5f;
		weaponIconRect = weaponSwitcherIcon.pixelInset;
		weaponSwitcherIcon.pixelInset = weaponIconRect = new Rect(weaponIconRect.x, y, weaponIconRect.width, weaponIconRect.height);
		// LateUpdate tests touches against pixelInset directly; these statics expose the same
		// rects to other code.
		attackRect = attackButton.pixelInset;
		jumpRect = jumpButton.pixelInset;
		rollRect = rollButton.pixelInset;
		stealthRect = stealthButton.pixelInset;
		abilityRect = abilityButton.pixelInset;
		adrenalineRect = adrenalineButton.pixelInset;
		weaponSwitcherRect = weaponSwitcherButton.pixelInset;
	}

	/// <summary>
	/// Runs before Start, so com is set before any layout work happens.
	/// </summary>
	public virtual void Awake ()
	{
		com = this;
	}

	/// <summary>
	/// Order matters: preferences first, then the scaled layout, then the user layout on top of it,
	/// because LoadButtons relies on the cache that FixResolution fills.
	/// </summary>
	public virtual void Start ()
	{
		// A saved preference replaces the inspector default only when its key exists.
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_INTERACTION"))
			useContextualInteraction = PlayerPrefs.GetInt("USER_CONTEXTUAL_INTERACTION");
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_ADRENALINE"))
			useContextualAdrenaline = PlayerPrefs.GetInt("USER_CONTEXTUAL_ADRENALINE");
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_WEAPONSWITCHER"))
			useContextualWeaponSwitcher = PlayerPrefs.GetInt("USER_CONTEXTUAL_WEAPONSWITCHER");
		// Looks the player up by name; if the object or its PlayerAnimations is missing, pa stays
		// null.
		if (GameObject.Find("Player") != null && GameObject.Find("Player").GetComponent(typeof(PlayerAnimations)) != null)
		{
			pa = (PlayerAnimations)GameObject.Find("Player").GetComponent(typeof(PlayerAnimations));
		}
		FixResolution();
		LoadButtons();
		// Repeats the publication already done at the end of LoadButtons.
		attackRect = attackButton.pixelInset;
		jumpRect = jumpButton.pixelInset;
		rollRect = rollButton.pixelInset;
		stealthRect = stealthButton.pixelInset;
		abilityRect = abilityButton.pixelInset;
		adrenalineRect = adrenalineButton.pixelInset;
		weaponSwitcherRect = weaponSwitcherButton.pixelInset;
		// Starts all seven buttons fully transparent, and LateUpdate fades them in. Touches are
		// ignored until a button's alpha rises above 0.3. The switcher icon is left out here
		// because LateUpdate copies its alpha from the switcher button every frame.
		int a = 0;
		Color c = jumpButton.color;
		jumpButton.color = c = new Color (c.r, c.g, c.b, a);
		int b = 0;
		c = rollButton.color;
		rollButton.color = c = new Color (c.r, c.g, c.b, b);
		int x = 0;
		c = attackButton.color;
		attackButton.color = c = new Color (c.r, c.g, c.b, x);
		int y = 0;
		c = stealthButton.color;
		stealthButton.color = c = new Color (c.r, c.g, c.b, y);
		int z = 0;
		c = abilityButton.color;
		abilityButton.color = c = new Color (c.r, c.g, c.b, z);
		int w = 0;
		c = adrenalineButton.color;
		adrenalineButton.color = c = new Color(c.r, c.g, c.b, w);
		int v = 0;
		c = weaponSwitcherButton.color;
		weaponSwitcherButton.color = c = new Color(c.r, c.g, c.b, v);
		// In the mobile build all seven buttons and the switcher icon have their GUITexture
		// disabled; LateUpdate does not read enabled, so its alpha and touch logic run the same
		// either way.
		if (Engine.build == ENGINEBUILD.MOBILE_BUILD)
		{
			attackButton.enabled = false;
			jumpButton.enabled = false;
			rollButton.enabled = false;
			stealthButton.enabled = false;
			abilityButton.enabled = false;
			adrenalineButton.enabled = false;
			weaponSwitcherButton.enabled = false;
			weaponSwitcherIcon.enabled = false;
		}
	}

	/// <summary>
	/// Works in three stages each frame: the input block and touch reading, then alpha fading
	/// driven by the attack button, then icon selection for the attack, switcher, ability and
	/// stealth buttons.
	/// </summary>
	public virtual void LateUpdate ()
	{
		// tmp is always true, so comparisons against it are plain truth tests.
		bool tmp = true;
		// An open mission thread UI, DialogUI.ended being false, a dead player or a pause resets
		// the block to half a second and clears every flag, so fingers still down when a menu
		// closes are ignored for 0.5 s afterwards.
		if (typeof(MissionThreadUI) != null && MissionThreadUI.showing || (typeof(DialogUI) != null && !DialogUI.ended) || PlayerController.dead || MainUI.paused)
		{
			blockTimer = 0.5f;
			attack = false;
			jump = false;
			roll = false;
			stealth = false;
			ability = false;
			adrenaline = false;
			weaponSwitcher = false;
		}
		else if (!(blockTimer <= 0))
			blockTimer -= Time.deltaTime;
		// With the block expired, the flags are rebuilt from scratch every frame.
		if (!(blockTimer > 0))
		{
			attack = false;
			jump = false;
			roll = false;
			stealth = false;
			ability = false;
			adrenaline = false;
			weaponSwitcher = false;
			if (Input.touchCount > 0)
			{
				// Each touch is matched against the buttons in a fixed order: attack, jump, roll,
				// ability, adrenaline, weapon switcher, stealth. The first button that takes the
				// touch ends its checks through continue, so one finger triggers at most one
				// button.
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					joystickIsUsingThisTouch = false;
					// A touch owned by the camera joystick ends the whole loop with break, so
					// touches listed after it are not checked this frame.
					if (Joystick.cameraJoystick != null && (touch.fingerId == Joystick.cameraJoystick.lastFingerId))
						joystickIsUsingThisTouch = true;
					if (joystickIsUsingThisTouch)
					{
						break;
					}
					// A button accepts a touch only when its alpha is above 0.3, the scene's
					// control setup allows it or there is no Scene.comp, the camera is not being
					// moved, and the touch lies inside its inset. The touch must also pass the
					// distance check and not be in the Canceled or Ended phase.
					if (!(attackButton.color.a <= 0.3f))
					if (Scene.comp == null || (Scene.comp != null && Scene.comp.controlSetup.canAttack))
					if (!Joystick.movingCamera)
					if (attackButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, attackButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
					{
						attack = true;
						continue;
					}
					if (!(jumpButton.color.a <= 0.3f))
					if (!Joystick.movingCamera)
					if (jumpButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, jumpButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
					{
						// Jump and roll exclude each other; with one touch on each, the one later
						// in the touch list decides which flag stays set.
						jump = true;
						roll = false;
						continue;
					}
					if (!(rollButton.color.a <= 0.3f))
					if (Scene.comp == null || (Scene.comp != null && Scene.comp.controlSetup.canRoll))
					if (!Joystick.movingCamera)
					if (rollButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, rollButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
					{
						jump = false;
						roll = true;
						continue;
					}
					// The three contextual buttons are checked only when their preference is
					// nonzero; otherwise the nested ifs fall through to the next button.
					if (useContextualInteraction != 0)
						if (!(abilityButton.color.a <= 0.3f))
						if (Scene.comp == null || (Scene.comp != null && Scene.comp.controlSetup.canAbility))
						if (!Joystick.movingCamera)
						if (abilityButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, abilityButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
						{
							ability = true;
							continue;
						}
					if (useContextualAdrenaline != 0)
						if (!(adrenalineButton.color.a <= 0.3f) && !(Adrenaline.blockTimer > 0))
						if (Scene.comp == null || (Scene.comp != null && Scene.comp.controlSetup.canAdrenaline))
						if (!Joystick.movingCamera)
						if (adrenalineButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, adrenalineButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
						{
							adrenaline = true;
							// Besides raising the flag, Adrenaline.Activate is called here
							// directly, on every frame the touch qualifies.
							if (typeof(Adrenaline) != null)
							Adrenaline.Activate();
							continue;
						}
					if (useContextualWeaponSwitcher != 0)
						if (!(weaponSwitcherButton.color.a <= 0.3f))
						if (Scene.comp == null || (Scene.comp != null && Scene.comp.controlSetup.canWeaponSwitch))
						if (!Joystick.movingCamera)
						if (weaponSwitcherButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, weaponSwitcherButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
						{
							weaponSwitcher = true;
							continue;
						}
					if (!(stealthButton.color.a <= 0.3f))
					if (JoysticksAndButtons.com == null || JoysticksAndButtons.com.settings.canStealth)
					if (!Joystick.movingCamera)
					if (stealthButton.pixelInset.Contains(touch.position) && IsGUITextureDistanceFarEnough (camRotation, stealthButton) && touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
					{
						stealth = true;
						// Toggles pa.stealth, then sets a 0.75 s cooldown so a held finger flips
						// it once rather than every frame. While the cooldown runs, the flag is
						// still raised but nothing toggles. Player-condition achievements are
						// re-evaluated after each toggle.
						if (pa != null && !(stealthDelay > 0))
							if (pa.stealth)
							{
								pa.stealth = false;
								stealthDelay = 0.75f;
								if (GlobalAchievements.com != null) GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic ();
							}
							else
							{
								pa.stealth = true;
								stealthDelay = 0.75f;
								if (GlobalAchievements.com != null) GlobalAchievements.ProcessAchievementsOnlyUsePlayerConditionsLogic ();
							}
					}
				}
			}
		}
		// The attack button fades in at one alpha unit per second, up to 0.5, when the dialog
		// status is ENDED, no mission thread UI is showing and FMV.comp is null or FMV.playing is
		// false; otherwise it fades out at the same rate. Example: from 0 it passes 0.3 and starts
		// taking touches after about 0.3 s, and reaches 0.5 after about 0.5 s.
		if ((typeof(DialogUI) == null ||
			(typeof(DialogUI) != null && DialogUI.status == DUISTATUS.ENDED)) &&
			(typeof(MissionThreadUI) == null || (typeof(MissionThreadUI) != null && !MissionThreadUI.showing)) &&
			(FMV.comp == null || !FMV.playing))
				{
					if (!(attackButton.color.a >= 0.5f))
					{
						float a = attackButton.color.a + Time.deltaTime;
						Color c = attackButton.color;
						attackButton.color = c = new Color (c.r, c.g, c.b, a);
					}
					// Clamps any overshoot from the step above back to exactly 0.5.
					if (!(attackButton.color.a <= 0.5f))
					{
						float a = 0.5f;
						Color c = attackButton.color;
						attackButton.color = c = new Color (c.r, c.g, c.b, a);
					}
				}
				else
				{
					// Fading out stops once alpha is at or below zero; the last step can leave it
					// slightly below zero.
					if (!(attackButton.color.a <= 0))
					{
						float a = attackButton.color.a - Time.deltaTime;
						Color c = attackButton.color;
						attackButton.color = c = new Color (c.r, c.g, c.b, a);
					}
				}
		// Shows attackIcon when attacking is allowed or there is no scene setup, and emptyIcon
		// when the scene forbids it; each texture is assigned only when it differs from the
		// current one.
		if (Scene.comp == null || Scene.comp.controlSetup.canAttack == tmp)
			if (attackButton.texture != attackIcon)
				attackButton.texture = attackIcon;
			if (Scene.comp != null && !Scene.comp.controlSetup.canAttack)
				if (attackButton.texture != emptyIcon)
					attackButton.texture = emptyIcon;
		// Jump and roll mirror the attack alpha exactly, so they share its fade and its 0.3 touch
		// threshold.
		float a1 = attackButton.color.a;
		Color c1 = jumpButton.color;
		jumpButton.color = c1 = new Color(c1.r, c1.g, c1.b, a1);
		float b1 = attackButton.color.a;
		c1 = rollButton.color;
		rollButton.color = c1 = new Color(c1.r, c1.g, c1.b, b1);
		// The switcher mirrors the attack alpha while its preference is on and the scene allows
		// it; otherwise it fades toward zero at one unit per second. The icon below copies the
		// switcher's alpha in either case.
		if (useContextualWeaponSwitcher != 0 && (Scene.comp == null || Scene.comp.controlSetup.canWeaponSwitch))
			{
				float c = attackButton.color.a;
				c1 = weaponSwitcherButton.color;
				weaponSwitcherButton.color = c1 = new Color(c1.r, c1.g, c1.b, c);
			}
			else
			{
				float d = Mathf.MoveTowards(weaponSwitcherButton.color.a, 0, Time.deltaTime);
				c1 = weaponSwitcherButton.color;
				weaponSwitcherButton.color = c1 = new Color(c1.r, c1.g, c1.b, d);
			}
		float f = weaponSwitcherButton.color.a;
		c1 = weaponSwitcherIcon.color;
		weaponSwitcherIcon.color = c1 = new Color(c1.r, c1.g, c1.b, f);
		// The icon shows MainUI's melee texture when MainUI.useMelee is true and the ranged
		// texture when it is false; nothing changes while MainUI.mui is null.
		if (MainUI.mui != null && MainUI.useMelee == tmp && weaponSwitcherIcon.texture != MainUI.mui.melee)
			weaponSwitcherIcon.texture = MainUI.mui.melee;
		else if (MainUI.mui != null && MainUI.useMelee == false && weaponSwitcherIcon.texture != MainUI.mui.ranged)
			weaponSwitcherIcon.texture = MainUI.mui.ranged;
		// The ability button doubles as the interaction button. It fades toward 0.4 while an
		// interaction is available and the preference is on, and toward 0 otherwise. Its icon
		// follows the current interaction's kind: TAKE and USE share one icon, and any other kind
		// uses the look icon. With no current interaction the texture is left as it is.
		if (useContextualInteraction != 0 && Interaction.canInteract == tmp)
		{
			float d = Mathf.MoveTowards(abilityButton.color.a, 0.4f, Time.deltaTime);
			c1 = abilityButton.color;
			abilityButton.color = c1 = new Color(c1.r, c1.g, c1.b, d);
			if (Interaction.current != null && Interaction.current.localizedInteraction == LOCALIZED_INTERACTIONS.TALK)
				abilityButton.texture = interactTalk;
			else if (Interaction.current != null && (Interaction.current.localizedInteraction == LOCALIZED_INTERACTIONS.TAKE || Interaction.current.localizedInteraction == LOCALIZED_INTERACTIONS.USE))
				abilityButton.texture = interactTake;
			else if (Interaction.current != null && Interaction.current.localizedInteraction == LOCALIZED_INTERACTIONS.KILL)
				abilityButton.texture = interactKill;
			else if (Interaction.current != null && Interaction.current.localizedInteraction == LOCALIZED_INTERACTIONS.GO)
				abilityButton.texture = interactGo;
			else if (Interaction.current != null)
				abilityButton.texture = interactLook;
		}
		else
		{
			float e = Mathf.MoveTowards(abilityButton.color.a, 0, Time.deltaTime);
			c1 = abilityButton.color;
			abilityButton.color = c1 = new Color(c1.r, c1.g, c1.b, e);		
		}
		// Adrenaline fades toward 0.4 only when every condition holds. The preference and the
		// scene must allow it, the attack button must be visible at all, MainUI's dialogFade must
		// have reached 1, and no adrenaline effect or adrenaline block may be running. The player
		// must also have adrenaline above zero. If any condition fails, the button fades toward 0.
		if (useContextualAdrenaline != 0 && (Scene.comp == null || Scene.comp.controlSetup.canAdrenaline) &&
			!(attackButton.color.a <= 0) && MainUI.mui != null && !(MainUI.mui.dialogFade < 1) && !(Adrenaline.duration > 0) && Adrenaline.pc != null && Adrenaline.pc.stats.adrenaline > 0 && !(Adrenaline.blockTimer > 0))
				{
					float d = Mathf.MoveTowards(adrenalineButton.color.a, 0.4f, Time.deltaTime);
					c1 = adrenalineButton.color;
					adrenalineButton.color = c1 = new Color(c1.r, c1.g, c1.b, d); 
				}
				else
				{
					float d = Mathf.MoveTowards(adrenalineButton.color.a, 0, Time.deltaTime);
					c1 = adrenalineButton.color;
					adrenalineButton.color = c1 = new Color(c1.r, c1.g, c1.b, d);
				}
		// Stealth mirrors the attack alpha, and its texture shows whether pa.stealth is currently
		// on.
		float a2 = attackButton.color.a;
		c1 = stealthButton.color;
		stealthButton.color = c1 = new Color(c1.r, c1.g, c1.b, a2);
		if (pa != null)
		{
			if (!pa.stealth)
			{
				if (stealthButton.texture != stealthDisabled)
				{
					stealthButton.texture = stealthDisabled;
				}
			}
			else if (pa.stealth == tmp)
			{
				if (stealthButton.texture != stealthEnabled)
				{
					stealthButton.texture = stealthEnabled;
				}
			}
		}
		// Counts the toggle cooldown down once per frame; a value slightly below zero still counts
		// as ready.
		if (!(stealthDelay <= 0))
			stealthDelay -= Time.deltaTime;
	}

	/// <summary>
	/// Returns false only while the camera joystick is moving and the bottom-left corners of the
	/// two insets are closer than camBuffer; otherwise, including when either argument is null, it
	/// returns true. Example: corners at (100, 100) and (250, 200) are about 180 pixels apart,
	/// below the default 210, so the result is false. The measured distance is also stored in
	/// camDistance.
	/// </summary>
	public virtual bool IsGUITextureDistanceFarEnough (GUITexture a, GUITexture b)
	{
		if (a != null && b != null && typeof(Joystick) != null && Joystick.movingCamera)
		{
			camDistance = Vector2.Distance(new Vector2(a.pixelInset.x, a.pixelInset.y), new Vector2(b.pixelInset.x, b.pixelInset.y));
			if (camDistance < camBuffer)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Saves the interaction preference and applies it at once; any nonzero value enables the
	/// ability button's touch and fade-in. The saved value is read back in Start on the next load.
	/// </summary>
	public virtual void ShowContextualInteractionButton (int val)
	{
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_INTERACTION"))
			PlayerPrefs.DeleteKey("USER_CONTEXTUAL_INTERACTION");
		PlayerPrefs.SetInt("USER_CONTEXTUAL_INTERACTION", val);
		useContextualInteraction = val;
	}

	/// <summary>
	/// Same pattern for the adrenaline preference: the value is saved, used from this frame on, and
	/// reloaded in Start.
	/// </summary>
	public virtual void ShowContextualAdrenalineButton (int val)
	{
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_ADRENALINE"))
			PlayerPrefs.DeleteKey("USER_CONTEXTUAL_ADRENALINE");
		PlayerPrefs.SetInt("USER_CONTEXTUAL_ADRENALINE", val);
		useContextualAdrenaline = val;
	}

	/// <summary>
	/// Same pattern for the weapon switcher preference; zero makes the switcher ignore touches and
	/// fade out, taking its icon with it.
	/// </summary>
	public virtual void ShowContextualWeaponSwitcherButton (int val)
	{
		if (PlayerPrefs.HasKey("USER_CONTEXTUAL_WEAPONSWITCHER"))
			PlayerPrefs.DeleteKey("USER_CONTEXTUAL_WEAPONSWITCHER");
		PlayerPrefs.SetInt("USER_CONTEXTUAL_WEAPONSWITCHER", val);
		useContextualWeaponSwitcher = val;
	}
}
