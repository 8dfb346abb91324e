/*
 * Draws the inventory tab of the main UI with Unity's immediate-mode GUI. RunGUI calls WindowTab
 * only once the shared background timer has reached 1 and the current tab is "Inventory".
 * WindowTab fades the panel in and draws the melee, ranged and misc category tabs. It points
 * currentDB and currentPlayerDB at the world and player arrays for the selected tab, clamps the
 * scroll position, then lays out up to six rows through CreateItem. CreateItem hands each row to
 * CreateWeaponList or CreateMiscList, which read their entry through the player's id list at the
 * rounded scroll position plus the row offset. Reset restarts the fade and the click cooldown.
 */
using System;
using UnityEngine;

public class UITAB_Inventory : MonoBehaviour
{
	public MainUI mui;
	public Texture2D black;
	public Texture2D white;
	
	public Texture2D background;
	
	public float alpha;
	public float buttonTimeOut;
	
	private PlayerController pc;
	
	public Texture2D melee;
	public Texture2D ranged;
	public Texture2D head;
	public Texture2D chest;
	public Texture2D legs;
	public Texture2D misc;
	public Texture2D store;
	
	/// <summary>
	/// Compared with "melee", "ranged" and "misc" in WindowTab and CreateItem; any other value
	/// binds no lists and draws nothing in the rows.
	/// </summary>
	public string selected = "melee";
	
	public Texture2D damage;
	public Texture2D critical;
	public Texture2D stealth;
	public Texture2D rateOfFire;
	public Texture2D distance;
	public Texture2D ammo;
	public Texture2D stun;
	
	// Inventory Information
	private float startIndex = 0;
	/// <summary>
	/// Largest scroll start: the player's item count minus the six visible rows, floored at 0. For
	/// example, 9 items give 3, so startIndex can reach 3 and the rows show player slots 3 to 8.
	/// </summary>
	private int calculatedLength;
	/// <summary>
	/// World item table for the selected category. It is indexed by the ids stored in
	/// currentPlayerDB, and both are rebound on each WindowTab call by whichever tab is selected.
	/// </summary>
	private WorldInventoryClass[] currentDB = null;
	private int[] currentPlayerDB = null;
	/// <summary>
	/// Row and scroll bar rects scaled by mui.scale into screen pixels, so they can be tested
	/// against the engine cursor.
	/// </summary>
	private Rect jsScrollRect;
	private Rect jsScrollBarRect;
	
	// Inventory static strings
	
	public string pbRedHex;
	
	/// <summary>
	/// Changes only the alpha of GUI.color and keeps its tint, so later GUI calls draw at that
	/// opacity until it is set again.
	/// </summary>
	private static void SetGUIAlpha(float value)
	{
		Color color = GUI.color;
		color.a = value;
		GUI.color = color;
	}
	
	/// <summary>
	/// Finds the object named Player once and caches its PlayerController, which CreateWeaponList
	/// reads for the equipped ids, sex and skills. pbRedHex is the hex form of the same red-brown
	/// used for item names.
	/// </summary>
	public virtual void Start()
	{
		if(GameObject.Find("Player") != null)
			pc = GameObject.Find("Player").GetComponent<PlayerController>();
		
		pbRedHex = MainUI.RGBToHex(new Color(0.52f,0.30f,0.30f,1.0f));
	}
	
	/// <summary>
	/// Zeroing alpha makes the panel fade in again, and the cooldown of 1 blocks clicks until
	/// WindowTab has drained it.
	/// </summary>
	public virtual void Reset()
	{
		alpha           = 0.0f;
		buttonTimeOut   = 1.0f;
	}
	
	public virtual void RunGUI(Rect bg)
	{
		if(bg != null)
		{
			if(MainUI.backgroundTimer >= 1)
			{
				if(MainUI.currentTab == "Inventory")
				{
					WindowTab(bg);
				}
			}
		}
	}
	
