/*
 * Draws the Data Log tab of the menu with Unity's immediate-mode GUI. The panel fades in and shows
 * a title, a localized intro with unlock counts, and then either a scrolling list of up to six log
 * rows or one opened log. RunGUI is the per-frame entry point and hands off to WindowTab.
 * WindowTab turns mouse wheel, touch and joystick input into startIndex when the list is shown, or
 * into scrollPosition when a log is open. It then calls CreateItem for each visible row or ReadLog
 * for the open entry. The field readingLog picks between these two modes, and DoFooter caches the
 * count text that WindowTab appends to the intro.
 */
using UnityEngine;
using System;

[Serializable]
public class UITAB_DataLog : MonoBehaviour {

	private float originalWidth = 960;
	private float originalHeight = 640;
	private Vector3 scale;
	private Matrix4x4 svMat ;
	
	public MainUI mui;
	public Texture2D white;
	public Texture2D background;
	/// <summary>
	/// Opacity applied to everything this tab draws; it rises by MainUI.originalDeltaTime each
	/// drawn frame until it is capped at 1, and Reset sets it back to 0.
	/// </summary>
	public float alpha;
	
	/// <summary>
	/// Input lock for the Read and Close buttons: any press or Reset sets it to 1, it drains at
	/// four times the rate alpha rises, and the buttons ignore clicks until it reaches 0.
	/// </summary>
	public float buttonTimeOut;
	
	/// <summary>
	/// Fractional index of the top visible row, so that small wheel, touch or joystick steps add up
	/// over frames; CreateItem rounds it, and WindowTab clamps it to 0..calculatedLength every
	/// frame.
	/// </summary>
	private float startIndex;
	
	/// <summary>
	/// Highest allowed startIndex: the number of logs minus the six visible rows, floored at 0.
	/// With 10 logs it is 4, so the list can show entries 0-5 up to 4-9.
	/// </summary>
	private int 	calculatedLength;
	public Texture2D missionEntryIcon;
	public Texture2D accessTokenIcon;
	/// <summary>
	/// Scratch icon chosen for each entry by its type; an entry whose type is neither General nor
	/// AccessToken keeps the icon of the entry drawn before it.
	/// </summary>
	private Texture2D itemTex;
	
	/// <summary>
	/// Hex form of the reddish title color (0.52, 0.3, 0.3); DoFooter uses it to color the unlock
	/// counts.
	/// </summary>
	public string pbRedHex;
	
	/// <summary>
	/// -1 while the list is shown; any other value is the DataLogs.db index of the log that is
	/// open.
	/// </summary>
	public int readingLog = -1;
	
	/// <summary>
	/// Scroll offset of the open log's text; it is set to zero on opening, on closing and on Reset,
	/// so each log starts at its top.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	
	/// <summary>
	/// Screen-pixel copy of the last row or text area, used only for the cursor hover test; each
	/// CreateItem call overwrites it.
	/// </summary>
	Rect jsScrollRect;
	Rect jsScrollBarRect;
		
	public void Start () {
		pbRedHex	= MainUI.RGBToHex(new Color (0.52f, 0.3f, 0.3f, 1));
	}
	
	/// <summary>
	/// Puts the tab back into its opening state: fading in from transparent, buttons locked, list
	/// mode, text scrolled to the top. The database and footer are rebuilt only when DataLogs.com
	/// exists.
	/// </summary>
	public void Reset () {
		alpha			= 0;
		buttonTimeOut	= 1;
		readingLog 		= -1;
		scrollPosition = Vector2.zero;
		if ( DataLogs.com != null ) {
			print ("Rebuilding Data Logs Database...");
			// Rerunning the database's Start refreshes the entries and counts; DoFooter follows so
			// the footer shows the new numbers.
			DataLogs.com.Start ();
			DoFooter ();
		}
	}

	
	/// <summary>
	/// Two versions of the count text: footerText carries color tags for the front label, while
	/// footerTextBlack is plain because WindowTab wraps it in black for the drop shadow.
	/// </summary>
	public string footerText = string.Empty;
	public string footerTextBlack = string.Empty;	
	
