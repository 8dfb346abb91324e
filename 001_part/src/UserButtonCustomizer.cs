/*
 * Lets the player drag and resize a set of on-screen touch buttons, then store where they are.
 * Start gathers the seven draggable button textures, scales every layout rect from a
 * 960-pixel-wide reference through FixResolution, and lays any saved rects from PlayerPrefs over
 * them. It also hides the grow and shrink controls and switches off the in-game touch buttons and
 * MainUI. Each Update either resizes the selected button through PlaceScalingButtons or moves it
 * with the first touch, tints buttons by selection and overlap, keeps them inside the background,
 * and lets the save control be pressed only while no overlap is flagged. Save writes each rect as
 * a pipe-separated string and then calls Exit, which brings back the game UI and destroys this
 * object.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


[System.Serializable]
public class UserButtonCustomizer : MonoBehaviour
{
	[Header("UI Buttons")]
	public Selectable save;

	[Header("GUI Textures")]
	public GUITexture attackButton;
	public GUITexture rollButton;
	public GUITexture jumpButton;
	public GUITexture abilityButton;
	public GUITexture stealthButton;
	public GUITexture weaponSwitcherButton;
	public GUITexture adrenalineButton;
	/// <summary>
	/// Only these seven textures are dragged, tinted and checked for overlap; grow, shrink, black
	/// and background are left out of that work.
	/// </summary>
	GUITexture[] theGUITextures;

	[Header("Icons And Backgrounds")]
	public GUITexture growButton;
	public GUITexture shrinkButton;
	public GUITexture black;
	public GUITexture background;

	/// <summary>
	/// These hold the inspector-set insets in 960-wide layout units, recorded once by
	/// CachePositions. FixResolution always scales from them rather than from the live insets, so
	/// calling it more than once never compounds the scaling. UseDefaults restores the buttons from
	/// them.
	/// </summary>
	Rect cachedAttackButton = new Rect();
	Rect cachedRollButton = new Rect();
	Rect cachedJumpButton = new Rect();
	Rect cachedAbilityButton = new Rect();
	Rect cachedStealthButton = new Rect();
	Rect cachedWeaponSwitcherButton = new Rect();
	Rect cachedAdrenalineButton = new Rect();
	Rect cachedBackground = new Rect();

	Rect cachedGrowButton = new Rect();
	Rect cachedShrinkButton = new Rect();

	[Header("Selections")]
	public GUITexture selected;
	public Rect originalPosition = new Rect();

	/// <summary>
	/// The offset between the button corner and the finger, taken when the touch begins and added
	/// back while it moves, so the button keeps its grab point. Example: inset x 100 with a touch
	/// at x 130 gives -30; when the finger reaches x 200 the button moves to x 170.
	/// </summary>
	public float touchOffsetX;
	public float touchOffsetY;

	/// <summary>
	/// Cleared and recomputed only in the drag branch of Update, so it keeps its last value on
	/// frames with no touch. It decides whether the save control is interactable and whether Save
	/// does anything. UseDefaults clears it.
	/// </summary>
	public bool overlapsExist;

	/// <summary>
	/// FixResolution overwrites both with values scaled by screen width. Example: a 1920-wide
	/// screen gives 64 and 256.
	/// </summary>
	public int minimumSize = 32;
	public int maximumSize = 128;

	bool hasCachedPositions = false;

	/// <summary>
	/// Based on realtimeSinceStartup, so the fade speed of the grow and shrink controls does not
	/// depend on Time.timeScale.
	/// </summary>
	float lastTime;
	public float guiDeltaTime;

	public virtual void Start ()
	{
		theGUITextures = new GUITexture[]
		{
			attackButton,
			rollButton,
			jumpButton,
			abilityButton,
			stealthButton,
			weaponSwitcherButton,
			adrenalineButton,
		};

		// Must run before Load. CachePositions inside it records the inspector rects as the
		// defaults before saved values replace them, which is what lets UseDefaults return to the
		// designed layout.
		FixResolution ();

		Load ();

		// Both resize controls start fully transparent. PlaceScalingButtons fades them in once a
		// button is selected.
		Color growColor = growButton.color;
		growColor.a = 0;
		growButton.color = growColor;
		Color shrinkColor = shrinkButton.color;
		shrinkColor.a = 0;
		shrinkButton.color = shrinkColor;

		// Switch off the touch buttons, if they exist.
		if (TouchButtons.com != null)
		{
			TouchButtons.com.gameObject.SetActive(false);
		}

		// Switch off the MainUI component.
		if (MainUI.mui != null)
		{
			MainUI.mui.enabled = false;
		}
	}

	public virtual void Exit ()
	{
		Debug.Log("USER BUTTON CUSTOMIZER: Exit() ...");

		if (TouchButtons.com != null)
		{
			TouchButtons.com.gameObject.SetActive(true);
			// Called after the object is reactivated, so the game buttons pick up the newly saved
			// layout.
			TouchButtons.com.LoadButtons();
		}

		if (MainUI.mui != null)
		{
			MainUI.mui.enabled = true;
		}

		if (MainUI.mui != null) MainUI.mui.PlayClip(MainUI.mui.buttonClick);
		Destroy (gameObject);
	}

	public virtual void CachePositions ()
	{
		// Only the first call records anything. Later calls do nothing, so the cache keeps the
		// unscaled originals even after FixResolution has rewritten the insets.
		if (!hasCachedPositions)
		{
			hasCachedPositions = true;

			cachedAttackButton = attackButton.pixelInset;
			cachedRollButton = rollButton.pixelInset;
			cachedJumpButton = jumpButton.pixelInset;
			cachedAbilityButton = abilityButton.pixelInset;
			cachedStealthButton = stealthButton.pixelInset;
			cachedWeaponSwitcherButton = weaponSwitcherButton.pixelInset;
			cachedAdrenalineButton = adrenalineButton.pixelInset;

			cachedGrowButton = growButton.pixelInset;
			cachedShrinkButton = shrinkButton.pixelInset;

			cachedBackground = background.pixelInset;
		}
	}

	public virtual void FixResolution ()
	{
		CachePositions ();

		// A single factor taken from the width is applied to x, y, width and height, which keeps
		// every shape's aspect. Example: on a 1280-wide screen multX is about 1.333, so a cached
		// 96x96 button at (800, 40) becomes about 128x128 at (1066.7, 53.3).
		float multX = Screen.width / 960f;

		minimumSize = (int)(32 * multX);
		maximumSize = (int)(128 * multX);

		if (background != null)
		{
			Rect backgroundInset = background.pixelInset;
			backgroundInset.x = cachedBackground.x * multX;
			backgroundInset.y = cachedBackground.y * multX;
			backgroundInset.width = cachedBackground.width * multX;
			backgroundInset.height = cachedBackground.height * multX;
			background.pixelInset = backgroundInset;
		}

		// Offset by -2 and made twice the screen size, so the cover fills the whole screen
		// whatever its aspect.
		Rect blackInset = black.pixelInset;
		blackInset.x = -2;
		blackInset.y = -2;
		blackInset.width = Screen.width * 2;
		blackInset.height = Screen.height * 2;
		black.pixelInset = blackInset;

		if (jumpButton != null)
		{
			Rect jumpInset = jumpButton.pixelInset;
			jumpInset.x = cachedJumpButton.x * multX;
			jumpInset.y = cachedJumpButton.y * multX;
			jumpInset.width = cachedJumpButton.width * multX;
			jumpInset.height = cachedJumpButton.height * multX;
			jumpButton.pixelInset = jumpInset;
		}

		if (rollButton != null)
		{
			Rect rollInset = rollButton.pixelInset;
			rollInset.x = cachedRollButton.x * multX;
			rollInset.y = cachedRollButton.y * multX;
			rollInset.width = cachedRollButton.width * multX;
			rollInset.height = cachedRollButton.height * multX;
			rollButton.pixelInset = rollInset;
		}

		if (stealthButton != null)
		{
			Rect stealthInset = stealthButton.pixelInset;
			stealthInset.x = cachedStealthButton.x * multX;
			stealthInset.y = cachedStealthButton.y * multX;
			stealthInset.width = cachedStealthButton.width * multX;
			stealthInset.height = cachedStealthButton.height * multX;
			stealthButton.pixelInset = stealthInset;
		}

		if (abilityButton != null)
		{
			Rect abilityInset = abilityButton.pixelInset;
			abilityInset.x = cachedAbilityButton.x * multX;
			abilityInset.y = cachedAbilityButton.y * multX;
			abilityInset.width = cachedAbilityButton.width * multX;
			abilityInset.height = cachedAbilityButton.height * multX;
			abilityButton.pixelInset = abilityInset;
		}

		if (adrenalineButton != null)
		{
			Rect adrenalineInset = adrenalineButton.pixelInset;
			adrenalineInset.x = cachedAdrenalineButton.x * multX;
			adrenalineInset.y = cachedAdrenalineButton.y * multX;
			adrenalineInset.width = cachedAdrenalineButton.width * multX;
			adrenalineInset.height = cachedAdrenalineButton.height * multX;
			adrenalineButton.pixelInset = adrenalineInset;
		}

		if (weaponSwitcherButton != null)
		{
			Rect weaponSwitcherInset = weaponSwitcherButton.pixelInset;
			weaponSwitcherInset.x = cachedWeaponSwitcherButton.x * multX;
			weaponSwitcherInset.y = cachedWeaponSwitcherButton.y * multX;
			weaponSwitcherInset.width = cachedWeaponSwitcherButton.width * multX;
			weaponSwitcherInset.height = cachedWeaponSwitcherButton.height * multX;
			weaponSwitcherButton.pixelInset = weaponSwitcherInset;
		}

		if (attackButton != null)
		{
			Rect attackInset = attackButton.pixelInset;
			attackInset.x = cachedAttackButton.x * multX;
			attackInset.y = cachedAttackButton.y * multX;
			attackInset.width = cachedAttackButton.width * multX;
			attackInset.height = cachedAttackButton.height * multX;
			attackButton.pixelInset = attackInset;
		}

		if (growButton != null)
		{
			Rect growInset = growButton.pixelInset;
			growInset.x = cachedGrowButton.x * multX;
			growInset.y = cachedGrowButton.y * multX;
			growInset.width = cachedGrowButton.width * multX;
			growInset.height = cachedGrowButton.height * multX;
			growButton.pixelInset = growInset;
		}

		if (shrinkButton != null)
		{
			Rect shrinkInset = shrinkButton.pixelInset;
			shrinkInset.x = cachedShrinkButton.x * multX;
			shrinkInset.y = cachedShrinkButton.y * multX;
			shrinkInset.width = cachedShrinkButton.width * multX;
			shrinkInset.height = cachedShrinkButton.height * multX;
			shrinkButton.pixelInset = shrinkInset;
		}
	}

	public virtual void Update ()
	{
		guiDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;

		// A true result means a single touch is held on grow or shrink. Dragging and tinting are
		// then skipped for that frame, so holding a resize control neither moves nor reselects a
		// button.
		if (PlaceScalingButtons() == true) {}
		else if (theGUITextures != null && theGUITextures.Length>0 && Input.touchCount>0)
		{
			overlapsExist = false;

            // Only Input.touches[0] is read; other fingers are ignored.
            for (int count = 0; count < theGUITextures.Length; count++)
			{
				bool isTagged = false;

                if (theGUITextures[count] != null)
				{
					// When the touch begins over several overlapping buttons, each hit overwrites
					// the selection and offsets, so the last one in array order wins.
					if ((Input.touches[0].phase == TouchPhase.Began) && theGUITextures[count].HitTest(Input.touches[0].position))
					{
						selected = theGUITextures[count];
						isTagged = true;

						originalPosition = theGUITextures[count].pixelInset;

						touchOffsetX = theGUITextures[count].pixelInset.x - Input.touches[0].position.x;
						touchOffsetY = theGUITextures[count].pixelInset.y - Input.touches[0].position.y;
					}
					else if (Input.touches[0].phase == TouchPhase.Moved && selected == theGUITextures[count])
					{
						// Only the selected button follows a moving touch, and its new position is
						// clamped inside the background rect. Example: background x 0, width 960,
						// and a 100-wide button dragged to x 900 ends at x 860.
						Rect draggedInset = theGUITextures[count].pixelInset;
						draggedInset.x = Input.touches[0].position.x + touchOffsetX;
						draggedInset.y = Input.touches[0].position.y + touchOffsetY;

						if (draggedInset.x < background.pixelInset.x)
						{
							draggedInset.x = background.pixelInset.x;
						}

						if (draggedInset.x+draggedInset.width > background.pixelInset.x+background.pixelInset.width)
						{
							draggedInset.x = background.pixelInset.x+background.pixelInset.width-draggedInset.width;
						}

						if (draggedInset.y < background.pixelInset.y)
						{
							draggedInset.y = background.pixelInset.y;
						}

						if (draggedInset.y+draggedInset.height > background.pixelInset.y+background.pixelInset.height)
						{
							draggedInset.y = background.pixelInset.y+background.pixelInset.height-draggedInset.height;
						}

						theGUITextures[count].pixelInset = draggedInset;
					}
					else if (Input.touches[0].phase == TouchPhase.Ended)
					{
					}

					// Each button is reset to half-transparent white before the checks below. The
					// selected button turns yellow and is never flagged red by its own pass, but
					// an overlap with it is still found when the loop reaches the other button.
					theGUITextures[count].color = new Color(1.0f,1.0f,1.0f,0.5f);

					foreach (GUITexture guiTexture in theGUITextures)
					{
						if (selected != null && selected == theGUITextures[count])
						{
							theGUITextures[count].color = new Color(1.0f,1.0f,0.0f,0.5f);
						}
						else
						if (guiTexture != null && guiTexture != theGUITextures[count] && Intersect(theGUITextures[count].pixelInset,guiTexture.pixelInset) == true)
						{
							overlapsExist = true;
							theGUITextures[count].color = new Color(1.0f,0.0f,0.0f,0.5f);
							break;
						}
					}
				}
			}
		}

		// This pass runs every frame, touch or not. It pulls back any button that resizing or
		// loaded rects have pushed past the background edges. Each check builds on the corrections
		// made by the checks before it.
		if (theGUITextures != null && theGUITextures.Length>0)
		{
            for (int count2 = 0; count2 < theGUITextures.Length; count2++)
            {
                if (theGUITextures[count2] != null)
                {
                    Rect clampedInset = theGUITextures[count2].pixelInset;

                    if (clampedInset.x < background.pixelInset.x)
                    {
                        clampedInset.x = background.pixelInset.x;
                        theGUITextures[count2].pixelInset = clampedInset;
                    }

                    if (clampedInset.x + clampedInset.width > background.pixelInset.x + background.pixelInset.width)
                    {
                        clampedInset.x = background.pixelInset.x + background.pixelInset.width - clampedInset.width;
                        theGUITextures[count2].pixelInset = clampedInset;
                    }

                    if (clampedInset.y < background.pixelInset.y)
                    {
                        clampedInset.y = background.pixelInset.y;
                        theGUITextures[count2].pixelInset = clampedInset;
                    }

                    if (clampedInset.y + clampedInset.height > background.pixelInset.y + background.pixelInset.height)
                    {
                        clampedInset.y = background.pixelInset.y + background.pixelInset.height - clampedInset.height;
                        theGUITextures[count2].pixelInset = clampedInset;
                    }
                }
            }
		}

		// Deselect a button if the player selects anywhere else, except for the background or the resizing buttons
		if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
		{
			// If neither of these two things are true ...
			if (!background.HitTest(Input.touches[0].position)
				&& 
				!growButton.HitTest(Input.touches[0].position) 
				&& 
				!shrinkButton.HitTest(Input.touches[0].position))
			{
				// Player must not have touched a button, so push past the background
				// and deselect any pre-selected button.
				selected = null;
			}
			// If neither resize button was touched ...
			else if (!growButton.HitTest(Input.touches[0].position) && !shrinkButton.HitTest(Input.touches[0].position))
			{
				// ... and no button was touched either, deselect any pre-selected button.
				if (!attackButton.HitTest(Input.touches[0].position) 
					&& !rollButton.HitTest(Input.touches[0].position) 
					&& !jumpButton.HitTest(Input.touches[0].position) 
					&& !abilityButton.HitTest(Input.touches[0].position) 
					&& !stealthButton.HitTest(Input.touches[0].position) 
					&& !weaponSwitcherButton.HitTest(Input.touches[0].position) 
					&& !adrenalineButton.HitTest(Input.touches[0].position))
				{
					// Runs after the drag code, so a touch that begins on a button has already
					// reselected it. A touch that begins on empty background clears the selection,
					// and the resize controls then fade out.
					selected = null;
				}
			}
		}
		
		// The save control is interactable exactly when no overlap is flagged.
		if (overlapsExist) save.interactable = false; else save.interactable = true;
	}

	/// <summary>
	/// Returns true only when a button is selected and a single touch is on shrink or grow. The
	/// shrink control sits at the selected button's x, its own height plus an 8-pixel gap below the
	/// button's y, and is held at y 0 or above. Its x is pulled left so both controls and the gap
	/// fit on screen: with 40-wide controls on a 960-wide screen, x stays at most 872. The grow
	/// control sits 8 pixels to the right of shrink.
	/// </summary>
	public virtual bool PlaceScalingButtons ()
	{
		bool isSelected = false;

		if (selected != null)
		{
			// Fade in the buttons.
			if (growButton.color.a < 0.5f)
			{
				Color growColor = growButton.color;
				growColor.a += guiDeltaTime;
				growButton.color = growColor;
				Color shrinkColor = shrinkButton.color;
				shrinkColor.a = growButton.color.a;
				shrinkButton.color = shrinkColor;
			}

			Rect shrinkInset = shrinkButton.pixelInset;
			shrinkInset.x = selected.pixelInset.x;
			shrinkInset.y = selected.pixelInset.y - shrinkInset.height - 8;
			if (shrinkInset.y < 0) shrinkInset.y = 0;

			if (shrinkInset.x > Screen.width-shrinkInset.width*2-8) shrinkInset.x = Screen.width-shrinkInset.width*2-8;
			shrinkButton.pixelInset = shrinkInset;

			Rect growInset = shrinkButton.pixelInset;
			growInset.x = growInset.x+(shrinkButton.pixelInset.width+8);
			growButton.pixelInset = growInset;

			Rect selectedInset = selected.pixelInset;

			if (Input.touchCount == 1 && shrinkButton.HitTest(Input.touches[0].position)==true)
			{
				isSelected = true;

				// The size changes by one pixel each frame the control is held. Height is set to
				// width, so a non-square button becomes square on its first resize.
				selectedInset.width -= 1;
				selectedInset.height = selectedInset.width;
			}
			else
			if (Input.touchCount == 1 && growButton.HitTest(Input.touches[0].position)==true)
			{
				isSelected = true;

				selectedInset.width += 1;
				selectedInset.height = selectedInset.width;
			}

			// These limits apply every frame a button is selected, even with no touch. A selected
			// button that is outside the range snaps into it at once.
			if (selectedInset.width < minimumSize)
			{
				selectedInset.width = minimumSize;
				selectedInset.height = minimumSize;
			}

			if (selectedInset.width > maximumSize)
			{
				selectedInset.width = maximumSize;
				selectedInset.height = maximumSize;
			}

			selected.pixelInset = selectedInset;
		}
		else
		{
			if (growButton.color.a > 0)
			{
				Color growColor = growButton.color;
				// Fades out three times faster than it fades in.
				growColor.a -= guiDeltaTime*3;
				growButton.color = growColor;
				Color shrinkColor = shrinkButton.color;
				shrinkColor.a = growButton.color.a;
				shrinkButton.color = shrinkColor;
			}
		}

		return isSelected;
	}

	public virtual bool Intersect(Rect a, Rect b)
	{
		// The comparisons are strict, so rects that only share an edge do not count as
		// overlapping. Example: a from x 0 with width 50 ends at 50, and b starts at x 50, so 50 >
		// 50 fails and no overlap is reported.
		return a.x < b.xMax && a.xMax > b.x && a.y < b.yMax && a.yMax > b.y;
	}

	public virtual void UseDefaults()
	{
		// Play sound effect.
		if (MainUI.mui != null) MainUI.mui.PlayClip(MainUI.mui.buttonClick);

		selected = null;

		// The cache holds unscaled values. FixResolution rescales them to the current screen, and
		// the cache flag stops it from recording them again. Nothing is written to PlayerPrefs
		// until Save.
		attackButton.pixelInset = cachedAttackButton;
		jumpButton.pixelInset = cachedJumpButton;
		rollButton.pixelInset = cachedRollButton;
		abilityButton.pixelInset = cachedAbilityButton;
		stealthButton.pixelInset = cachedStealthButton;
		weaponSwitcherButton.pixelInset = cachedWeaponSwitcherButton;
		adrenalineButton.pixelInset = cachedAdrenalineButton;

		FixResolution();

		overlapsExist = false;
	}

	public virtual void Save()
	{
		// Does nothing while any overlap is flagged. Exit is reached only after a successful
		// write.
		if (overlapsExist == false)
		{
			Debug.Log("USER BUTTON CUSTOMIZER: Save() - Saving Button Rects ...");

			SaveRect(attackButton.pixelInset,"USER_TOUCHBUTTON_ATTACK");
			SaveRect(rollButton.pixelInset,"USER_TOUCHBUTTON_ROLL");
			SaveRect(jumpButton.pixelInset,"USER_TOUCHBUTTON_JUMP");
			SaveRect(abilityButton.pixelInset,"USER_TOUCHBUTTON_ABILITY");
			SaveRect(stealthButton.pixelInset,"USER_TOUCHBUTTON_STEALTH");
			SaveRect(weaponSwitcherButton.pixelInset,"USER_TOUCHBUTTON_WEAPONSWITCHER");
			SaveRect(adrenalineButton.pixelInset,"USER_TOUCHBUTTON_ADRENALINE");

			PlayerPrefs.Save();

			Exit();
		}
	}

	public virtual void Load()
	{
		Debug.Log("USER BUTTON CUSTOMIZER: Load() - Loading Button Rects ...");

		attackButton.pixelInset = LoadRect("USER_TOUCHBUTTON_ATTACK",attackButton.pixelInset);
		rollButton.pixelInset = LoadRect("USER_TOUCHBUTTON_ROLL",rollButton.pixelInset);
		jumpButton.pixelInset = LoadRect("USER_TOUCHBUTTON_JUMP",jumpButton.pixelInset);
		abilityButton.pixelInset = LoadRect("USER_TOUCHBUTTON_ABILITY",abilityButton.pixelInset);
		stealthButton.pixelInset = LoadRect("USER_TOUCHBUTTON_STEALTH",stealthButton.pixelInset);
		weaponSwitcherButton.pixelInset = LoadRect("USER_TOUCHBUTTON_WEAPONSWITCHER",weaponSwitcherButton.pixelInset);
		adrenalineButton.pixelInset = LoadRect("USER_TOUCHBUTTON_ADRENALINE",adrenalineButton.pixelInset);
	}

	static public void SaveRect(Rect r, string label)
	{
		if (r!=null && label!=null && label!=string.Empty)
		{
			if (PlayerPrefs.HasKey(label) == true) PlayerPrefs.DeleteKey(label);

			// Stored as "x|y|width|height" using each float's default string form, for example
			// "96.5|40|128|128".
			PlayerPrefs.SetString(label,r.x+"|"+r.y+"|"+r.width+"|"+r.height);
		}
		else
		{
			Debug.Log("USER BUTTON CUSTOMIZER: SaveRect() - Couldn't save Rect.");
		}
	}

	static public Rect LoadRect(string label, Rect originalRect)
	{
		// Returns originalRect unchanged when the label is null or empty, the key is missing, or
		// the stored string is empty. The caller's current inset therefore survives when nothing
		// has been saved.
		if (label != null && label != string.Empty && PlayerPrefs.HasKey(label) == true)
		{
			string dataString = PlayerPrefs.GetString(label);

			if (dataString != null && dataString != string.Empty)
			{
				// Splits on the '|' character and accepts exactly four parts. Any other count is
				// logged and falls through to originalRect, while float.Parse throws on a part
				// that is not a number.
				string[] theResult = dataString.Split("|"[0]);

				if (theResult != null && theResult.Length == 4)
				{
					Rect r = new Rect();
					r.x = float.Parse(theResult[0]);
					r.y = float.Parse(theResult[1]);
					r.width = float.Parse(theResult[2]);
					r.height = float.Parse(theResult[3]);

					return r;
				}
				else
				{
					if (theResult != null) Debug.Log("USER BUTTON CUSTOMIZER: LoadRect() - Not enough parts:"+theResult.Length);
				}
			}
			else
			{
				Debug.Log("USER BUTTON CUSTOMIZER: LoadRect() - Problem with source data.");
			}
		}

		return originalRect;
	}
}