	public virtual void WindowTab(Rect bg)
	{
		Rect actual;
		
		// At exactly 960x640 the caller's rect is used; otherwise a fixed 952x568 rect is used.
		// Only the size matters, because x and y are recentred next.
		if(Screen.width	  == 960 && Screen.height == 640)
			actual = bg;
		else
			actual = new Rect(4, 68, 952, 568);
		
		// Centres the panel in the reference layout space. With originalWidth 960 and width 952, x
		// = 480 - 476 = 4; with originalHeight 640 and height 568, y = 320 - 284 = 36, which the
		// check below raises to 65.
		actual.x = (mui.originalWidth / 2)  - (actual.width  / 2);
		actual.y = (mui.originalHeight / 2) - (actual.height / 2);
		if(actual.y < 65) actual.y = 65;
		
		// Alpha value
		if(alpha < 1.0f)
		{
			// Alpha rises by MainUI.originalDeltaTime on each call until the accumulated time
			// reaches 1, then it is pinned at 1.
			alpha += MainUI.originalDeltaTime;
			SetGUIAlpha(alpha);
		}
		else
		{
			alpha = 1.0f;
			SetGUIAlpha(alpha);
		}
		// Button Timeout
		if(buttonTimeOut > 0)
		{
			// The cooldown drains four times as fast as alpha rises. After a click sets it to 1,
			// every button below ignores input until 0.25 of accumulated originalDeltaTime has
			// passed.
			buttonTimeOut -= MainUI.originalDeltaTime * 4;
		}
		else
		{
			buttonTimeOut = 0;
		}
		
		// Draw the Background
		GUI.DrawTexture(actual, background, ScaleMode.StretchToFill, true, 0);
		
		////////////////////////////////////////////////////////
		// WEAPONS TABS
		////////////////////////////////////////////////////////
		
		// Melee Weapons Tab
		Rect meleeWeaponsTab = actual;
		meleeWeaponsTab.x 	  += 28;
		meleeWeaponsTab.y 	  += 20;
		meleeWeaponsTab.width  = 168;
		meleeWeaponsTab.height = 504;
		SetGUIAlpha(alpha);
		
		// Each category tab is a 168x84 cell at 28,20 inside the panel. The ranged and misc tabs
		// are stacked 88 lower each (height plus 4 spacing).
		Rect meleeWeaponsLabel = actual;
		meleeWeaponsLabel.x += 28;
		meleeWeaponsLabel.y += 20;
		meleeWeaponsLabel.width  = 168;
		meleeWeaponsLabel.height = 84;
		// The selected tab is drawn with style 7 and the others with style 6. The selected branch
		// is also where the lists get bound, and because each binding precedes its own click test,
		// a new selection is bound on the next WindowTab call.
		if(selected == "melee")
		{
			GUI.Label(meleeWeaponsLabel, melee, mui.uiSkin.customStyles[7]);
			currentDB = WorldInventory.db.meleeWeapons;
			currentPlayerDB = PlayerInventory.db.meleeWeapons;
		}
		else
			GUI.Label(meleeWeaponsLabel, melee, mui.uiSkin.customStyles[6]);
			
		// The caption is drawn with style 8 over the icon label in the same rect.
		GUI.Label(meleeWeaponsLabel, "Melee", mui.uiSkin.customStyles[8]);
		if(buttonTimeOut <= 0)
		{
			if(MainUI.MatrixButtonTest(meleeWeaponsLabel))
			{
				Debug.Log("Clicked Melee Button!");
				buttonTimeOut = 1;
				selected = "melee";
				mui.PlayClip(mui.buttonClick);
			}
		}
		
		// Ranged Weapons Tab
		Rect rangedWeaponsTab = meleeWeaponsLabel;
		rangedWeaponsTab.y += meleeWeaponsLabel.height + 4;
		if(selected == "ranged")
		{
			GUI.Label(rangedWeaponsTab, ranged, mui.uiSkin.customStyles[7]);
			currentDB = WorldInventory.db.rangedWeapons;
			currentPlayerDB = PlayerInventory.db.rangedWeapons;
		}
		else
			GUI.Label(rangedWeaponsTab, ranged, mui.uiSkin.customStyles[6]);
			
		GUI.Label(rangedWeaponsTab, "Ranged", mui.uiSkin.customStyles[8]);
		if(buttonTimeOut <= 0)
		{
			if(MainUI.MatrixButtonTest(rangedWeaponsTab))
			{
				Debug.Log("Clicked Ranged Button!");
				buttonTimeOut = 1;
				selected = "ranged";
				mui.PlayClip(mui.buttonClick);
			}
		}
		
		
		// Misc Weapons Tab
		Rect miscWeaponsTab = rangedWeaponsTab;
		miscWeaponsTab.y += meleeWeaponsLabel.height + 4;
		if(selected == "misc")
		{
			GUI.Label(miscWeaponsTab, misc, mui.uiSkin.customStyles[7]);
			currentDB = WorldInventory.db.misc;
			currentPlayerDB = PlayerInventory.db.misc;
		}
		else
			GUI.Label(miscWeaponsTab, misc, mui.uiSkin.customStyles[6]);
		
		GUI.Label(miscWeaponsTab, "Misc.", mui.uiSkin.customStyles[8]);
		if(buttonTimeOut <= 0)
		{
			if(MainUI.MatrixButtonTest(miscWeaponsTab))
			{
				Debug.Log("Clicked Misc Button!");
				buttonTimeOut = 1;
				selected = "misc";
				mui.PlayClip(mui.buttonClick);
			}
		}
		
		// Scrolling runs only once a tab has bound a player list. Wheel, touch drag and joystick
		// all adjust the fractional startIndex, and the rows round it.
		if(currentPlayerDB != null)
		{
			// A positive wheel axis lowers startIndex; an axis value of 0.1 moves it by 0.05 rows.
			if(Input.GetAxis("Mouse ScrollWheel") != 0)
				startIndex -= Input.GetAxis("Mouse ScrollWheel") / 2.0f;
			
			// Platform Specific: Touch Test
			Rect listTest = new Rect();
			listTest.x      = 250;
			listTest.width  = 600;
			listTest.y      = 100;
			listTest.height = 540;
			// A touch drag counts only inside the 600x540 list area at 250,100 and adds 0.005 per
			// unit of vertical delta; a joystick axis of 1 subtracts 0.2.
			if(MainUI.MatrixTouchTest(listTest) && Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
					startIndex += Input.GetTouch(0).deltaPosition.y * 0.005f;
			}
			
			// Platform Specific: Joystick Test
			if(cInput.GetAxis("Joystick Look Y") != 0)
				startIndex += cInput.GetAxis("Joystick Look Y") * -1.0f / 5.0f;
				
			// Clamping after all inputs keeps round(startIndex)+5 inside the player's list
			// whenever six rows are drawn. With 4 items the range collapses to 0.
			calculatedLength = currentPlayerDB.Length - 6;
			if(calculatedLength < 0)
				calculatedLength = 0;
			
			startIndex = Mathf.Clamp(startIndex, 0, calculatedLength);
		}
		
		// Each row is placed from the one above it, and row n is drawn only when the list holds at
		// least n items.
		Rect inventory1 = new Rect();
		Rect inventory2 = new Rect();
		Rect inventory3 = new Rect();
		Rect inventory4 = new Rect();
		Rect inventory5 = new Rect();
		
		// Inventory Item 1
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 1)
			{
				// The first row takes the melee tab's y and 84 height, starts 20 right of the tab
				// column and is 690 wide. Later rows step down by 88.
				inventory1 = meleeWeaponsLabel;
				inventory1.x += meleeWeaponsLabel.width + 20;
				inventory1.width = 690;
				CreateItem(inventory1, 0);
			}
		}
		
		// Inventory Item 2
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 2)
			{
				inventory2 = inventory1;
				inventory2.y += inventory1.height + 4;
				CreateItem(inventory2, 1);
			}
		}
		
		// Inventory Item 3
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 3)
			{
				inventory3 = inventory2;
				inventory3.y += inventory2.height + 4;
				CreateItem(inventory3, 2);
			}
		}
		
		// Inventory Item 4
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 4)
			{
				inventory4 = inventory3;
				inventory4.y += inventory3.height + 4;
				CreateItem(inventory4, 3);
			}
		}
		
		// Inventory Item 5
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 5)
			{
				inventory5 = inventory4;
				inventory5.y += inventory4.height + 4;
				CreateItem(inventory5, 4);
			}
		}
		
		// Inventory Item 6
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 6)
			{
				Rect inventory6 = inventory5;
				inventory6.y += inventory5.height + 4;
				CreateItem(inventory6, 5);
			}
		}
		
		// The slider appears only with six or more items. It runs from 0 to calculatedLength on
		// the panel's right edge and writes back into startIndex, so it shows and sets the same
		// position as the other inputs.
		if(currentPlayerDB != null)
		{
			if(currentPlayerDB.Length >= 6)
			{
				Rect scrollBar = new Rect();
				scrollBar.x      = actual.x+actual.width-29;
				scrollBar.y      = actual.y+20;
				scrollBar.width  = 16;
				scrollBar.height = 526;
				
				startIndex = GUI.VerticalSlider(scrollBar, startIndex, 0, calculatedLength);
				
				// For the cursor test the bar is scaled to screen pixels, and the cursor's y is
				// flipped against Screen.height. canVerticalScroll is set to 0.15 only when there
				// is something to scroll.
				jsScrollBarRect = scrollBar;
				jsScrollBarRect.x *= mui.scale.x;
				jsScrollBarRect.width *= mui.scale.x;
				jsScrollBarRect.y *= mui.scale.y;
				jsScrollBarRect.height *= mui.scale.y;
				
				if(calculatedLength > 0)
				{
					if(jsScrollBarRect.Contains(new Vector2(Engine.com.cursor.x, Screen.height - Engine.com.cursor.y)))
						Engine.com.cursor.canVerticalScroll = 0.15f;
				}
			}
		}
	}
	
	/// <summary>
	/// Scales the row into jsScrollRect and sets canVerticalScroll to 0.15 when the list can scroll
	/// and the cursor is over the row. It then draws the row with the builder for the selected
	/// category; the weapon builder's flag chooses ranged or melee stats.
	/// </summary>
	public virtual void CreateItem(Rect theRect, int listOffset)
	{
		jsScrollRect = theRect;
		jsScrollRect.x *= mui.scale.x;
		jsScrollRect.width *= mui.scale.x;
		jsScrollRect.y *= mui.scale.y;
		jsScrollRect.height *= mui.scale.y;
		
		if(calculatedLength > 0)
				{
					if(jsScrollRect.Contains(new Vector2(Engine.com.cursor.x, Screen.height - Engine.com.cursor.y)))
						Engine.com.cursor.canVerticalScroll = 0.15f;
				}
		
		if(selected == "melee")
			CreateWeaponList(theRect, listOffset, false);
		else if(selected == "ranged")
			CreateWeaponList(theRect, listOffset, true);
		else if(selected == "misc")
			CreateMiscList(theRect, listOffset);
	}
	
	/// <summary>
	/// Draws one weapon row: icon, name, description, an Equip or Equipped button and a grid of
	/// stats. The entry is currentDB at the id in currentPlayerDB[round(startIndex)+listOffset];
	/// for example, startIndex 2.6 with offset 1 reads player slot 4. A row counts as equipped when
	/// its id matches the player's current ranged or melee weapon id.
	/// </summary>
	public virtual void CreateWeaponList(Rect theRect, int listOffset, bool isRangedWeapon)
	{
		WorldInventoryClass newE = currentDB[currentPlayerDB[(int)(Mathf.Round(startIndex)+listOffset)]];
		bool equipped = false;
		GUI.color = Color.white;
		
		SetGUIAlpha(alpha);
		
		// An equipped row draws the icon again at 0.33 alpha with style 14 over the normal one,
		// then restores full alpha.
		if((isRangedWeapon && newE.id == pc.ranged.id) || (!isRangedWeapon && newE.id == pc.melee.id))
		{
	  		GUI.Label(theRect, newE.inventoryIcon, mui.uiSkin.customStyles[9]);
	  		SetGUIAlpha(0.33f);
	  		GUI.Label(theRect, newE.inventoryIcon, mui.uiSkin.customStyles[14]);
	  		SetGUIAlpha(1.0f);
	  		equipped    = true;
	  	}
	  	else
	  	{
	  		GUI.Label(theRect, newE.inventoryIcon, mui.uiSkin.customStyles[9]);
	  		equipped    = false;
	  	}
		
		
		GUI.color = new Color(0.52f,0.30f,0.30f,1.0f);
		Rect tName = theRect;
		tName.x += 146;
		tName.y += 0;
		GUI.Label(tName , newE.name, mui.uiSkin.customStyles[5]);
		
		GUI.color = Color.white;
		
		SetGUIAlpha(alpha);
		Rect desc = tName;
		desc.y += 22;
		GUI.Label(desc, newE.miniDescription, mui.uiSkin.customStyles[10]);
		
		// The button sits 540 right and 20 down in the row, is 114 wide and is 40 shorter than the
		// row.
		Rect equip = theRect;
		equip.x += 540;
		equip.y += 20;
		equip.width  = 114;
		equip.height = equip.height - 40;
		if(equipped == false)
		{
			GUI.Label(equip, "Equip", mui.uiSkin.customStyles[11]);
			if(buttonTimeOut <= 0)
			{
				if(MainUI.MatrixButtonTest(equip))
				{
					Debug.Log("Equipping: " + newE.name);
					buttonTimeOut = 1;
					print("Item ID: " + newE.id);
					mui.PlayClip(mui.buttonClick);
					
					// The prefab path is chosen by the player's sex, loaded from Resources and
					// instantiated. The path is stored under the ranged or melee key only if the
					// load succeeds; an empty path does nothing beyond the sound and cooldown.
					if(pc.stats.sex == PLAYER_SEX.MALE)
					{
						if(newE.malePrefabPath != String.Empty)
						{
							GameObject weaponM = Resources.Load(newE.malePrefabPath) as GameObject;
							if(weaponM != null)
							{
								Instantiate(weaponM);
								if(isRangedWeapon)
									Engine.SetString("INV_SELECTED_RANGED_PATH", newE.malePrefabPath);
								else
									Engine.SetString("INV_SELECTED_MELEE_PATH", newE.malePrefabPath);
							}
							else
								Debug.Log("UITAB_INVENTORY: Couldn't create the weapon prefab (male) because the GameObject couldn't be loaded from Resources.");
						}
					}
					else
					{
						if(newE.femalePrefabPath != String.Empty)
						{
							GameObject weaponF = Resources.Load(newE.femalePrefabPath) as GameObject;
							if(weaponF != null)
							{
								Instantiate(weaponF);
								if(isRangedWeapon)
									Engine.SetString("INV_SELECTED_RANGED_PATH", newE.femalePrefabPath);
								else
									Engine.SetString("INV_SELECTED_MELEE_PATH", newE.femalePrefabPath);
							}
							else
								Debug.Log("UITAB_INVENTORY: Couldn't create the weapon prefab (female) because the GameObject couldn't be loaded from Resources.");
						}	
					}
				}
			}
		}
		else
		{
			GUI.Label(equip, "Equipped", mui.uiSkin.customStyles[15]);
		}
		
		
		// Stats are drawn at 0.75 alpha on a grid with columns 128 apart and rows 18 apart. Each
		// text sits 26 right and 5 down of its icon.
		SetGUIAlpha(0.75f);
		
		Rect statDamage = desc;
		statDamage.x -= 5;
		statDamage.y += 12;
		statDamage.width = 100;
		statDamage.height = 36;
		GUI.Label(statDamage, damage, mui.uiSkin.customStyles[12]);
		Rect statDamageText = statDamage;
		statDamageText.x += 26;
		statDamageText.y += 5;
		
		// The bonus is 10% of damage per marksman level for ranged weapons and 5% per strength
		// level for melee. For example, damage 200 with marksman 2 shows +40, and with strength 3
		// it shows +30.
		if(isRangedWeapon && pc.skills.marksman > 0)
			GUI.Label(statDamageText, "Damage: " + newE.damage + " <color=#FF5959>+" + Mathf.Round(((newE.damage / 100) * 10) * pc.skills.marksman) + "</color>", mui.uiSkin.customStyles[12]);
		else if(!isRangedWeapon && pc.skills.strength > 0)
			GUI.Label(statDamageText, "Damage: " + newE.damage + " <color=#FF5959>+" + Mathf.Round(((newE.damage / 100) * 5) * pc.skills.strength) + "</color>", mui.uiSkin.customStyles[12]);
		else
			GUI.Label(statDamageText, "Damage: " + newE.damage, mui.uiSkin.customStyles[12]);
		
		SetGUIAlpha(0.75f);
		
		Rect statCritical = statDamage;
		statCritical.x += 128;
		GUI.Label(statCritical, critical, mui.uiSkin.customStyles[12]);
		Rect statCriticalText = statCritical;
		statCriticalText.x += 26;
		statCriticalText.y += 5;
		
		// Marksman 3 or more adds a flat +15% to the critical text of ranged weapons.
		if(isRangedWeapon && pc.skills.marksman >= 3)
			GUI.Label(statCriticalText, "Critical: " + newE.critical + " <color=#FF5959>+15%</color>", mui.uiSkin.customStyles[12]);
		else
			GUI.Label(statCriticalText, "Critical: " + newE.critical + "%", mui.uiSkin.customStyles[12]);
		SetGUIAlpha(0.75f);
		
		Rect statStealth = statCritical;
		statStealth.x += 128;
		GUI.Label(statStealth, stealth, mui.uiSkin.customStyles[12]);
		Rect statStealthText = statStealth;
		statStealthText.x += 26;
		statStealthText.y += 5;
		
		// Stealth adds 5% per skill level; for example, level 3 shows +15%.
		if(pc.skills.stealth > 0)
			GUI.Label(statStealthText, "Stealth: " + newE.stealth + " <color=#FF5959>+" + Mathf.Round(5 * pc.skills.stealth) + "%</color>", mui.uiSkin.customStyles[12]);
		else
			GUI.Label(statStealthText, "Stealth: " + newE.stealth + "%", mui.uiSkin.customStyles[12]);
		
		
		SetGUIAlpha(0.75f);
		Rect statRate = statDamage;
		statRate.y += 18;
		Rect statRateText = statRate;
		statRateText.x += 26;
		statRateText.y += 5;
		
		// The second grid row shows the rate in rpm for ranged weapons. For melee it shows the
		// stun chance and duration, or "None" when the chance is 0.
		if(isRangedWeapon)
		{
			GUI.Label(statRate, rateOfFire, mui.uiSkin.customStyles[12]);
			GUI.Label(statRateText, "Rate: " + newE.rateOfFire + "rpm", mui.uiSkin.customStyles[12]);
		}
		else
		{
			GUI.Label(statRate, stun, mui.uiSkin.customStyles[12]);
			if(newE.stunChance == 0)
				GUI.Label(statRateText, "Stun: None", mui.uiSkin.customStyles[12]);
			else	
				GUI.Label(statRateText, "Stun: " + newE.stunChance + "% (" + newE.stunDuration + "s)", mui.uiSkin.customStyles[12]);
		}
		
		
		SetGUIAlpha(0.75f);
		Rect statRangeDist = statCritical;
		statRangeDist.y += 18;
		
		GUI.Label(statRangeDist, distance, mui.uiSkin.customStyles[12]);
		Rect statRangeDistText = statRangeDist;
		statRangeDistText.x += 26;
		statRangeDistText.y += 5;
		GUI.Label(statRangeDistText, "Range: " + newE.range + "m", mui.uiSkin.customStyles[12]);
		
		SetGUIAlpha(0.75f);
		Rect statAmmoType = statStealth;
		statAmmoType.y += 18;
		GUI.Label(statAmmoType, ammo, mui.uiSkin.customStyles[12]);
		Rect statAmmoTypeText = statAmmoType;
		statAmmoTypeText.x += 26;
		statAmmoTypeText.y += 5;
		// The ammo name comes from the world ammo table at the entry's requiresAmmoType index.
		GUI.Label(statAmmoTypeText, WorldInventory.db.ammo[newE.requiresAmmoType].name, mui.uiSkin.customStyles[12]);
		
		SetGUIAlpha(0.75f);
		// The ammo count sits 120 left of and 4 above the damage text. It is looked up by ammo
		// name in the player's inventory, and type 12 shows "N/A" instead.
		Rect statAmmoQuantity = statDamageText;
		statAmmoQuantity.x -= (120);
		statAmmoQuantity.y -= 4;
		if(newE.requiresAmmoType == 12)
			GUI.Label(statAmmoQuantity, "N/A", mui.uiSkin.customStyles[13]);
		else
			GUI.Label(statAmmoQuantity, "x " + PlayerInventory.GetAmmoQuantity(WorldInventory.db.ammo[newE.requiresAmmoType].name), mui.uiSkin.customStyles[13]);
	}
	
	/// <summary>
	/// Uses the same row lookup and layout as weapon rows but has no equip button or stats. The
	/// description is pushed down a line by a leading newline, and the damage rects are built only
	/// to place the ammo label at the same spot as in weapon rows.
	/// </summary>
	public virtual void CreateMiscList(Rect theRect, int listOffset)
	{
		WorldInventoryClass newE = currentDB[currentPlayerDB[(int)(Mathf.Round(startIndex)+listOffset)]];
		bool equipped = false;
		GUI.color = Color.white;
		
		SetGUIAlpha(alpha);
		GUI.Label(theRect, newE.inventoryIcon, mui.uiSkin.customStyles[9]);
		equipped    = false;
		
		GUI.color = new Color(0.52f,0.30f,0.30f,1.0f);
		Rect tName = theRect;
		tName.x += 146;
		tName.y += 0;
		GUI.Label(tName , newE.name, mui.uiSkin.customStyles[5]);
		
		GUI.color = Color.white;
		
		SetGUIAlpha(alpha);
		Rect desc = tName;
		desc.y += 22;
		GUI.Label(desc, "\n" + newE.miniDescription, mui.uiSkin.customStyles[10]);
		
		Rect statDamage = desc;
		statDamage.x -= 5;
		statDamage.y += 12;
		statDamage.width = 100;
		statDamage.height = 36;
		Rect statDamageText = statDamage;
		statDamageText.x += 26;
		statDamageText.y += 5;
		
		SetGUIAlpha(0.75f);
		Rect statAmmoQuantity = statDamageText;
		statAmmoQuantity.x -= (120);
		statAmmoQuantity.y -= 4;
		if(newE.requiresAmmoType == 12)
			GUI.Label(statAmmoQuantity, "N/A", mui.uiSkin.customStyles[13]);
		else
			GUI.Label(statAmmoQuantity, "x " + PlayerInventory.GetAmmoQuantity(WorldInventory.db.ammo[newE.requiresAmmoType].name), mui.uiSkin.customStyles[13]);
	}
}