	/// <summary>
	/// Draws only after MainUI.backgroundTimer has reached 1 and only while "DataLog" is the
	/// current tab.
	/// </summary>
	public void RunGUI (Rect bg) {
        if (bg != null)
        {
            if (MainUI.backgroundTimer >= 1)
            {
                if (MainUI.currentTab == "DataLog")
                    WindowTab(bg);
            }
        }
	}
	
	/// <summary>
	/// Issues GUI calls, so it has to run inside an OnGUI pass; it also advances the fade and the
	/// button timer once for each call.
	/// </summary>
	public void WindowTab( Rect bg ) {
		Rect nBg = new Rect ();
		// The given rect is used only at exactly 960x640 screens, otherwise a fixed 952x568 panel;
		// either way it is centered in mui's reference size and kept at y 65 or lower on screen.
		if ( Screen.width == 960 && Screen.height == 640 )
			nBg = bg;
		else
			nBg = new Rect (	4,	68,		952,	568	);
		nBg.x	=	mui.originalWidth	/ 2 	-	nBg.width	/	2;
		nBg.y	=	mui.originalHeight	/ 2	-	nBg.height	/ 	2;
		if ( nBg.y < 65 )
			nBg.y	= 65;
		// GUI.color carries this alpha into every later draw in this frame, which is what fades
		// the whole tab.
		if ( alpha < 1 ) {
			alpha	+= MainUI.originalDeltaTime;
			GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		}
		else {
			alpha	= 1;
			GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		}
		
		if ( buttonTimeOut > 0 ) {
			buttonTimeOut -= MainUI.originalDeltaTime * 4;
		}
		else {
			buttonTimeOut = 0;
		}	
		
		// Background
		GUI.DrawTexture ( nBg, background, ScaleMode.StretchToFill, true, 0 );
		// Title
		Rect h = nBg;
		h.x += 25;
		h.y += 25;
		h.height = 32;
		h.width = 175;
		GUI.Label ( h, "Data Log", mui.uiSkin.customStyles[5]);
		// Info text
		Rect lgTime = h;
		// The intro sits 48 below the title; the black copy is drawn first and 2 units down and to
		// the right, so the colored label covers it and leaves a shadow.
		lgTime.y += 48;
		Rect lgTimeBlack = lgTime;
		lgTimeBlack.x += 2;
		lgTimeBlack.y += 2;
		GUI.Label ( lgTimeBlack, "<color=black>" + InfoText(footerTextBlack) + "</color>", mui.uiSkin.customStyles[25]);
		GUI.Label ( lgTime, InfoText(footerText), mui.uiSkin.customStyles[25]);
		
		// iTem rect
		Rect iTR = nBg;
		// Template for one row: 84 high, and rows are stacked with a 4 unit gap, so row k sits
		// k*88 below the first. List rows shift a further 188 right and widen to 690.
		iTR.x +=28;
		iTR.y += 20;
		iTR.width = 168;
		iTR.height = 84;
		
		// SCROLLING - Mouse
		if ( Input.GetAxis( "Mouse ScrollWheel" ) != 0 ) {
			// The wheel moves the list only; wheel-up gives a positive axis value, which lowers
			// startIndex and moves toward the first entry, at half a row per unit.
			if ( readingLog == -1 )
				startIndex -= Input.GetAxis( "Mouse ScrollWheel" ) / 2;
		}

		// Toch Slides 
		Rect touchSlide = new Rect();
		touchSlide.x = 250;
		touchSlide.width = 500;
		touchSlide.y = 100;
		touchSlide.height = 540;
	
		
		// The width of 690 replaces the 500 set just above, so touches count in the area from x
		// 250 to 940 and from y 100 to 640.
		touchSlide.width = 690;
		if ( MainUI.MatrixTouchTest (touchSlide) )
		{
			if ( Input.touchCount > 0 ) {
				// A finger drag moves the list by a tenth of a row per pixel, or the open text by
				// half a pixel per pixel.
				if ( Input.GetTouch (0).phase == TouchPhase.Moved ) {
					Vector2 v = Input.touches[0].deltaPosition;
					if ( readingLog == -1 )
						startIndex += (v.y / 10);
					else
						scrollPosition += new Vector2 (0, v.y / 2);
				}			
			}	
		}
		
		
		// SCROLLING - Joystick
		if ( cInput.GetAxis( "Joystick Look Y" ) != 0 ) {
			// The stick's sign is inverted: in list mode it moves a fifth of a row per unit each
			// frame, and in reading mode 10 pixels per unit each frame.
			if ( readingLog == -1 )
				startIndex += cInput.GetAxis ("Joystick Look Y") * (-1.0f) / 5.0f;
			else
				scrollPosition = scrollPosition + new Vector2 ( 0, cInput.GetAxis ("Joystick Look Y") * (-10.0f) );
		}
		
		calculatedLength = DataLogs.db.Length - 6;
		if ( calculatedLength < 0 )
			calculatedLength = 0;
		
		// Clamping after all input keeps startIndex + 5 inside db whenever there are at least six
		// logs; with fewer, startIndex stays 0 and only the rows that exist are drawn.
		startIndex = Mathf.Clamp ( startIndex, 0, calculatedLength );
		
		Rect listButton1 = new Rect();
		if ( typeof ( DataLogs ) != null ) {
			if ( DataLogs.db != null ) {
				// Each row k (0..5) is drawn only when db holds at least k + 1 entries and the
				// list is shown. listButton1 is still computed in reading mode because ReadLog is
				// laid out from it.
				if ( DataLogs.db.Length >= 1 ) {
					listButton1 = iTR;
					listButton1.x += 188;
					listButton1.width = 690;
					if ( readingLog == -1 )
						CreateItem ( listButton1, 0 );
				}
				if ( typeof ( DataLogs ) != null ) {
					if ( DataLogs.db != null ) {
						if ( DataLogs.db.Length >= 2 ) {
							Rect listButton2 = iTR;
							listButton2.x += 188;
							listButton2.y +=	(iTR.height + 4);
							listButton2.width = 690;
							if ( readingLog == -1 )
								CreateItem ( listButton2, 1 );
						}
					}
					if ( typeof ( DataLogs ) != null ) {
						if ( DataLogs.db != null ) {
							if ( DataLogs.db.Length >= 3 ) {
								Rect listButton3 = iTR;
								listButton3.x += 188;
								// Row 3 starts 2 * 84 + 8 = 176 below the first row; each row adds
								// its 84 height plus the 4 unit gap.
								listButton3.y +=	((iTR.height * 2) + 8);
								listButton3.width = 690;
								if ( readingLog == -1 )
									CreateItem ( listButton3, 2 );
							}
						}
						if ( typeof ( DataLogs ) != null ) {
							if ( DataLogs.db != null ) {
								if ( DataLogs.db.Length >= 4 ) {
									Rect listButton4 = iTR;
									listButton4.x += 188;
									listButton4.y +=	((iTR.height * 3) + 12);
									listButton4.width = 690;
									if ( readingLog == -1 )
										CreateItem ( listButton4, 3 );
								}
							}
							if ( typeof ( DataLogs ) != null ) {
								if ( DataLogs.db != null ) {
									if ( DataLogs.db.Length >= 5 ) {
										Rect listButton5 = iTR;
										listButton5.x += 188;
										listButton5.y +=	((iTR.height * 4) + 16);
										listButton5.width = 690;
										if ( readingLog == -1 )
											CreateItem ( listButton5, 4 );
									}			
								}
								if ( typeof ( DataLogs ) != null ) {
									if ( DataLogs.db != null ) {
										if ( DataLogs.db.Length >= 6 ) {
											Rect listButton6 = iTR;
											listButton6.x += 188;
											listButton6.y +=	((iTR.height * 5) + 20);
											listButton6.width = 690;
											if ( readingLog == -1 )
												CreateItem ( listButton6, 5 );
										}	
									}		
								}
							}
						}
					}
				}
			}
		}
		
		// Scroll slider
		if ( readingLog == -1 && typeof ( DataLogs ) != null ) {
			if ( DataLogs.db != null ) {
				if ( DataLogs.db.Length >= 6 ) {
					Rect slider = new Rect();
					slider.x		= nBg.x + nBg.width - 29;
					slider.y		= 87;
					slider.width	= 16;
					slider.height	= 526;
					startIndex = GUI.VerticalSlider ( slider, startIndex, 0, calculatedLength );
					jsScrollBarRect = slider;
					// Scaled into screen pixels so it can be compared with the cursor; cursor.y is
					// flipped against Screen.height to match the top-down y of GUI rects.
					jsScrollBarRect.x 		*= mui.scale.x;
					jsScrollBarRect.width 	*= mui.scale.x;
					jsScrollBarRect.y 		*= mui.scale.y;
					jsScrollBarRect.height 	*= mui.scale.y;
					// Hovering the slider sets canVerticalScroll to 0.15, but only when the list
					// is longer than six rows.
					if ( calculatedLength > 0 ) {
						if ( jsScrollBarRect.Contains ( new Vector2 (Engine.com.cursor.x, Screen.height - Engine.com.cursor.y) ) ) {
							Engine.com.cursor.canVerticalScroll = 0.15f;
						}
					}
				}
			}
		}			
		
		if ( readingLog > -1 ) {
			Rect readBox = listButton1;
			// The reading box spans six rows plus five gaps: with 84-high rows, 6 * 84 + 20 = 524.
			readBox.height = ( listButton1.height * 6 ) + 20;
			ReadLog (readBox, listButton1);
		}
	}
	
