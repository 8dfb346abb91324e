/*
 * Draws a character screen with ten skill tiles and lets the player spend level-based skill points
 * on them. RunGUI calls WindowTab, which fades the panel in, lays out the tiles and routes each
 * one through SkillButton. The rest of WindowTab handles the upgrade, confirm, cancel and rewards
 * buttons. The selected tile id, the two-step confirm flag, the shared button timeout and the
 * cached pointsLeft are state kept between GUI calls. The PlayerController and the mui reference
 * must both be set before drawing starts, because pc is dereferenced without a check.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UITAB_Character : MonoBehaviour
{  
	private float	originalWidth		= 960;
	private float	originalHeight		= 640;
	private Vector3	scale;
	private Matrix4x4 svMat; 
	/// <summary>
	/// Supplies the GUI skin styles, click sound, player portrait texture and reference size used
	/// for centering. Nothing in this class assigns it, so it has to be set in the Inspector or by
	/// other code before WindowTab runs.
	/// </summary>
	public MainUI	mui;
	public Texture2D    white;						// Default white texture to avoid drawing nothing
	public Texture2D	background;					// Image to be drawn outside our window
	/// <summary>
	/// Fade factor for the whole panel. Reset sets it to 0, and WindowTab raises it by
	/// MainUI.originalDeltaTime each call until it is pinned at 1. It is written into GUI.color's
	/// alpha, so everything drawn after that point is faded.
	/// </summary>
	public float        alpha					= 0;
	/// <summary>
	/// One debounce timer shared by every button on the panel. A click is accepted only while it is
	/// at or below 0. Each WindowTab call subtracts four times MainUI.originalDeltaTime. At 60
	/// calls per second with a delta of 1/60, a value of 1 clears after 15 calls and 0.5 clears
	/// after about 8.
	/// </summary>
	public float		buttonTimeOut;
	/// <summary>
	/// Found once in Start from the object named "Player". Its stats.xp.level and its ten skills
	/// fields drive all of the point math and the tile labels.
	/// </summary>
	private PlayerController pc;
    /// <summary>
    /// Id of the highlighted skill tile, from 1 to 10. The same ids are passed to SkillButton and
    /// tested in CanUpgradeFurther, IsSkillMastered and ApplySkillPoint. Any other value makes both
    /// of those tests false and makes ApplySkillPoint do nothing.
    /// </summary>
    public int selected = 1;
	/// <summary>
	/// Cached result of UpdateSkillPointsLeft, always clamped to 0..30. It is only refreshed by
	/// Reset and ApplySkillPoint, so changes to level or skills made elsewhere appear here only
	/// after one of those runs.
	/// </summary>
	public int pointsLeft;

	/// <summary>
	/// Tile icons, one per skill. Each is passed to SkillButton and drawn stretched to that tile's
	/// 96×96 rectangle.
	/// </summary>
	public Texture2D map;
	public Texture2D aim;
	public Texture2D stealth;
	public Texture2D strength;
	public Texture2D marksman;
	public Texture2D lockpick;
	public Texture2D adrenaline;
	public Texture2D toughness;
	public Texture2D demolitions;
	public Texture2D medic;

	/// <summary>
	/// Overlay drawn on top of the tile whose id equals selected, to mark the current choice.
	/// </summary>
	public Texture2D	selector;
	/// <summary>
	/// Every Rect below is recomputed from the panel position on each WindowTab call, so values
	/// left over from the previous frame never carry into the layout.
	/// </summary>
	private Rect	mapRect;
	private Rect	aimRect;
	private Rect	stealthRect;
	private Rect	strengthRect;
	private Rect	marksmanRect;
	private Rect	lockpickRect;
	private Rect	adrenalineRect;
	private Rect	toughnessRect;
	/// <summary>
	/// Scratch rectangle reused for the 2-pixel drop shadows in both WindowTab and SkillButton.
	/// Each use reassigns it before drawing, so the order of the draws does not matter.
	/// </summary>
	private Rect	shadowRect;
	private Rect	demolitionsRect;
	private Rect	medicRect;
	private Rect	skillPointsRect;
	
	/// <summary>
	/// infoTitle and info hold the title and body text of the selected skill. They are placed below
	/// the second tile row and are drawn from inside SkillButton.
	/// </summary>
	private Rect infoTitle;
	private Rect info;
	/// <summary>
	/// upgradeRect holds Upgrade, Confirm, Skill Mastered or Not Enough Points. cancelUpgradeRect
	/// is a same-sized slot on the left that shows Cancel while confirming and View Rewards
	/// otherwise.
	/// </summary>
	private Rect upgradeRect;
	private Rect cancelUpgradeRect;
	/// <summary>
	/// True between the first Upgrade click and either Confirm or Cancel. Clicking any skill tile
	/// also clears it, so a pending confirmation never carries over to a different skill.
	/// </summary>
	public bool confirm			= false;
	/// <summary>
	/// Caps both the player level that is counted and the result. With ten skills of at most 3
	/// each, the invested sum can also reach 30, so a fully upgraded level-30 player ends at 0
	/// points.
	/// </summary>
	private int maxPlayerSkillLevel = 30;	// Used to calculate skill point maximum

	private float buttonSpacer		= 16;
	
	
	//STYLE
	public GUIStyle statStyle	= new GUIStyle();
	
	
	
	private Rect	achievementRect;
	
	public void Start ()
	{
        // Find Player and get PlayerController component;
        if (GameObject.Find("Player") != null)
            pc = (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController));
        // The first tile, Navigator, is highlighted when the component starts.
        selected = 1;
	}
	
	// Resets the players menu
	public void Reset ()
	{
		// Restarting the fade at 0 makes the panel fade in again each time the menu is reset.
		alpha = 0;
		// A timeout of 1 keeps a click that arrives as the menu opens from landing on a tile or
		// button underneath.
		buttonTimeOut = 1;
        selected = 1;
		
		// Left over points
		UpdateSkillPointsLeft();
	}
	
	// Update the skill points left to be spent
	public virtual void UpdateSkillPointsLeft() {
		// The available points are the player level clamped to 0..30, minus the sum of all ten
		// skill levels, and that result is clamped to 0..30 again. For example, level 7 with
		// skills summing to 4 gives 3. Level 40 counts as 30, and with skills summing to 12 that
		// gives 18. If the skills sum to more than the level, the negative result is clamped to 0.
		pointsLeft = (int)Mathf.Clamp(
			Mathf.Clamp(
				pc.stats.xp.level, 0, maxPlayerSkillLevel
			) - (pc.skills.map + pc.skills.aim + pc.skills.stealth + pc.skills.strength + pc.skills.marksman + 
				 pc.skills.lockpick + pc.skills.adrenaline + pc.skills.toughness + pc.skills.demolitions + pc.skills.medic), 
			0, 
			maxPlayerSkillLevel
		);
	
		// Update points
		if (C4Optimizer.com != null) C4Optimizer.UpdateTakeInteractions();
	}
	
	
	/// <summary>
	/// Entry point expected to be called from a GUI pass. It draws nothing until
	/// MainUI.backgroundTimer has reached 1 and MainUI.currentTab is exactly "Character".
	/// </summary>
	public virtual void RunGUI (Rect bg) {
		// Hide Backplates OR character modifications will deleted!
		if (bg != null) {
		if (MainUI.backgroundTimer >= 1 && MainUI.currentTab == "Character") {	
			WindowTab(bg);
		}}
	}
	
	//Load in LEFT menu window
	public virtual void WindowTab (Rect bg)
	{
		// onValue and offValue are used further down as channel bytes for Color32. With these
		// values the notice text is tinted red 255, green 80, blue 80, at full alpha.
		float onValue = 255;
		float offValue = 80;
		bool trueValue = true;
		
        // Check for resolution percentage value
        Rect a;
		// The panel rect passed in is used only at exactly 960×640. Any other screen size falls
		// back to a fixed 952×568 panel.
		if (Screen.width == 960 && Screen.height == 640) {
			a = bg;
		} else {
			a = new Rect (4, 68, 952, 568);
		}
        // Whichever rect is chosen, it is then centered on mui's reference size. If that size is
        // 960×640, a 952×568 panel gets x = 480 - 476 = 4 and y = 320 - 284 = 36. The y value is
        // then raised to the 65-pixel floor so the panel stays below the HUD.
        a.x = mui.originalWidth / 2 - (a.width / 2);
        a.y = mui.originalHeight / 2 - (a.height / 2);
		// Position for hud UI items
		if (a.y < 65) a.y = 65;
		
		// Both branches write alpha into GUI.color every call. While fading, alpha grows by one
		// delta per call. Once it reaches 1 it is held there, so later drawing is fully opaque.
		if (alpha < 1) {
			alpha += MainUI.originalDeltaTime;
			var ia = alpha;
			Color col = GUI.color;
			col.a = ia;
			GUI.color = col;
		} else {
			alpha = 1;
			var aa = alpha;
			Color cl = GUI.color;
			cl.a = aa;
			GUI.color = cl;
		}
		// Button Timeout
		if (buttonTimeOut > 0) {
			// The timeout counts down at four times the delta rate. Once it passes zero it is
			// pinned at 0, so it never goes negative.
			buttonTimeOut -= MainUI.originalDeltaTime * 4;
		} else {
			buttonTimeOut = 0;
		}
		// Draw Backplate
		GUI.DrawTexture (a, background, ScaleMode.StretchToFill, true, 0);
		// Custom Sized Image to move all HUD to this origin
		Rect charImageArea = a;
		// The portrait uses the panel rect shifted left by width / 3.5. For a 952-wide panel that
		// is 272 pixels. ScaleToFit keeps the texture's aspect ratio inside that area.
		charImageArea.x -= charImageArea.width / 3.5f;
		GUI.DrawTexture (charImageArea, mui.playerTexture2D, ScaleMode.ScaleToFit , true, 0);

		// Statistics
		Rect nameArea = a;
		
		//Draw player name and skills details
		nameArea.x += 25;
		nameArea.y += 25;
		nameArea.height = 75;
		
		// The name is drawn 25 pixels in from the panel's top-left corner, in a 75-pixel-tall box
		// using custom style 5.
		GUI.Label (nameArea, pc.stats.name, mui.uiSkin.customStyles[5]);
		
		// The second label shares the name's box moved 25 pixels down. When FaceRoomIsAllowed
		// returns false, a small two-line notice plus a colored line is placed before the bold
		// level text. The current alpha is passed to DialogUI.ColorToHex together with the color.
		nameArea.y += 25;
		
		// Print label
        GUI.Label(
			nameArea, (
				(!FaceRoomIsAllowed()
					? 	"<size=10>" +
						"VoiceRoom Not Upgraded\n" +
						"FaceRoom Not Upgraded\n" + 
						"<color=#" + DialogUI.ColorToHex(new Color32((byte)onValue, (byte)offValue, (byte)offValue, (byte)onValue), alpha) + ">" + 
							"Upgrade from the Store!" +
						"</color></size>\n\n"
					:	""
				) +
				"<b>Level " + pc.stats.xp.level + "</b>"
			)
			, statStyle
		);
		
		// This is reassigned on every call, so the layout always uses 20. Each tile therefore sits
		// 96 + 20 = 116 pixels from its neighbor.
		buttonSpacer = 20;
		
		// The first tile's x is the panel's right edge minus 600, and its y is 72 below the panel
		// top. For a panel at x 4, width 952, y 65, that gives x = 356 and y = 137. The five
		// columns then start at 356, 472, 588, 704 and 820.
		mapRect.x = a.x + a.width - 512 - 64 - 24;
		mapRect.y = a.y + 64 + 8;
		mapRect.width = 96;
		mapRect.height = 96;
		// Standard spacing
		aimRect = mapRect;
		// The first row holds map, aim, stealth, strength and demolitions, with ids 1, 2, 3, 4 and
		// 9. Each tile copies the previous one and moves right by one step.
		aimRect.x = mapRect.x + (96+buttonSpacer);
		
		stealthRect = aimRect;
		stealthRect.x = aimRect.x + (96+buttonSpacer);
		
		strengthRect = stealthRect;
		strengthRect.x = stealthRect.x + (96+buttonSpacer);
		
		demolitionsRect = strengthRect;
		demolitionsRect.x = strengthRect.x + (96+buttonSpacer);
		
		// Second row
		marksmanRect = mapRect;
		// The second row is 126 pixels below the first: 96 for the tile and 30 of gap. It holds
		// marksman, lockpick, adrenaline, toughness and medic, with ids 5, 6, 7, 8 and 10. With
		// the first row at y 137, this row sits at 263.
		marksmanRect.y = mapRect.y + 96+30;
		
		lockpickRect = marksmanRect;
		lockpickRect.x = marksmanRect.x + (96+buttonSpacer);
		
		adrenalineRect = lockpickRect;
		adrenalineRect.x = lockpickRect.x + (96+buttonSpacer);
		
		toughnessRect = adrenalineRect;
		toughnessRect.x = adrenalineRect.x + (96+buttonSpacer);
		
		medicRect = toughnessRect;
		medicRect.x = toughnessRect.x + (96+buttonSpacer);
		
		// info
		infoTitle = marksmanRect;
		// The info area starts 116 pixels below the second row and is 576 wide. It must be
		// positioned before the SkillButton calls below, because the selected tile draws its title
		// and description into infoTitle and info from inside SkillButton.
		infoTitle.y = infoTitle.y + 96+20;
		infoTitle.width = 96 * 6;
		infoTitle.height = 32;
		
		info = infoTitle;
		// The body box copies the title's 32-pixel height and sits directly beneath it.
		// SkillButton is then called once for each of the ten skills. Each call builds that
		// skill's full description string as an argument, even when the tile is not selected.
		info.y = info.y + 32;
		

			// Navigator
			SkillButton(mapRect, map, 1, "Navigator", pc.skills.map, MapDescription());
			
			// Gunslinger
			SkillButton(aimRect, aim, 2, "Gunslinger", pc.skills.aim, AimDescription());
			
			// Assassin
			SkillButton(stealthRect, stealth, 3, "Assassin", pc.skills.stealth, StealthDescription());
			
			// Iron Arm
			SkillButton(strengthRect, strength, 4, "Iron Arm", pc.skills.strength, StrengthDescription());
			
			// Marksman
			SkillButton(marksmanRect, marksman, 5, "Marksman", pc.skills.marksman, MarksmanDescription());
			
			// Thief
			SkillButton(lockpickRect, lockpick, 6, "Thief", pc.skills.lockpick, LockpickDescription());
			
			// Adrenaline Rush
			SkillButton(adrenalineRect, adrenaline, 7, "Berserker", pc.skills.adrenaline, AdrenalineDescription());
			
			// Survivor
			SkillButton(toughnessRect, toughness, 8, "Survivor", pc.skills.toughness, ToughnessDescription());
			
			// Demolitionist
			SkillButton(demolitionsRect, demolitions, 9, "Explosives", pc.skills.demolitions, Explosives());
			
			// Medic
			SkillButton(medicRect, medic, 10, "Medic", pc.skills.medic, Medic ());
			
		
		// SKILLPOINTS
		skillPointsRect = mapRect;
		// The points header sits 48 pixels above the first tile row and spans 568 pixels. It is
		// drawn after the tiles, so it shows the pointsLeft value from the last recount.
		skillPointsRect.y = skillPointsRect.y - 48;
		skillPointsRect.width = 568;
		
		// Text shadow
		shadowRect = skillPointsRect;
		// Each shadowed label is drawn twice: first in black, offset 2 pixels right and down, then
		// in normal color at the true position on top.
		shadowRect.x += 2;
		shadowRect.y += 2;
		GUI.Label(shadowRect, "<color=black>" + "Skill Points: " + pointsLeft + "</color>", mui.uiSkin.customStyles[22]);
		// Print Text
		GUI.Label(skillPointsRect, "Skill Points: " + pointsLeft, mui.uiSkin.customStyles[22]);
		
		// UPGRADE
		upgradeRect = medicRect;
		// The upgrade slot lines up under the medic tile, moved down 288 and left 104, and is 192
		// wide by 48 tall. With medic at x 820, y 263, it spans x 716 to 908 at y 551.
		upgradeRect.y = upgradeRect.y + 256 + 32;
		upgradeRect.x -= mapRect.width + 8;
		upgradeRect.width += mapRect.width;
		upgradeRect.height = 48;
		
		cancelUpgradeRect = upgradeRect;
		// The cancel/rewards slot keeps upgradeRect's y, width and height but starts 8 pixels
		// right of the first tile. That puts it at the left end of the same row.
		cancelUpgradeRect.x = mapRect.x + 8;
		
		// Draw UI
		
		// Make sure we have points to apply first, 
		// AND the skill is not set to 3
		if (CanUpgradeFurther()) {
			// Upgrading takes two clicks on the same rect. The first click sets confirm and resets
			// the timeout to 1. Because the timeout is now 1, the Confirm test that runs later in
			// this same call cannot fire, so a single click can never both arm and confirm.
			if (!confirm) {
				GUI.Label(upgradeRect, "Upgrade Skill", mui.uiSkin.customStyles[11]);
				
				if (buttonTimeOut <= 0) {
					if (MainUI.MatrixButtonTest (upgradeRect)) {
						print ("Upgrade Skill pressed");
						confirm = true;
						// Normal timeout
						buttonTimeOut = 1;
						mui.PlayClip(mui.buttonClick);
					}
				}
				
			}
			
			// This block is a separate if rather than an else, so it also runs right after the
			// first click in the same call. The Confirm label is then drawn over the Upgrade label
			// immediately.
			if (confirm) {
				GUI.Label(upgradeRect, "Confirm", mui.uiSkin.customStyles[11]);
				
				if (buttonTimeOut <= 0) {
					if (MainUI.MatrixButtonTest (upgradeRect)) {
						print ("Upgrade Skill confirmed");
						// Clearing confirm and resetting the timeout before the Cancel test means
						// the Cancel check below cannot also fire in this same call.
						// ApplySkillPoint then raises the skill and recounts pointsLeft.
						confirm = false;
						// Normal timeout
						buttonTimeOut = 1;
						ApplySkillPoint();
						mui.PlayClip(mui.buttonClick);
					}
				}
				GUI.Label(cancelUpgradeRect, "Cancel", mui.uiSkin.customStyles[11]);
				
				if (buttonTimeOut <= 0) {
					// Cancel uses the left slot. It only clears confirm and consumes no point.
					if (MainUI.MatrixButtonTest (cancelUpgradeRect)) {
						print ("Cancel Upgrade");
						confirm = false;
						// Normal timeout
						buttonTimeOut = 1;
						mui.PlayClip(mui.buttonClick);
					}
				}
			}
			
		} else {
			// Test if we have  1 or greater skill points left, 
			// but the skill is already set to 3
			if (IsSkillMastered () == trueValue) {
				// This branch runs when there are no points left or the selected skill is already
				// at 3. A skill at exactly 3 shows Skill Mastered even when points are 0. For
				// example, 0 points with the skill at 1 shows Not Enough Points.
				GUI.Label(upgradeRect, "Skill Mastered", mui.uiSkin.customStyles[15]);
			} else {	// Not enough points
				GUI.Label(upgradeRect, "Not Enough Points", mui.uiSkin.customStyles[15]);
			}
		}
		
		// Rewards Button
		if (!confirm) {
			// View Rewards shares the left slot with Cancel, so it is only shown and clickable
			// while no confirmation is pending.
			GUI.Label(cancelUpgradeRect, "View Rewards", mui.uiSkin.customStyles[11]);
			if (buttonTimeOut <= 0) {
				if (MainUI.MatrixButtonTest (cancelUpgradeRect)) {
					print ("Rewards Button pressed");
					// Normal timeout
					buttonTimeOut = 1;
					mui.PlayClip(mui.buttonClick);
					// Load Screen when clicked
					GameObject go = Resources.Load("Rewards/Rewards Screen UI") as GameObject;
					if (go != null) Instantiate(go);
					// Normal timeout
					buttonTimeOut = 1;
					// Pause
					mui.UnPause();
				}
			}
		}
	}
	
	/// <summary>
	/// Controls whether the level label shows the FaceRoom/VoiceRoom notice. When the
	/// FACEROOM_CUSTOM_ACTOR key is present, or when running in the editor, the answer comes from
	/// Engine.FaceRoomVoiceRoomAllowed. Outside the editor without that key, it is true and the
	/// notice is hidden.
	/// </summary>
	public virtual bool FaceRoomIsAllowed() {
		if (Engine.HasKey("FACEROOM_CUSTOM_ACTOR") || Application.isEditor) {
			return Engine.FaceRoomVoiceRoomAllowed();
		} else if (!Engine.HasKey("FACEROOM_CUSTOM_ACTOR")) {
			return true;
		}
		return false;
	}
	
	//Check can upgrade
	public virtual bool CanUpgradeFurther ()	{ return (pointsLeft > 0 && (
		(selected == 1 && pc.skills.map < 3) 				||
		(selected == 2 && pc.skills.aim < 3) 				||
		(selected == 3 && pc.skills.stealth < 3) 			||
		(selected == 4 && pc.skills.strength < 3) 			||
		(selected == 5 && pc.skills.marksman < 3) 			||
		(selected == 6 && pc.skills.lockpick < 3) 			||
		(selected == 7 && pc.skills.adrenaline < 3) 		||
		(selected == 8 && pc.skills.toughness < 3) 		||
		(selected == 9 && pc.skills.demolitions < 3) 		||
		(selected == 10 && pc.skills.medic < 3)
	)); }
	
	//IsSkillMastered
	public virtual bool IsSkillMastered ()	{ return (
		(selected == 1 && pc.skills.map == 3) 				||
		(selected == 2 && pc.skills.aim == 3) 				||
		(selected == 3 && pc.skills.stealth == 3) 			||
		(selected == 4 && pc.skills.strength == 3) 			||
		(selected == 5 && pc.skills.marksman == 3) 			||
		(selected == 6 && pc.skills.lockpick == 3) 			||
		(selected == 7 && pc.skills.adrenaline == 3) 		||
		(selected == 8 && pc.skills.toughness == 3) 		||
		(selected == 9 && pc.skills.demolitions == 3) 		||
		(selected == 10 && pc.skills.medic == 3)
	); }
	
	//Apply skillpoints to stats
	public virtual void ApplySkillPoint ()	{
		// Raises only the selected skill by one, and only while it is below 3. At the cap, or with
		// an id outside 1..10, no skill changes. pointsLeft is never decremented directly. The
		// recount afterwards derives it again from level minus the new skill sum. For example,
		// level 5 with skills summing to 2 gives 3 points, and after one increment the sum is 3
		// and 2 points remain.
		if (selected == 1 && pc.skills.map < 3) {
			pc.skills.map++;
		}
		else if (selected == 2 && pc.skills.aim < 3) {
			pc.skills.aim++;
		}
		else if (selected == 3 && pc.skills.stealth < 3) {
			pc.skills.stealth++;
		}
		else if (selected == 4 && pc.skills.strength < 3) {
			pc.skills.strength++;
		}
		else if (selected == 5 && pc.skills.marksman < 3) {
			pc.skills.marksman++;
		}
		else if (selected == 6 && pc.skills.lockpick < 3) {
			pc.skills.lockpick++;
		}
		else if (selected == 7 && pc.skills.adrenaline < 3) {
			pc.skills.adrenaline++;
		}
		else if (selected == 8 && pc.skills.toughness < 3) {
			pc.skills.toughness++;
		}
		else if (selected == 9 && pc.skills.demolitions < 3) {
			pc.skills.demolitions++;
		}
		else if (selected == 10 && pc.skills.medic < 3) {
			pc.skills.medic++;
		}
		
		// Range again
		UpdateSkillPointsLeft();
	}
	
	/// <summary>
	/// Draws one tile: the icon, the title and an "n / 3" level label, each with a shadow. It also
	/// handles the click that selects the tile. currentSkillLevel is taken as an object and turned
	/// into text by string concatenation, so any skill value type prints as-is.
	/// </summary>
	public virtual void SkillButton (Rect theRect, Texture2D theTex, int id, String title, System.Object currentSkillLevel, String description) {
		GUI.DrawTexture(theRect, theTex);
		
		// Text shadow
		shadowRect = theRect;
		shadowRect.x += 2;
		shadowRect.y += 2;
		GUI.Label (shadowRect, "<color=black>" + title + "</color>", mui.uiSkin.customStyles[19]);
		
		// Print Text
		GUI.Label (theRect, title, mui.uiSkin.customStyles[19]);
		
		// Level Text Shadow
		shadowRect = theRect;
		shadowRect.x += 2;
		shadowRect.y += 2;
		GUI.Label (shadowRect, "<color=black>" + currentSkillLevel + " / 3" + "</color>", mui.uiSkin.customStyles[20]);
		
		// Level text
		GUI.Label (theRect, currentSkillLevel + " / 3", mui.uiSkin.customStyles[20]);
		
		
		
		// Selector Button
		if (buttonTimeOut <= 0) {
		// A tile click is accepted only when the shared timeout has expired. The click sets the
		// timeout to 0.5, half the 1 used by the other buttons. Because the tiles are drawn in
		// order, tiles drawn later in the same call ignore input until the timeout runs down
		// again.
		if (MainUI.MatrixButtonTest (theRect)) {
			Debug.Log("Clicked ID: " + id);
			// Clearing confirm here means that switching tiles mid-confirmation returns the
			// upgrade slot to plain Upgrade for the newly selected skill.
			buttonTimeOut = 0.5f;
			//Save current
			selected = id;
			
			// Reset confirmation
			confirm = false;
			mui.PlayClip(mui.buttonClick);
		}}
		
		// Selected
		if (selected == id) {
			// The highlight and info text follow selected after any click handled just above. A
			// click therefore shows its result in the same call. Only the tile whose id matches
			// selected writes into infoTitle and info, so the ten tiles never overdraw each
			// other's text.
			GUI.DrawTexture(theRect, selector);
			
			// Title + body text
			if (!confirm) {
				// Title
				shadowRect = infoTitle;
				shadowRect.x += 2;
				shadowRect.y += 2;
				GUI.Label (shadowRect, "<color=black>" + title + "</color>", mui.uiSkin.customStyles[5]);
				GUI.Label (infoTitle, title, mui.uiSkin.customStyles[5]);
				
				// Body
				shadowRect = info;
				shadowRect.x += 2;
				shadowRect.y += 2;
				GUI.Label(shadowRect, "<color=black>" + description + "</color>", mui.uiSkin.customStyles[21]);
				// While confirm is set, the description is replaced by a fixed confirmation
				// prompt. The title stays the same, so the player can see which skill the point
				// will go to.
				GUI.Label(info, description, mui.uiSkin.customStyles[21]);
			} else {
				// Title
				shadowRect = infoTitle;
				shadowRect.x += 2;
				shadowRect.y += 2;
				GUI.Label (shadowRect, "<color=black>" + title + "</color>", mui.uiSkin.customStyles[5]);
				GUI.Label (infoTitle, title, mui.uiSkin.customStyles[5]);
				
				// Body
				shadowRect = info;
				shadowRect.x += 2;
				shadowRect.y += 2;
				GUI.Label(shadowRect, "<color=black>" + "Are you sure you want to spend 1 skill point to upgrade this ability? This cannot be undone." + "</color>", mui.uiSkin.customStyles[21]);
				GUI.Label(info, "Are you sure you want to spend 1 skill point to upgrade this ability? This cannot be undone.", mui.uiSkin.customStyles[21]);
			}
		}
	}
	
	/// <summary>
	/// Each description method compares DialogLocalization.language against exact names such as
	/// "English" or "Chinese" and returns the first match. Any other value, including a different
	/// spelling or case, falls through to the final unconditional string.
	/// </summary>
	public virtual String MapDescription () { return
		(DialogLocalization.language == "English") ? 	"You become adept at navigating your surroundings. At level 1 you are able to find neutral characters that are hiding around you. At level 2 you sense the presence of enemies. Upon mastering this ability at level 3, you will be able to locate concealed items and points of interest." : 
		(DialogLocalization.language == "Chinese") ? 	"你善于导航你的周围。在等级1时你感觉到敌人的存在。在第2级你能找到那些隐藏在你身边中性字符。一旦掌握了这种能力在3级，你就可以找到感兴趣隐蔽点。" :
		(DialogLocalization.language == "Korean") ? 	"당신은 당신의 주변 환경을 탐색에 익숙해진다. 레벨 1에서 당신은 원수의 존재를 감지. 레벨 2에서 당신은 당신의 주위에 숨어 중립 문자를 찾을 수 있습니다. 레벨 3에서이 기능을 마스터하면, 당신은 그 은폐 된 장소를 찾을 수있을 것입니다." :
		(DialogLocalization.language == "Japanese") ? 	"あなたは、あなたの環境をナビゲートするに熟達。レベル1では、あなたは敵の存在を感知する。レベル2では、あなたの周りに隠れている中立的な文字を見つけることができます。レベル3でこの能力を習得したら、あなたが興味のある隠しポイントを特定することができます。" :
		(DialogLocalization.language == "Spanish") ? 	"Usted se convierte en experto en la navegacion de su entorno. En el nivel uno que siente la presencia de enemigos. En el segundo nivel que es capaz de encontrar personas que pueden estar escondidos alrededor. Al dominar esta habilidad en el nivel tres, usted sera capaz de localizar puntos ocultos de interes." :
		(DialogLocalization.language == "Italian") ? 	"Si diventa abili a navigare l'ambiente circostante. Al livello uno si avverte la presenza di nemici. Al secondo livello si e in grado di trovare le persone che possono essere nascosti intorno a voi. Su padroneggiare questa capacita a livello tre, si sara in grado di individuare i punti nascosti di interesse." :
		(DialogLocalization.language == "German") ? 	"Sie werden geschickt im Navigieren Sie Ihre Umgebung. Auf der Ebene, die Sie spuren die Anwesenheit von Feinden. Auf Stufe zwei, die Sie in der Lage sind, Menschen, die um dich herum werden kann versteckt zu finden. Nach Beherrschung dieser Fahigkeit auf Stufe drei, werden Sie in der Lage sein, um verborgene Sehenswurdigkeiten suchen." :
		(DialogLocalization.language == "French") ? 	"Vous devenez habile a naviguer dans votre environnement. Au niveau de celui que vous sentez la presence d'ennemis. Au niveau deux, vous etes en mesure de trouver des gens qui peuvent se cacher autour de vous. Lors de la maitrise de cette capacite au niveau trois, vous serez en mesure de localiser les points d'interets caches." :
		(DialogLocalization.language == "Portuguese") ? "Voce se torna adepto de navegar seu entorno. No nivel um voce sentir a presenca de inimigos. No nivel dois voce e capaz de encontrar as pessoas que podem estar escondidos em torno de voce. Ao dominar essa habilidade no nivel tres, voce sera capaz de localizar pontos de interesse escondido." :
		(DialogLocalization.language == "Russian") ? "Вы становитесь искусными в навигации вашего окружения. На уровне 1 вы чувствуете присутствие врагов. На уровне 2 вы сможете найти нейтральные символы, которые скрываются вокруг вас. После освоения этой способности на уровне 3, вы сможете найти скрытым достопримечательностей." :
		"You become adept at navigating your surroundings. At level 1 you sense the presence of enemies. At level 2 you are able to find neutral characters that are hiding around you.  Upon mastering this ability at level 3, you will be able to locate concealed points of interest."; }
		
	/// <summary>
	/// This method uses the same exact language-name lookup as the other descriptions. It is
	/// evaluated every time WindowTab draws the Gunslinger tile.
	/// </summary>
	public virtual String AimDescription () { return
		(DialogLocalization.language == "English") ? 	"A moment can mean life and death, a moment is all you need to reach for the trigger. You are able to accurately reload and aim your weapon at a much faster rate. Each level reduces reload times by half a second and increases your automatic aiming speed by 15%." : 
		(DialogLocalization.language == "Chinese") ? 	"一会儿可能意味着生死，一会儿是所有你需要达到的触发。你能够准确地重新加载，瞄准你的武器以更快的速度。每个级别半秒减少重新加载时间由15％提高你的自动瞄准速度。" :
		(DialogLocalization.language == "Korean") ? 	"삶과 죽음을 의미 할 수있다 순간, 순간 트리거에 도달하기 위해 필요한 모든 것입니다. 당신은 정확하게 다시로드하고 훨씬 빠른 속도로 무기를 목표로 할 수 있습니다. 각 레벨은 0.5 초에 의해 재 장전 시간을 줄여 15 %만큼 자동 조준 속도를 증가시킵니다." :
		(DialogLocalization.language == "Japanese") ? 	"生と死を意味することができた瞬間、瞬間には、トリガーのために達するために必要なすべてのです。あなたは正確にリロードし、はるかに速い速度で武器を目指すことができます。各レベルは、半秒によってリロード時間を短縮し、15％あなたの自動目指して速度が向上します。" :
		(DialogLocalization.language == "Spanish") ? 	"Un momento puede significar la vida y la muerte, un momento es todo lo que necesita para alcanzar el gatillo. Usted es capaz de recargar y apuntar su arma a un ritmo mucho más rápido con precisión. Cada nivel reduce los tiempos de recarga por medio segundo y aumenta su velocidad con el objetivo automática en un 15%." :
		(DialogLocalization.language == "Italian") ? 	"Un momento può significare la vita e la morte, un momento è tutto ciò che serve per raggiungere per il trigger. Siete in grado di ricaricare in modo accurato e puntare l'arma a un ritmo molto più veloce. Ogni livello riduce i tempi di ricarica per mezzo secondo e aumenta la velocità di puntamento automatico del 15%." :
		(DialogLocalization.language == "German") ? 	"Ein Moment kann Leben und Tod, ist ein Moment, alles, was Sie für den Auslöser zu erreichen müssen. Sie sind in der Lage, genau zu laden und Ziel Ihrer Waffe mit einer viel schnelleren Rate. Jede Ebene reduziert Nachladezeiten um eine halbe Sekunde und erhöht die automatische Zielgeschwindigkeit um 15%." :
		(DialogLocalization.language == "French") ? 	"Un moment peut signifier la vie et la mort, un moment est tout ce que vous devez atteindre pour la détente. Vous êtes en mesure de recharger votre arme et viser à un rythme beaucoup plus rapide avec précision. Chaque niveau réduit les temps de recharge par une demi-seconde et augmente votre vitesse visant automatique de 15%." :
		(DialogLocalization.language == "Portuguese") ? "Um momento pode significar a vida ea morte, um momento é tudo que você precisa para alcançar o gatilho. Você é capaz de recarregar com precisão e apontar sua arma em um ritmo muito mais rápido. Cada nível diminui o tempo de recarga por meio segundo e aumenta sua velocidade visando automático em 15%." :
		(DialogLocalization.language == "Russian") ? "Момент может означать жизнь и смерть, момент все, что вам нужно, чтобы достигнуть спускового крючка. Вы можете точно перезагрузить и направьте оружие на гораздо более быстрыми темпами. Каждый уровень уменьшает время перезарядки вдвое второй и увеличивает автоматического поддержания скорости, направленную на 15%." :
		"A moment can mean life and death, a moment is all you need to reach for the trigger. You are able to accurately reload and aim your weapon at a much faster rate. Each level reduces reload times by half a second and increases your automatic aiming speed by 15%."; }
		
	/// <summary>
	/// Passed as the description argument for tile id 3. Because it is an argument, the ternary
	/// chain runs whether or not that tile is selected.
	/// </summary>
	public virtual String StealthDescription () { return
		(DialogLocalization.language == "English") ? 	"Strike unseen. Strike hardest. Strike first. Each level adds a 5% stealth bonus to your weapons. Upon mastering this skill at level 3, you can perform silent kills by sneaking behind enemies." : 
		(DialogLocalization.language == "Chinese") ? 	"罢工看不见。打击最为严重。第一击。每个级别增加了5％的隐形奖金给你的武器。一旦掌握这个技能在3级，您可以通过偷渡敌人背后进行无声的击杀。" :
		(DialogLocalization.language == "Korean") ? 	"눈에 보이지 않는 공격. 어려운 공격. 먼저 공격. 각 레벨은 무기에 5 %의 스텔스 보너스를 추가합니다. 레벨 3에서이 기술을 마스터하면, 당신은 적 뒤에 몰래 의해 자동 명을 수행 할 수 있습니다." :
		(DialogLocalization.language == "Japanese") ? 	"目に見えないストライク。一番打つ。先制攻撃。各レベルは、あなたの武器に5％のステルスボーナスが追加されます。レベル3でこのスキルを習得したら、あなたは敵の背後にこっそりサイレントキルを実行することができます。" :
		(DialogLocalization.language == "Spanish") ? 	"Huelga invisible. Golpea más difícil. Golpear primero. Cada nivel añade un bono de sigilo 5% a sus armas. Tras el dominio de esta habilidad en el nivel 3, puede realizar kills silenciosos a escondidas detrás de los enemigos." :
		(DialogLocalization.language == "Italian") ? 	"Sciopero invisibile. Sciopero difficile. Colpire per primi. Ogni livello aggiunge un bonus furtività 5% per le armi. Su padroneggiare questa abilità al livello 3, è possibile eseguire uccisioni silenziose di nascosto dietro i nemici." :
		(DialogLocalization.language == "German") ? 	"Schlagen Sie die unsichtbare Welt. Streik am härtesten. Schlagen Sie zuerst. Jede Ebene fügt eine 5% Stealth-Bonus, um deine Waffen. Bei der Bewältigung dieser Skill auf Level 3, schweigen Sie kills durch schleichen hinter Feinde durchführen können." :
		(DialogLocalization.language == "French") ? 	"Grève invisible. Frapper plus durement. Frapper le premier. Chaque niveau ajoute un bonus de furtivité de 5% à vos armes. Lors de la maîtrise de cette compétence au niveau 3, vous pouvez effectuer des éliminations silencieuses en se faufilant derrière les ennemis." :
		(DialogLocalization.language == "Portuguese") ? "Greve invisível. Bata mais difícil. Atacar primeiro. Cada nível acrescenta um bônus de 5% a discrição suas armas. Ao dominar esta habilidade no nível 3, você pode executar mortes silenciosas por esgueirando por trás inimigos." :
		(DialogLocalization.language == "Russian") ? "Удар невидимого. Удар труднее. Забастовка в первую очередь. Каждый уровень добавляет 5% стелс бонус к своему оружию. После освоения этого навыка на уровне 3, вы можете выполнить тихие убийства по красться за врагов." :
		"Strike unseen. Strike hardest. Strike first. Each level adds a 5% stealth bonus to your weapons. Upon mastering this skill at level 3, you can perform silent kills by sneaking behind enemies."; }
		
	/// <summary>
	/// Passed as the description argument for tile id 4. Languages that are not listed get the
	/// final string.
	/// </summary>
	public virtual String StrengthDescription () { return
		(DialogLocalization.language == "English") ? 	"Baseball bat or battle axe, it doesn’t matter, you wield them deftly. Every level of this ability adds 5% melee damage and increases the visual impact of your blows. Enjoy launching the remains of your enemies through the air with crushing executions!" : 
		(DialogLocalization.language == "Chinese") ? 	"棒球棒或者战斧，没关系，你灵巧地挥动他们。这个技能每级增加5％的近战伤害，增加你的攻击的视觉冲击力。享受通过空气发射你的敌人的遗骸与破碎处决！" :
		(DialogLocalization.language == "Korean") ? 	"야구 방망이 나 전투 도끼, 당신이 솜씨 좋게 그들을 지배, 문제가되지 않습니다. 이 능력의 모든 수준은 5 % 근접 데미지를 추가하고 불면의 시각적 효과를 증가시킨다. 실행을 분쇄와 공기를 통해 원수의 유적을 시작 즐기십시오!" :
		(DialogLocalization.language == "Japanese") ? 	"野球のバットや戦闘斧は、それはあなたが巧みにそれらを振るう、重要ではありません。この能力のあらゆるレベルを5％格闘ダメージが追加され、あなたの打撃の視覚的なインパクトを向上させます。実行を破砕して空気を通って敵の残骸を起動お楽しみください！" :
		(DialogLocalization.language == "Spanish") ? 	"Bate de béisbol o un hacha de batalla, no importa, que ejercen ellos hábilmente. Cada nivel de esta habilidad aumenta el daño cuerpo a cuerpo 5% y aumenta el impacto visual de sus golpes. Disfrute de lanzar los restos de sus enemigos por el aire con la trituración ejecuciones!" :
		(DialogLocalization.language == "Italian") ? 	"Mazza da baseball o ascia da battaglia, non importa, si esercitano li abilmente. Ogni livello di questa abilità aggiunge il 5% di danni melee e aumenta l'impatto visivo dei vostri colpi. Godetevi lanciare i resti dei tuoi nemici in aria con schiacciamento esecuzioni!" :
		(DialogLocalization.language == "German") ? 	"Baseballschläger oder Streitaxt, spielt es keine Rolle, können Sie sie geschickt ausüben. Jede Stufe dieser Fähigkeit fügt 5% Nahkampfschaden und erhöht die visuelle Wirkung Ihrer Schläge. Genießen Sie starten die Überreste der Feinde durch die Luft mit Brech Hinrichtungen!" :
		(DialogLocalization.language == "French") ? 	"Batte de base-ball ou hache de guerre, ce n'est pas grave, vous maniez habilement les. Chaque niveau de cette capacité ajoute 5% de dégâts au corps à corps et augmente l'impact visuel de vos coups. Profitez de lancer les restes de vos ennemis dans les airs avec écrasement exécutions!" :
		(DialogLocalization.language == "Portuguese") ? 	"Taco de beisebol ou machado de batalha, não importa, você usá-las com destreza. Cada nível dessa habilidade adiciona 5% de dano corpo a corpo e aumenta o impacto visual de seus golpes. Desfrute de lançar os restos mortais de seus inimigos pelo ar com esmagamento execuções!" :
		(DialogLocalization.language == "Russian") ? 	"Бейсбольная бита или боевой топор, это не имеет значения, которым Вы владеете им ловко. Каждый уровень этой способности добавляет 5% урон в ближнем бою и увеличивает визуальное воздействие ваших ударов. Наслаждайтесь запуска остатки ваших врагов в воздухе с дробления казни!" :
		"Baseball bat or battle axe, it doesn’t matter, you wield them deftly. Every level of this ability adds 5% melee damage and increases the visual impact of your blows. Enjoy launching the remains of your enemies through the air with crushing executions!"; }
		
	/// <summary>
	/// Passed as the description argument for tile id 5. The comparisons run in a fixed order, and
	/// the first exact match wins.
	/// </summary>
	public virtual String MarksmanDescription () { return
		(DialogLocalization.language == "English") ? 	"You know the value of a well placed bullet; location is everything. Every level of this ability adds a 5% damage bonus to ranged weapons. Upon mastering this ability at level 3, you will gain a 15% critical hit bonus to all ranged weapons." : 
		(DialogLocalization.language == "Chinese") ? 	"你知道一个好放置子弹的价值，位置决定一切。这个技能每级增加5％的伤害加成，以远程武器。一旦掌握了这种能力在第3级，您将获得15％的暴击伤害加成到所有远程武器。" :
		(DialogLocalization.language == "Korean") ? 	"당신은 잘 배치 총알의 가치를 알고, 위치는 모두이다. 이 능력의 모든 수준은 원거리 무기에 5 %의 데미지 보너스를 추가합니다. 레벨 3에서이 기능을 마스터하면, 당신은 모든 원거리 무기에 15 %의 치명타 보너스를 얻게 될 것이다." :
		(DialogLocalization.language == "Japanese") ? 	"あなたは見事な弾丸の価値を知っている。場所がすべてです。この能力のあらゆるレベルは射撃武器に5％のダメージボーナスが追加されます。レベル3でこの能力を習得したら、あなたはすべての射撃武器に15％のクリティカルヒットボーナスを得ることができます。" :
		(DialogLocalization.language == "Spanish") ? 	"Usted sabe que el valor de una bala bien colocada, la ubicación lo es todo. Cada nivel de esta habilidad se suma una bonificación de daño de 5% a las armas a distancia. Tras el dominio de esta habilidad en el nivel 3, usted ganará un bono de golpe crítico 15% a todas las armas a distancia." :
		(DialogLocalization.language == "Italian") ? 	"Si conosce il valore di un proiettile ben piazzato, la posizione è tutto. Ogni livello di questa abilità aggiunge un bonus di danno 5% per armi a distanza. Su padroneggiare questa capacità a livello 3, si otterrà un bonus di colpo critico del 15% a tutte le armi a distanza." :
		(DialogLocalization.language == "German") ? 	"Sie kennen den Wert von einem gut platzierten Kugel, Lage ist alles. Jeder Level dieser Fähigkeit fügt einen 5% Bonus auf Fernkampfwaffen. Nach Beherrschung dieser Fähigkeit auf Stufe 3, erhalten Sie 15% kritische Treffer Bonus auf alle Fernkampfwaffen zu gewinnen." :
		(DialogLocalization.language == "French") ? 	"Vous connaissez la valeur d'une balle bien placée, l'emplacement est tout. Chaque niveau de cette capacité ajoute un bonus de dégâts de 5% pour les armes à distance. Lors de la maîtrise de cette capacité au niveau 3, vous gagnerez un bonus de coup critique de 15% pour toutes les armes à distance." :
		(DialogLocalization.language == "Portuguese") ? 	"Você sabe o valor de uma bala bem colocada, a localização é tudo. Cada nível dessa habilidade adiciona um bônus de dano de 5% para armas de longo alcance. Ao dominar essa habilidade no nível 3, você vai ganhar um bônus de acerto crítico de 15% para todas as armas de longo alcance." :
		(DialogLocalization.language == "Russian") ? 	"Вы знаете значение хорошими возможностями пули; место это все. Каждый уровень этой способности добавляет 5% бонус к урону для оружия дальнего боя. После освоения этой способности на уровне 3, вы получите 15% критического урона бонус ко всем оружием дальнего боя." :
		"You know the value of a well placed bullet; location is everything. Every level of this ability adds a 5% damage bonus to ranged weapons. Upon mastering this ability at level 3, you will gain a 15% critical hit bonus to all ranged weapons."; }
		
	/// <summary>
	/// Passed as the description argument for tile id 6. The skill's displayed title is set in
	/// WindowTab, not here.
	/// </summary>
	public virtual String LockpickDescription () { return
		(DialogLocalization.language == "English") ? 	"You have a dangerous compulsion to take what does not belong to you. With the help of lockpicks, no latch or bolt can keep you out. Every level of this skill reduces the amount of lock picks it takes to force entry by 25%." : 
		(DialogLocalization.language == "Chinese") ? 	"你有危险的冲动想采取什么样的不属于你。随着lockpicks的帮助下，无闭锁或螺栓可以让你出来。这个技能每级缩短了25％，达到强行进入开锁器的数量。" :
		(DialogLocalization.language == "Korean") ? 	"당신은 당신에게 무엇을 속하지 않는 경우 수행 할 위험한 충동이있다. 의 lockpicks의 도움으로, 더 래치 또는 볼트가 당신을 유지할 수 있습니다. 이 스킬의 모든 수준은 25 %로 항목을 강제하는 데 걸리는 잠금 픽의 양을 줄일 수 있습니다." :
		(DialogLocalization.language == "Japanese") ? 	"あなたがあなたに何を属していない取る危険な衝動を持っている。ロックピックの助けを借りて、何ラッチまたはボルトがあなたを締め出すことはできません。このスキルのあらゆるレベルではそれが25％のエントリを強制するのにかかるロックピックの量を減少させる。" :
		(DialogLocalization.language == "Spanish") ? 	"Usted tiene una compulsión peligroso tomar lo que no le pertenece a usted. Con la ayuda de ganzúas ni cerradura ni cerrojo pueden mantenerlo fuera. Cada nivel de esta habilidad reduce la cantidad de selecciones de la cerradura que se necesita para forzar la entrada en un 25%." :
		(DialogLocalization.language == "Italian") ? 	"Hai una compulsione pericoloso prendere ciò che non vi appartiene. Con l'aiuto di grimaldelli, nessuna chiusura o il bullone può tenere fuori. Ogni livello di questa abilità riduce la quantità di grimaldelli che serve per forzare l'entrata del 25%." :
		(DialogLocalization.language == "German") ? 	"Sie haben eine gefährliche Zwang zu nehmen, was nicht Ihnen gehören. Mit Hilfe der Dietriche, kann kein Riegel oder Riegel Sie draußen zu halten. Jede Stufe dieser Fähigkeit reduziert die Menge der Dietriche es braucht, um den Eintritt um 25% zu drücken." :
		(DialogLocalization.language == "French") ? 	"Vous avez une contrainte dangereux de prendre ce qui ne vous appartient pas. Avec l'aide de passe-partout, pas de verrouillage ou boulon peuvent vous éviter. Chaque niveau de cette technique permet de réduire la quantité de pics de blocage nécessaire pour forcer l'entrée de 25%." :
		(DialogLocalization.language == "Portuguese") ? "Você tem uma compulsão perigoso tomar o que não lhe pertence. Com a ajuda de lockpicks, não trava ou parafuso pode mantê-lo fora. Cada nível desta habilidade reduz a quantidade de gazuas é preciso para forçar a entrada de 25%." :
		(DialogLocalization.language == "Russian") ? 	"У вас есть опасный принуждение принять то, что не принадлежит вам. С помощью отмычек, никакого замка или болт не может уберечь вас. Каждый уровень этого умения уменьшает количество отмычек, необходимое для вступления силу на 25%." :
		"You have a dangerous compulsion to take what does not belong to you. With the help of lockpicks, no latch or bolt can keep you out. Every level of this skill reduces the amount of lock picks it takes to force entry by 25%."; }
		
	/// <summary>
	/// Passed as the description argument for tile id 7, whose displayed title is "Berserker".
	/// </summary>
	public virtual String AdrenalineDescription () { return
		(DialogLocalization.language == "English") ? 	"By channelling your rage, you push yourself to the peak of physical limits and beyond. Adrenaline Rush grants 50% damage reduction for the duration. For every level, you store 1 extra Adrenaline Rush and increase the duration of each rush by 0.25 seconds. Perfect for charging your enemies!" : 
		(DialogLocalization.language == "Chinese") ? 	"窜你的愤怒，你把自己的身体极限和超越巅峰。冲动补贴减少50％伤害的持续时间。对于每一个层面，你存储1张额外的冲动和0.25秒钟增加到每个高峰的持续时间。完善的充电你的敌人！" :
		(DialogLocalization.language == "Korean") ? 	"당신의 분노를 쏟아야하면 넘어 물리적 한계의 절정에 자신을 밀어. 아드레날린이 기간 동안 50 %의 데미지 감소를 부여합니다. 모든 수준의 경우, 1 여분의 아드레날린을 저장하고 0.25 초 각 러시의 지속 시간을 증가시킨다. 원수를 충전에 딱!" :
		(DialogLocalization.language == "Japanese") ? 	"あなたの怒りをチャネリングすることで、物理的な限界を超えたとのピークに自分自身をプッシュ。アドレナリンラッシュ期間中、50％のダメージ減少を付与します。すべてのレベルでは、1余分なアドレナリンラッシュを格納し、0.25秒ごとにラッシュの持続時間を増やします。あなたの敵を充電するための完璧な！" :
		(DialogLocalization.language == "Spanish") ? 	"Al canalizar su rabia, usted se empuja a la cima de los límites físicos y más allá. Adrenaline Rush otorga reducción de daño del 50% para el resto. Para cada nivel, usted almacena 1 adicional Adrenaline Rush y aumentar la duración de cada punta en 0,25 segundos. Perfecto para la carga de tus enemigos!" :
		(DialogLocalization.language == "Italian") ? 	"Incanalando la tua rabbia, si spinge fino alla cima dei limiti fisici e non solo. Adrenaline Rush concede il 50% di riduzione del danno per tutta la durata. Per ogni livello, di memorizzare 1 extra Adrenaline Rush e aumentare la durata di ogni corsa di 0,25 secondi. Perfetto per la ricarica i tuoi nemici!" :
		(DialogLocalization.language == "German") ? 	"Durch Ihre Wut zu kanalisieren, drücken Sie sich selbst auf den Gipfel des physikalischen Grenzen und darüber hinaus. Adrenaline Rush gewährt 50% Schadensreduzierung für die Dauer. Für jede Ebene, speichern Sie ein zusätzliches Adrenaline Rush und erhöhen die Dauer der einzelnen Ansturm um 0,25 Sekunden. Perfekt für Lade deine Feinde!" :
		(DialogLocalization.language == "French") ? 	"En canalisant votre rage, vous vous poussez à la pointe de limites physiques et au-delà. Adrenaline Rush accorde 50% de réduction des dommages pour la durée. Pour chaque niveau, vous stockez une supplémentaire d'adrénaline et d'augmenter la durée de chaque course de 0,25 secondes. Parfait pour charger vos ennemis!" :
		(DialogLocalization.language == "Portuguese") ? "Ao canalizar sua raiva, você empurrar-se para o pico de limites físicos e além. Adrenaline Rush concede 50% de redução de danos para a duração. Para cada nível, você pode armazenar um adicional Adrenaline Rush e aumentar a duração de cada corrida em 0,25 segundos. Perfeito para carregar seus inimigos!" :
		(DialogLocalization.language == "Russian") ? 	"Направляя свой \u200B\u200Bгнев, вы нажимаете себя к пику физических пределов и за его пределами. Выброс адреналина дает уменьшение урона 50% в течение всего срока. Для каждого уровня, вы храните 1 дополнительную выброс адреналина и увеличить продолжительность каждого порыва на 0,25 секунды. Идеально подходит для зарядки своих врагов!" :
		"By channelling your rage, you push yourself to the peak of physical limits and beyond. Adrenaline Rush grants 50% damage reduction for the duration. For every level, you store 1 extra Adrenaline Rush and increase the duration of each rush by 0.25 seconds. Perfect for charging your enemies!"; }
		
	/// <summary>
	/// Passed as the description argument for tile id 8, whose displayed title is "Survivor".
	/// </summary>
	public virtual String ToughnessDescription () { return
		(DialogLocalization.language == "English") ? 	"Each day brings new danger, and each new wound heals into the scar of yesterday. Every level of this skill grants a small reduction to incoming damage. Pain can’t stop you anymore. If this city wants to claim you, it will have to try harder." : 
		(DialogLocalization.language == "Chinese") ? 	"每天都有新的危险，而每个新的伤口愈合成昨日的疤痕。这个技能每级给予少量减少传入的伤害。疼痛不能再阻止你。如果这个城市要宣称你，它必须更加努力。" :
		(DialogLocalization.language == "Korean") ? 	"매일 새로운 위험을 제공하고, 각각의 새로운 상처가 어제의 상처에 치유. 이 스킬의 모든 수준 들어오는 피해에 작은 감소를 부여합니다. 고통은 더 이상 당신을 막을 수 없습니다. 이 도시는 당신을 청구하고자하는 경우, 그것은 더 노력해야합니다." :
		(DialogLocalization.language == "Japanese") ? 	"毎日が新しい危険をもたらし、それぞれの新しい傷は昨日の傷跡に癒してくれる。このスキルのあらゆるレベルは、入ってくる被害へのわずかな低下を付与します。痛みはもうあなたを停止することはできません。この街はあなたを主張したい場合には、もっと努力する必要があります。" :
		(DialogLocalization.language == "Spanish") ? 	"Cada día trae un nuevo peligro, y cada nueva herida se cura en la cicatriz de ayer. Cada nivel de esta habilidad otorga una pequeña reducción de daño recibido. Dolor que no se puede dejar más. Si esta ciudad quiere reclamar usted, tendrá que esforzarse más." :
		(DialogLocalization.language == "Italian") ? 	"Ogni giorno porta nuovi pericoli, e ogni nuova ferita guarisce nella cicatrice di ieri. Ogni livello di questa abilità concede una piccola riduzione di danno in arrivo. Il dolore non può fermare più. Se questa città vuole rivendicare voi, dovrà provare di più." :
		(DialogLocalization.language == "German") ? 	"Jeder Tag bringt neue Gefahr, und jede neue Wunde heilt in der Narbe von gestern. Jede Stufe dieser Fähigkeit bietet eine kleine Reduktion auf eingehenden Schaden. Schmerz kann man nicht mehr aufhören. Wenn diese Stadt will Sie behaupten, wird es schwieriger, es zu versuchen." :
		(DialogLocalization.language == "French") ? 	"Chaque jour apporte un nouveau danger, et chaque nouvelle blessure guérit dans la cicatrice d'hier. Chaque niveau de cette compétence octroie une petite réduction de dégâts reçus. La douleur ne peut plus vous arrêter. Si cette ville veut vous demander, il devra faire plus d'efforts." :
		(DialogLocalization.language == "Portuguese") ? "Cada dia traz novo perigo, e cada nova ferida cura para a cicatriz de ontem. Cada nível desta habilidade concede uma pequena redução de dano recebido. A dor não pode impedi-lo mais. Se esta cidade quer reivindicar você, ele vai ter que se esforçar mais." :
		(DialogLocalization.language == "Russian") ? 	"Каждый день приносит новую опасность, и каждая новая рана заживает в шрамом вчерашнего дня. Каждый уровень этого умения дает небольшое снижение к урона. Боль не может остановить тебя. Если этот город хочет претендовать вас, ему придется стараться." :
		"Each day brings new danger, and each new wound heals into the scar of yesterday. Every level of this skill grants a small reduction to incoming damage. Pain can’t stop you anymore. If this city wants to claim you, it will have to try harder."; }
		
	/// <summary>
	/// Passed as the description argument for tile id 9, whose displayed title is "Explosives". It
	/// lists the languages in a different order than the earlier methods. Because each check is an
	/// exact match that returns immediately, the order does not change which string is chosen.
	/// </summary>
	public virtual String Explosives () { return
		(DialogLocalization.language == "English") ? 	"Creative use of explosives and proximity sensors can make for an effective diversion, or a deadly trap. Before this skill is unlocked, C4 can be used to destroy specific locks. At Level 1, C4 may be planted on walls and objects. At Level 2, armed C4 can be disarmed and removed. At Level 3, you will no longer trigger the C4 you have planted." : 
		(DialogLocalization.language == "Chinese") ? 	"创造性地使用爆炸物和接近传感器可能造成有效的转移，或致命的陷阱。 在这个技能解锁之前，C4可以用来销毁特定的锁。 在级别1，C4可以种植在墙壁和物体上。 在级别2，可以撤防和撤除装备的C4。 在3级，你不会再触发C4你种植。" :
		(DialogLocalization.language == "Korean") ? 	"폭발물 및 근접 센서를 창의적으로 사용하면 효과적인 전환 또는 치명적인 함정을 만들 수 있습니다. 이 스킬이 잠금 해제되기 전에 C4를 사용하여 특정 잠금을 제거 할 수 있습니다. 레벨 1에서 C4는 벽과 물체에 설치 될 수 있습니다. 레벨 2에서 무장 한 C4는 무장을 해제하고 제거 할 수 있습니다. 레벨 3에서는 더 이상 C4를 설치하지 않습니다." :
		(DialogLocalization.language == "Japanese") ? 	"爆発物や近接センサの創造的な使用は、効果的な転用や致命的な罠のために作ることができます。 このスキルがロック解除される前に、C4を使用して特定のロックを破棄することができます。 レベル1では、壁や物体にC4を植えることができます。 レベル2では、武装したC4を解除して取り除くことができます。 レベル3では、あなたはもはやあなたが植えたC4を誘発しません。" :
		(DialogLocalization.language == "German") ? 	"Der kreative Einsatz von Sprengstoffen und Näherungssensoren kann für eine effektive Umleitung oder eine tödliche Falle sorgen. Bevor diese Fertigkeit freigeschaltet ist, kann C4 verwendet werden, um bestimmte Schlösser zu zerstören. Auf Stufe 1 kann C4 an Wänden und Gegenständen gepflanzt werden. Auf Stufe 2 kann bewaffnetes C4 entschärft und entfernt werden. Auf Stufe 3 wirst du die C4 nicht mehr auslösen." :
		(DialogLocalization.language == "French") ? 	"L'utilisation créative d'explosifs et de capteurs de proximité peut favoriser un détournement efficace ou un piège mortel. Avant que cette compétence ne soit déverrouillée, C4 peut être utilisé pour détruire des verrous spécifiques. Au niveau 1, C4 peut être planté sur des murs et des objets. Au niveau 2, le C4 armé peut être désarmé et enlevé. Au niveau 3, vous ne déclencherez plus le C4 que vous plantez." :
		(DialogLocalization.language == "Spanish") ? 	"El uso creativo de explosivos y sensores de proximidad puede hacer una desviación efectiva, o una trampa mortal. Antes de desbloquear esta habilidad, C4 puede usarse para destruir cerraduras específicas. En el nivel 1, C4 puede ser plantado en paredes y objetos. En el nivel 2, C4 armado puede ser desarmado y eliminado. En el nivel 3, ya no activará el C4 que planta." :
		(DialogLocalization.language == "Italian") ? 	"Uso creativo di esplosivi e sensori di prossimità può fare per una deviazione efficace, o una trappola mortale. Prima di questa abilità è sbloccato, C4 può essere usato per distruggere serrature specifici. Al livello 1, C4 può essere piantato su pareti e gli oggetti. Al livello 2, armato C4 può essere disarmato e rimosso. Al livello 3, non sarà più innescare la C4 si pianta." :
		(DialogLocalization.language == "Portuguese") ? 	"Uso criativo de explosivos e sensores de proximidade pode fazer para um desvio eficaz, ou uma armadilha mortal. Antes que essa habilidade seja desbloqueada, C4 pode ser usada para destruir bloqueios específicos. No nível 1, C4 pode ser plantado em paredes e objetos. No Nível 2, C4 armado pode ser desarmado e removido. No Nível 3, você não irá mais acionar o C4 que você planta." :
		(DialogLocalization.language == "Russian") ? 	"Творческое использование взрывчатых веществ и бесконтактных датчиков может сделать для эффективного отвода, или смертельную ловушку. Перед этим умение разблокирован, C4 может быть использован для уничтожения конкретных замков. На уровне 1, С4 могут быть установлены на стенах и объектов. На уровне 2, вооруженная C4 может быть разоружены и удалены. На уровне 3, вы больше не будет вызывать С4 вы посадите." :
		"Creative use of explosives and proximity sensors can make for an effective diversion, or a deadly trap. Before this skill is unlocked, C4 can be used to destroy specific locks. At Level 1, C4 may be planted on walls and objects. At Level 2, armed C4 can be disarmed and removed. At Level 3, you will no longer trigger the C4 you have planted."; }

	/// <summary>
	/// Passed as the description argument for tile id 10, the last tile in the second row.
	/// Languages that are not listed get the final string.
	/// </summary>
	public virtual String Medic () { return
		(DialogLocalization.language == "English") ? 	"Experience of treating your own injuries has taught you the best methods for tending wounds. Each level grants an additional 5% of maximum health healed per health serum, and a cool down reduction of 1 second. At level 3, health serums give a 5% damage resistance during the cool down period." : 
		(DialogLocalization.language == "Chinese") ? 	"治疗你自己的伤害的经验教会了你伤害伤口的最好方法。 每个级别可以额外提供每个健康血清的最大健康愈合的5％，冷却降低1秒。 在3级，健康血清在冷却期间产生5％的损伤抵抗力。" :
		(DialogLocalization.language == "Korean") ? 	"자신의 상처를 치료 한 경험은 상처를 관리하는 가장 좋은 방법을 가르쳐주었습니다. 각 레벨은 건강 혈청 당 치유되는 최대 건강의 5 %와 1 초의 쿨 다운 감소를 부여합니다. 레벨 3에서 건강 혈청은 쿨 다운 기간 동안 5 %의 손상 저항력을 나타냅니다." :
		(DialogLocalization.language == "Japanese") ? 	"あなた自身の傷害を治療する経験は、あなたに傷を治療するための最良の方法を教えてくれました。 各レベルは、健康血清1回につき最大癒しの5％を追加し、1秒のクールダウンを軽減します。 レベル3では、クールダウン期間中、健康血清は5％の損傷耐性を示す。" :
		(DialogLocalization.language == "German") ? 	"Die Erfahrung, Ihre eigenen Verletzungen zu behandeln, hat euch die besten Methoden gegeben, um Wunden zu treiben. Jede Ebene gewährt eine zusätzliche 5% der maximalen Gesundheit geheilt pro Gesundheit Serum, und eine Abkühlung Reduktion von 1 Sekunde. Auf Stufe 3 geben die Gesundheitsseren während des Abkühlungszeitraums eine 5% ige Schadensresistenz." :
		(DialogLocalization.language == "French") ? 	"Expérience de traitement de vos propres blessures vous a enseigné les meilleures méthodes pour soigner les blessures. Chaque niveau accorde un supplément de 5% de la santé maximale guérie par sérum de santé, et une réduction de refroidissement de 1 seconde. Au niveau 3, les sérums de santé donnent une résistance aux dommages de 5% pendant la période de refroidissement." :
		(DialogLocalization.language == "Spanish") ? 	"La experiencia de tratar sus propias lesiones le ha enseñado los mejores métodos para curar heridas. Cada nivel otorga un 5% adicional de salud máxima sanada por suero de salud y una reducción de 1 segundo. En el nivel 3, los sueros de salud dan una resistencia al daño del 5% durante el período de enfriamiento." :
		(DialogLocalization.language == "Italian") ? 	"L'esperienza di trattare le proprie lesioni che ha insegnato i metodi migliori per tendere ferite. Ogni livello garantisce un ulteriore 5% della vita massima guarita per siero benessere e una raffreddare la riduzione di 1 secondo. Al livello 3, sieri di salute danno una resistenza ai danni 5% durante il periodo di raffreddamento." :
		(DialogLocalization.language == "Portuguese") ? 	"A experiência de tratar seus próprios ferimentos ensinou-lhe os melhores métodos para curar feridas. Cada nível concede um adicional de 5% da saúde máxima sanada por soro de saúde e uma redução de 1 segundo. No nível 3, os soros de saúde dão uma resistência a danos de 5% durante o período de arrefecimento." :
		(DialogLocalization.language == "Russian") ? 	"Опыт лечения собственных травм научил вас самые лучшие методы стремящейся раны. Каждый уровень дает дополнительно 5% от максимального запаса здоровья исцелиться за медицинской сыворотки и остывают снижение на 1 секунду. На уровне 3, сывороток здоровья дают сопротивление урону на 5% в течение периода охлаждения." :
		"Experience of treating your own injuries has taught you the best methods for tending wounds. Each level grants an additional 5% of maximum health healed per health serum, and a cool down reduction of 1 second. At level 3, health serums give a 5% damage resistance during the cool down period."; }
		
	public virtual void Main () {}
}