	/// <summary>
	/// Draws the open log in the same header layout as a list row, with a Close button and the log
	/// content in a scroll view below. It reads db[readingLog] directly.
	/// </summary>
	public void ReadLog ( Rect r, Rect theRect ) {		
		DataLogDB		item = DataLogs.db [readingLog];
		if ( item.type == DataLogType.General )
			itemTex = missionEntryIcon;
		else if ( item.type == DataLogType.AccessToken )
			itemTex = accessTokenIcon;
		// Actual Container
		GUI.color = Color.white;
		
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		GUI.Label ( r, "", mui.uiSkin.customStyles[9] );
		
		// Item icon
		GUI.Label ( theRect, itemTex, mui.uiSkin.customStyles[26] );
		GUI.color = new Color(0.52f, 0.3f, 0.3f, alpha );
		// Title
		Rect itemName = theRect;
		itemName.x += 84;
		itemName.y += 6;
		GUI.Label ( itemName, item.title, mui.uiSkin.customStyles[5] );
		
		// Description
		GUI.color = Color.white;
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		Rect itemDesc = itemName;
		itemDesc.y += 18;
		// The From and To lines are shown when either field is non-empty; otherwise the fixed
		// "Authentication Token" caption is shown.
		if ( item.from != string.Empty || item.to != string.Empty )
			GUI.Label ( itemDesc, "\n<color=grey>From:    </color>" + item.from + "\n<color=grey>To:         </color>" + item.to, mui.uiSkin.customStyles[10] );
		else
			GUI.Label ( itemDesc, "\n<color=grey>Authentication Token</color>", mui.uiSkin.customStyles[10] );
		
		// BUTTON close.
		Rect buttonRect = theRect;
		buttonRect.x += 540;
		buttonRect.y += 20;
		buttonRect.width = 114;
		// The button is 540 right of the row, 114 wide and 20 units shorter at the top and bottom:
		// a height of 44 for an 84-high row.
		buttonRect.height = buttonRect.height - 40;
		
		GUI.Label ( buttonRect, "Close", mui.uiSkin.customStyles[11] );
		// Closing returns to the list. The first time a log is closed, its localSaveKey is set to
		// 2 and the database and footer are rebuilt, so counts and read marks update; later closes
		// skip the rebuild.
		if ( !(buttonTimeOut > 0)) {
			if ( MainUI.MatrixButtonTest(buttonRect)) {
				Debug.Log ( "Closing: " + item.title + " - Log ID: " + readingLog );
				buttonTimeOut = 1;
				readingLog = -1;
				scrollPosition = Vector2.zero;
				mui.PlayClip ( mui.buttonClick );
				if ( Engine.GetInt (item.localSaveKey) != 2 ) {
					Engine.SetInt ( item.localSaveKey, 2 );
					DataLogs.com.Start ();
					DoFooter ();
				}
			}
		}
		
		Rect dt = r;
		dt.y += (theRect.height + 8);
		// The text area starts 8 below the header row. Its height is r.height minus 84 + 16 + 20,
		// so 524 - 120 = 404 for 84-high rows, and it is inset 16 from the left and 40 narrower to
		// fit the scroll bar.
		dt.height = dt.height - ( theRect.height + ( 8 * 2 ) + 20 );
		dt.x += 16;
		dt.width = dt.width - 40;
		
     	GUILayout.BeginArea(dt);
		// The final true keeps the vertical scroll bar visible even when the text fits.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true );
		GUILayout.BeginVertical();
		GUILayout.Label(item.content, mui.uiSkin.customStyles[27]);
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		
		jsScrollRect = dt;
		jsScrollRect.x 		*= mui.scale.x;
		jsScrollRect.width 	*= mui.scale.x;
		jsScrollRect.y 		*= mui.scale.y;
		jsScrollRect.height 	*= mui.scale.y;

		// This hover test has no length check, so any open log sets canVerticalScroll while the
		// cursor is over its text.
		if ( jsScrollRect.Contains ( new Vector2 (Engine.com.cursor.x, Screen.height - Engine.com.cursor.y) ) ) {
			Engine.com.cursor.canVerticalScroll = 0.15f;
		}
		
		GUI.color = Color.white;
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
	}
	
	/// <summary>
	/// Draws list row listOffset (0..5) for the entry at the rounded startIndex plus listOffset: a
	/// startIndex of 2.6 rounds to 3, so offset 5 shows entry 8.
	/// </summary>
	public void CreateItem ( Rect theRect, int listOffset ) {
		jsScrollRect = theRect;
		jsScrollRect.x 		*= mui.scale.x;
		jsScrollRect.width 	*= mui.scale.x;
		jsScrollRect.y 		*= mui.scale.y;
		jsScrollRect.height 	*= mui.scale.y;
		// Sets the scroll hint for the hovered row only when the list is longer than six entries.
		if ( calculatedLength > 0 ) {
			if ( jsScrollRect.Contains ( new Vector2 (Engine.com.cursor.x, Screen.height - Engine.com.cursor.y) ) ) {
				Engine.com.cursor.canVerticalScroll = 0.15f;
			}
		}
		
		int logIndex = (int)( Mathf.Round (startIndex) + listOffset );
		DataLogDB		item = DataLogs.db [logIndex];
		if ( item.type == DataLogType.General )
			itemTex = missionEntryIcon;
		else if ( item.type == DataLogType.AccessToken )
			itemTex = accessTokenIcon;
		// Actual Container
		GUI.color = Color.white;
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		
		// Item icon
		if ( item.hasBeenRead )
			GUI.Label ( theRect, itemTex, mui.uiSkin.customStyles[9] );
		else {
			// Unread entries get a second label in style 7 at a quarter of the current alpha;
			// alpha is then restored for the title and text.
			GUI.Label ( theRect, itemTex, mui.uiSkin.customStyles[9] );
			GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha * 0.25f );
			GUI.Label ( theRect, itemTex, mui.uiSkin.customStyles[7] );
			GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		}
		GUI.color = new Color(0.52f, 0.3f, 0.3f, alpha );
		// Title
		Rect itemName = theRect;
		itemName.x += 84;
		itemName.y += 6;
		GUI.Label ( itemName, item.title, mui.uiSkin.customStyles[5] );
		
		// Description
		GUI.color = Color.white;
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
		Rect itemDesc = itemName;
		itemDesc.y += 18;
		if ( item.from != string.Empty || item.to != string.Empty )
			GUI.Label ( itemDesc, "\n<color=grey>From:    </color>" + item.from + "\n<color=grey>To:         </color>" + item.to, mui.uiSkin.customStyles[10] );
		else
			GUI.Label ( itemDesc, "\n<color=grey>Authentication Token</color>", mui.uiSkin.customStyles[10] );
		
		// BUTTON read.
		Rect buttonRect = theRect;
		buttonRect.x += 540;
		buttonRect.y += 20;
		buttonRect.width = 114;
		buttonRect.height = buttonRect.height - 40;
		
		GUI.Label ( buttonRect, "Read", mui.uiSkin.customStyles[11] );
		// Pressing Read stores the row's db index in readingLog. From the next frame WindowTab
		// stops drawing rows and calls ReadLog instead.
		if ( readingLog == -1 && !(buttonTimeOut > 0)) {
			if ( MainUI.MatrixButtonTest(buttonRect)) {
				Debug.Log ( "Reading: " + item.title + " - Log ID: " + logIndex );
				buttonTimeOut = 1;
				readingLog = logIndex;
				scrollPosition = Vector2.zero;
				mui.PlayClip ( mui.buttonClick );
			}
		}
		
		// Resets the tint to white at the tab's alpha, so whatever is drawn next is not left in
		// the title color.
		GUI.color = Color.white;
		GUI.color = new Color ( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
	}

	
	/// <summary>
	/// Builds two lines of counts, "Logs: unlocked / total" and "Access Tokens: unlocked / total",
	/// after two blank lines so they sit below the intro paragraphs. Both strings are empty when
	/// DataLogs.com is null.
	/// </summary>
	public void DoFooter () {
		if ( typeof ( DataLogs ) != null && DataLogs.com != null ) {
			footerText = "\n\n" + "<color=" + pbRedHex + ">Logs: " + DataLogs.numberOfUnlockedGeneralLogs.ToString () + " / " + DataLogs.totalGeneralLogs.ToString() + "</color>" + "\n" + "<color=" + pbRedHex + ">Access Tokens: " + DataLogs.numberOfUnlockedAccessTokens.ToString () + " / " + DataLogs.totalAccessTokens.ToString() + "</color>";
			footerTextBlack = "\n\n" + "Logs: " + DataLogs.numberOfUnlockedGeneralLogs.ToString () + " / " + DataLogs.totalGeneralLogs.ToString() + "\n" + "Access Tokens: " + DataLogs.numberOfUnlockedAccessTokens.ToString () + " / " + DataLogs.totalAccessTokens.ToString();
		}
		else {
			footerText = string.Empty;
			footerTextBlack = string.Empty;
		}
	}
	
	
	/// <summary>
	/// Selects the intro paragraphs by DialogLocalization.language and appends the given footer.
	/// Being virtual, it can be replaced in a subclass.
	/// </summary>
	public virtual string InfoText( string footer ) {
		if ( DialogLocalization.language == "English" )
			return "The Data Log is a record of all the information you have previously uncovered through conversation and exploration.\n\nOnly by completing mission achievements can you unearth the truth behind The Event.\n\nThe story of City Zero awaits, told from the perspective of those that struggle to survive inside its walls, and those that helped create it." + footer;
		else if ( DialogLocalization.language == "Chinese" )
			return "该数据记录是所有您以前发现，通过对话和探索的信息记录。\n\n只有通过完成任务成就你能揭露真相背后的事件。\n\n市零的故事等待着，从那些挣扎着的墙壁内生存，而那些帮助创造它的角度告诉。" + footer;
		else if ( DialogLocalization.language == "Korean" )
			return "데이터 로그는 이전에 대화와 탐사를 통해 발견 한 모든 정보의 기록이다. \n\n만 선교 업적을 완료하여 당신은 이벤트 뒤에 진실을 발견 할 수 있습니다.\n\n시 제로의 이야기가 기다리고, 그 벽 내부에 생존을 위해 투쟁하는 사람들, 그리고 그것을 만드는 데 도움이 사람들의 관점에서 말했다." + footer;
		else if ( DialogLocalization.language == "Japanese" )
			return "データログは、以前の会話と探査を通じて、発見したすべての情報の記録です。\n\n唯一のミッションの成果を完了することによってあなたは、イベントの背後にある真実を明らかにすることができます。\n\n市ゼロの物語は待って、その壁の中に生き残るために苦労しているもの、それの作成を支援するものの視点から語った。" + footer;
		else if ( DialogLocalization.language == "Spanish" )
			return "El registro de datos es un registro de toda la información que han descubierto previamente, a través de la conversación y la exploración.\n\nSólo al completar logros de las misiones se puede descubrir la verdad detrás del evento.\n\nLa historia de la ciudad de Zero espera, contada desde la perspectiva de aquellos que luchan por sobrevivir en el interior de sus muros, y los que ayudó a crearlo." + footer;
		else if ( DialogLocalization.language == "Italian" )
			return "I dati log è una registrazione di tutte le informazioni che avete precedentemente scoperto, attraverso la conversazione e l'esplorazione.\n\nSolo completando successi delle missioni è possibile scoprire la verità dietro l'evento.\n\nLa storia della città Zero aspetta, raccontata dal punto di vista di quelli che lottano per sopravvivere dentro le sue mura, e quelli che ha contribuito a crearla." + footer;
		else if ( DialogLocalization.language == "German" )
			return "Das Datenprotokoll ist eine Aufzeichnung von allen Informationen, die Sie zuvor aufgedeckt, durch Gespräche und Exploration.\n\nNur durch Ausfüllen Mission Leistungen können Sie die Wahrheit aufzudecken hinter der Veranstaltung.\n\nDie Geschichte der Stadt Null erwartet, erzählt aus der Perspektive derer, die innerhalb seiner Mauern ums Überleben kämpfen, und solche, die schaffen es half." + footer;
		else if ( DialogLocalization.language == "French" )
			return "Le journal de données est un registre de toutes les informations que vous avez déjà découvert, à travers la conversation et de l'exploration.\n\nSeulement en complétant les réalisations de la mission que vous pouvez découvrir la vérité derrière l'événement.\n\nL'histoire de la ville de zéro attend, dit du point de vue de ceux qui luttent pour survivre à l'intérieur de ses murs, et ceux qui ont aidé à créer il." + footer;
		else if ( DialogLocalization.language == "Portuguese" )
			return "O registro de dados é um registro de todas as informações que você já descobriu, através de conversa e exploração.\n\nSó completando conquistas missão você pode descobrir a verdade por trás do evento.\n\nA história da Cidade Zero espera, contada a partir da perspectiva daqueles que lutam para sobreviver dentro de seus muros, e aqueles que ajudaram a criá-lo." + footer;
		else if ( DialogLocalization.language == "Russian" )
			return "Data Log представляет собой запись всей информации, которую вы ранее непокрытой, через разговор и разведки.\n\nТолько выполнив достижения миссии вы можете раскрыть правду позади событие.\n\nИстория Город Зеро ждет, сказал с точки зрения тех, которые борются за выживание в его стенах, и те, которые помогли создать." + footer;
        // Any language not matched above gets the English text.
        return "The Data Log is a record of all the information you have previously uncovered through conversation and exploration.\n\nOnly by completing mission achievements can you unearth the truth behind The Event.\n\nThe story of City Zero awaits, told from the perspective of those that struggle to survive inside its walls, and those that helped create it." + footer;
	}
}
