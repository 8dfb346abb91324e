/*
 * Draws the Archive tab of the main UI: a fading background panel, localized info text with a
 * missions/progress footer and, inside a zone, a scrollable window of up to six entries from
 * MissionArchive.db, each with a Replay or View button that spawns a mission prefab. Start
 * computes the totals and footer strings from the archive data, and Reset rebuilds that data and
 * then runs Start again. RunGUI is the per-frame entry point and hands off to WindowTab, which
 * turns wheel, touch, joystick and slider input into startIndex and calls CreateItem once per
 * visible row. The fields alpha and buttonTimeOut are shared across these calls: alpha fades in
 * GUI.color, and buttonTimeOut blocks clicks until it reaches zero.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class UITAB_MissionArchive : UnityEngine.MonoBehaviour
{
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	private UnityEngine.Vector3 scale;
	private UnityEngine.Matrix4x4 svMat;
	public MainUI mui;
	public UnityEngine.Texture2D white;
	public UnityEngine.Texture2D background;
	/// <summary>
	/// Fade factor applied to GUI.color's alpha. WindowTab raises it by MainUI.originalDeltaTime
	/// each frame and caps it at 1, and Reset puts it back to 0.
	/// </summary>
	public float alpha;
	/// <summary>
	/// Click lockout. WindowTab lowers it by four times the frame delta, so a value of 1 clears
	/// after roughly a quarter of the delta-time second. CreateItem accepts a press only once it is
	/// 0, and sets it back to 1 after an accepted press.
	/// </summary>
	public float buttonTimeOut;
	/// <summary>
	/// Fractional scroll position into MissionArchive.db. It is clamped to 0..calculatedLength each
	/// frame and rounded when used as an index.
	/// </summary>
	private float startIndex;
	/// <summary>
	/// Largest allowed startIndex: the db length minus the six visible rows, floored at 0. For
	/// example, 10 entries give 4, so the last view shows entries 4 to 9.
	/// </summary>
	private int calculatedLength;
	/// <summary>
	/// Screen-space copy of the last row's rect (GUI rect times mui.scale), used only to hit-test
	/// the cursor.
	/// </summary>
	private UnityEngine.Rect jsScrollRect;
	private UnityEngine.Rect jsScrollBarRect;
	public UnityEngine.Texture2D missionEntryIcon;
	public UnityEngine.Texture2D sideMissionIcon;
	/// <summary>
	/// Hex form of the same reddish color that CreateItem uses to tint mission names. It is
	/// embedded in the footer color tags.
	/// </summary>
	public string pbRedHex;
	public int totalMissions;
	public int totalMissionsUnlocked;
	public int totalGamePercentage;
	/// <summary>
	/// Colored footer, drawn under the info text. footerTextBlack holds the same text without color
	/// tags and is drawn as a black shadow behind it.
	/// </summary>
	public string footerText = string.Empty;
	public string footerTextBlack = string.Empty;
	public virtual void Start()
	{
		this.pbRedHex = MainUI.RGBToHex(new UnityEngine.Color(0.52f, 0.3f, 0.3f, 1f));
		// Totals and footers are computed only when the archive component exists, has a missions
		// list and has at least one db entry. Otherwise the footers keep their previous values,
		// which are empty before the first successful run.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && MissionArchive.com != null && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.com.missions, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 1)
		{
			// The unlocked count is simply the db length, so every db entry counts, including one
			// flagged as side missions.
			this.totalMissions = UnityScript.Lang.Extensions.get_length(MissionArchive.com.missions);
			this.totalMissionsUnlocked = UnityScript.Lang.Extensions.get_length(MissionArchive.db);
			this.totalGamePercentage = 0;
			int num = 0;
			MissionArchiveDB[] array = MissionArchive.db;
			int num2 = array.Length;
			// Sums progress over the non-null db entries; null slots add nothing.
			while (num < num2)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[num], null))
				{
					this.totalGamePercentage = (int)(this.totalGamePercentage + array[num].progress);
				}
				num++;
			}
			// Divides by totalMissions, not by the unlocked count, so missions missing from db
			// count as 0%. For example, progress 100, 50 and 30 with totalMissions 4 gives 180 / 4
			// = 45, which is rounded and clamped to 0..100, giving 45%.
			this.totalGamePercentage = (int)UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Round((float)this.totalGamePercentage / (float)this.totalMissions), 0f, 100f);
			this.footerText = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n\n<color=", this.pbRedHex), ">Missions: "), this.totalMissionsUnlocked.ToString()), " / "), this.totalMissions.ToString()), "</color>"), "\n<color="), this.pbRedHex), ">Total Progress: "), this.totalGamePercentage.ToString()), "%"), "</color>");
			// Same lines without color tags, so the shadow copy can be wrapped in a single black
			// color tag.
			this.footerTextBlack = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n\nMissions: ", this.totalMissionsUnlocked.ToString()), " / "), this.totalMissions.ToString()), "\nTotal Progress: "), this.totalGamePercentage.ToString()), "%");
		}
	}
	/// <summary>
	/// Restarts the fade and the click lockout. If the archive component exists, it re-runs that
	/// component's Start and only then this Start, because this Start reads MissionArchive.db and
	/// must see the rebuilt data.
	/// </summary>
	public virtual void Reset()
	{
		this.alpha = 0f;
		this.buttonTimeOut = 1f;
		if (MissionArchive.com != null)
		{
			UnityEngine.MonoBehaviour.print("Rebuilding Mission Archive Database...");
			MissionArchive.com.Start();
			this.Start();
		}
	}
	public virtual void RunGUI(UnityEngine.Rect bg)
	{
		// Nothing is drawn until MainUI.backgroundTimer has reached 1 and the current tab is
		// "Archive".
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bg, null) && !(MainUI.backgroundTimer < 1f))
		{
			if (MainUI.currentTab == "Archive")
			{
				this.WindowTab(bg);
			}
		}
	}
	public virtual void WindowTab(UnityEngine.Rect bg)
	{
		UnityEngine.Rect rect = new UnityEngine.Rect();
		// The passed rect is used as-is only at an exact 960x640 screen; otherwise a fixed rect is
		// used. Either way the panel is then centered on mui's original size and kept at y 65 or
		// lower on screen. For example, a 568-high rect centered in a 640-high space would sit at
		// y 36 and is pushed down to 65.
		if (UnityEngine.Screen.width == 960 && UnityEngine.Screen.height == 640)
		{
			rect = bg;
		}
		else
		{
			rect = new UnityEngine.Rect(4f, 68f, 952f, 568f);
		}
		rect.x = this.mui.originalWidth / 2f - rect.width / 2f;
		rect.y = this.mui.originalHeight / 2f - rect.height / 2f;
		if (!(rect.y >= 65f))
		{
			rect.y = 65f;
		}
		// The fade writes alpha into GUI.color, which stays in effect for the background, title
		// and info labels drawn after it this frame.
		if (!(this.alpha >= 1f))
		{
			this.alpha += MainUI.originalDeltaTime;
			float num = this.alpha;
			UnityEngine.Color color = UnityEngine.GUI.color;
			float num2;
			color.a = (num2 = num);
			UnityEngine.Color color2;
			UnityEngine.GUI.color = (color2 = color);
		}
		else
		{
			this.alpha = 1f;
			float num3 = this.alpha;
			UnityEngine.Color color3 = UnityEngine.GUI.color;
			float num4;
			color3.a = (num4 = num3);
			UnityEngine.Color color4;
			UnityEngine.GUI.color = (color4 = color3);
		}
		// Counts the click lockout down and pins it at 0 once it expires.
		if (!(this.buttonTimeOut <= 0f))
		{
			this.buttonTimeOut -= MainUI.originalDeltaTime * 4f;
		}
		else
		{
			this.buttonTimeOut = 0f;
		}
		UnityEngine.GUI.DrawTexture(rect, this.background, UnityEngine.ScaleMode.StretchToFill, true, 0f);
		UnityEngine.Rect position = rect;
		position.x += 25f;
		position.y += 25f;
		position.height = 32f;
		position.width = 175f;
		UnityEngine.GUI.Label(position, "Archive", this.mui.uiSkin.customStyles[5]);
		// The info text sits 48 units below the title. The shadow copy is offset by 2,2 and drawn
		// first, so the colored text lands on top of it. InfoText is evaluated twice per frame.
		UnityEngine.Rect rect2 = position;
		rect2.y += 48f;
		UnityEngine.Rect rect3 = rect2;
		rect3.x += 2f;
		rect3.y += 2f;
		UnityEngine.GUI.Label(rect3, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("<color=black>", this.InfoText()), this.footerTextBlack), "</color>"), this.mui.uiSkin.customStyles[25]);
		UnityEngine.GUI.Label(rect2, Boo.Lang.Runtime.RuntimeServices.op_Addition(this.InfoText(), this.footerText), this.mui.uiSkin.customStyles[25]);
		// Template for the first list row: 84 high, placed 28,20 inside the panel. Each row is
		// then moved 188 to the right and widened to 690.
		UnityEngine.Rect rect4 = rect;
		rect4.x += 28f;
		rect4.y += 20f;
		rect4.width = 168f;
		rect4.height = 84f;
		// The scrollable list appears only when Scene.isZone is set. Otherwise a single row with
		// NotAZoneText is shown.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(Scene), null) && Scene.isZone)
		{
			if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") != 0)
			{
				// A positive wheel value scrolls toward the top of the list; each wheel unit moves
				// half a row.
				this.startIndex -= UnityEngine.Input.GetAxis("Mouse ScrollWheel") / 2f;
			}
			if (MainUI.MatrixTouchTest(new UnityEngine.Rect(250f, 100f, 500f, 540f)) && UnityEngine.Input.touchCount > 0)
			{
				if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Moved)
				{
					UnityEngine.Vector2 deltaPosition = UnityEngine.Input.GetTouch(0).deltaPosition;
					// Dragging a touch inside the given rect scrolls by 0.005 rows per unit of
					// vertical delta, so 200 units of drag move one row.
					this.startIndex += deltaPosition.y * 0.005f;
				}
			}
			if (cInput.GetAxis("Joystick Look Y") != 0)
			{
				// The joystick axis is inverted and scaled by one fifth, so full deflection moves
				// 0.2 rows per frame.
				this.startIndex += cInput.GetAxis("Joystick Look Y") * -1f / 5f;
			}
			this.calculatedLength = UnityScript.Lang.Extensions.get_length(MissionArchive.db) - 6;
			if (this.calculatedLength < 0)
			{
				this.calculatedLength = 0;
			}
			// Clamping after all inputs keeps round(startIndex) + 5 inside db when it has six or
			// more entries. When it has fewer, calculatedLength is 0, so rows start at index 0 and
			// only existing entries are drawn.
			this.startIndex = UnityEngine.Mathf.Clamp(this.startIndex, 0f, this.calculatedLength);
			// Rows are chained: each one starts at the previous row's y + height + 4, which is 88
			// units apart for 84-high rows. A row is drawn only if db holds at least that many
			// entries, so every rect it copies from has already been set.
			UnityEngine.Rect theRect = default(UnityEngine.Rect);
			UnityEngine.Rect theRect2 = default(UnityEngine.Rect);
			UnityEngine.Rect theRect3 = default(UnityEngine.Rect);
			UnityEngine.Rect theRect4 = default(UnityEngine.Rect);
			UnityEngine.Rect theRect5 = default(UnityEngine.Rect);
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 1)
			{
				theRect = rect4;
				theRect.x += 188f;
				theRect.width = 690f;
				this.CreateItem(theRect, 0);
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 2)
			{
				theRect2 = theRect;
				theRect2.y += theRect.height + 4f;
				this.CreateItem(theRect2, 1);
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 3)
			{
				theRect3 = theRect2;
				theRect3.y += theRect2.height + 4f;
				this.CreateItem(theRect3, 2);
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 4)
			{
				theRect4 = theRect3;
				theRect4.y += theRect3.height + 4f;
				this.CreateItem(theRect4, 3);
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 5)
			{
				theRect5 = theRect4;
				theRect5.y += theRect4.height + 4f;
				this.CreateItem(theRect5, 4);
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 6)
			{
				UnityEngine.Rect theRect6 = theRect5;
				theRect6.y += theRect5.height + 4f;
				this.CreateItem(theRect6, 5);
			}
			// The slider appears only with six or more entries. Its return value feeds back into
			// startIndex, so dragging it scrolls the same way the other inputs do.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(MissionArchive), null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(MissionArchive.db, null) && UnityScript.Lang.Extensions.get_length(MissionArchive.db) >= 6)
			{
				UnityEngine.Rect position2 = default(UnityEngine.Rect);
				position2.x = rect.x + rect.width - 29f;
				position2.y = 87f;
				position2.width = 16f;
				position2.height = 526f;
				this.startIndex = UnityEngine.GUI.VerticalSlider(position2, this.startIndex, 0f, this.calculatedLength);
				// The slider rect is scaled to screen space for the hover test. The cursor's y is
				// flipped with Screen.height minus y, so it is compared in the same top-down
				// space.
				this.jsScrollBarRect = position2;
				this.jsScrollBarRect.x = this.jsScrollBarRect.x * this.mui.scale.x;
				this.jsScrollBarRect.width = this.jsScrollBarRect.width * this.mui.scale.x;
				this.jsScrollBarRect.y = this.jsScrollBarRect.y * this.mui.scale.y;
				this.jsScrollBarRect.height = this.jsScrollBarRect.height * this.mui.scale.y;
				if (this.calculatedLength > 0)
				{
					// Hovering over a scrollable slider sets the cursor's canVerticalScroll to
					// 0.15; nothing changes when there is nothing to scroll.
					if (this.jsScrollBarRect.Contains(new UnityEngine.Vector2(Engine.com.cursor.x, (float)UnityEngine.Screen.height - Engine.com.cursor.y)))
					{
						Engine.com.cursor.canVerticalScroll = 0.15f;
					}
				}
			}
		}
		else
		{
			// Outside a zone, one row-shaped entry shows the mission icon and the not-available
			// notice instead of the list.
			UnityEngine.Rect position3 = rect4;
			position3.x += 188f;
			position3.width = 690f;
			UnityEngine.GUI.color = UnityEngine.Color.white;
			float num5 = this.alpha;
			UnityEngine.Color color5 = UnityEngine.GUI.color;
			float num6;
			color5.a = (num6 = num5);
			UnityEngine.Color color6;
			UnityEngine.GUI.color = (color6 = color5);
			UnityEngine.GUI.Label(position3, this.missionEntryIcon, this.mui.uiSkin.customStyles[9]);
			UnityEngine.Rect rect5 = position3;
			rect5.x += 84f;
			rect5.y += 6f;
			UnityEngine.GUI.Label(rect5, this.NotAZoneText(), this.mui.uiSkin.customStyles[21]);
		}
	}
	/// <summary>
	/// Draws one list row for db[round(startIndex) + listOffset]: the icon, the tinted name, the
	/// details, and a Replay or View button that can spawn the entry's prefab.
	/// </summary>
	public virtual void CreateItem(UnityEngine.Rect theRect, int listOffset)
	{
		this.jsScrollRect = theRect;
		this.jsScrollRect.x = this.jsScrollRect.x * this.mui.scale.x;
		this.jsScrollRect.width = this.jsScrollRect.width * this.mui.scale.x;
		this.jsScrollRect.y = this.jsScrollRect.y * this.mui.scale.y;
		this.jsScrollRect.height = this.jsScrollRect.height * this.mui.scale.y;
		// When the list can scroll, hovering over the row also sets canVerticalScroll, using the
		// same screen-space conversion as the slider.
		if (this.calculatedLength > 0)
		{
			if (this.jsScrollRect.Contains(new UnityEngine.Vector2(Engine.com.cursor.x, (float)UnityEngine.Screen.height - Engine.com.cursor.y)))
			{
				Engine.com.cursor.canVerticalScroll = 0.15f;
			}
		}
		// Mathf.Round rounds halves to the even number. For example, startIndex 2.6 with
		// listOffset 3 reads db[6], while 2.5 with listOffset 3 reads db[5].
		MissionArchiveDB missionArchiveDB = MissionArchive.db[(int)(UnityEngine.Mathf.Round(this.startIndex) + (float)listOffset)];
		UnityEngine.GUI.color = UnityEngine.Color.white;
		float num5 = this.alpha;
		UnityEngine.Color color5 = UnityEngine.GUI.color;
		color5.a = num5;
		UnityEngine.GUI.color = color5;
		// Side-mission entries get sideMissionIcon; every other entry gets missionEntryIcon.
		UnityEngine.GUI.Label(theRect, (!missionArchiveDB.thisRepresentsSideMissions) ? this.missionEntryIcon : this.sideMissionIcon, this.mui.uiSkin.customStyles[9]);
		// The name is tinted with the same color as pbRedHex and keeps the current fade alpha.
		UnityEngine.GUI.color = new UnityEngine.Color(0.52f, 0.3f, 0.3f, this.alpha);
		UnityEngine.Rect rect = theRect;
		rect.x += 84f;
		rect.y += 6f;
		UnityEngine.GUI.Label(rect, missionArchiveDB.missionName, this.mui.uiSkin.customStyles[5]);
		// White is restored with the fade alpha so the detail lines are drawn untinted.
		UnityEngine.GUI.color = UnityEngine.Color.white;
		float num = this.alpha;
		UnityEngine.Color color = UnityEngine.GUI.color;
		float num2;
		color.a = (num2 = num);
		UnityEngine.Color color2;
		UnityEngine.GUI.color = (color2 = color);
		UnityEngine.Rect rect2 = rect;
		rect2.y += 18f;
		// Normal entries list the quest giver and progress. The side-missions entry shows a fixed
		// description instead of a giver.
		if (!missionArchiveDB.thisRepresentsSideMissions)
		{
			UnityEngine.GUI.Label(rect2, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n<color=grey>Mission From:    </color>", missionArchiveDB.questGiverName), "\n<color=grey>Progress:            </color>"), missionArchiveDB.progress), "%"), this.mui.uiSkin.customStyles[10]);
		}
		else
		{
			UnityEngine.GUI.Label(rect2, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n<color=grey>Information:      </color> View optional side missions you have not completed.", "\n<color=grey>Progress:            </color>"), missionArchiveDB.progress), "%"), this.mui.uiSkin.customStyles[10]);
		}
		// The button area sits 540 units right of the row and 20 down, 114 wide and 40 shorter
		// than the row, so 44 high for an 84-high row.
		UnityEngine.Rect theRect2 = theRect;
		theRect2.x += 540f;
		theRect2.y += 20f;
		theRect2.width = 114f;
		theRect2.height -= 40f;
		// The button is drawn as a label. Clicks are detected separately through
		// MainUI.MatrixButtonTest, and only after the lockout has expired.
		UnityEngine.GUI.Label(theRect2, (!missionArchiveDB.thisRepresentsSideMissions) ? "Replay" : "View", this.mui.uiSkin.customStyles[11]);
		if (!(this.buttonTimeOut > 0f))
		{
			if (MainUI.MatrixButtonTest(theRect2))
			{
				UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Accessing: ", missionArchiveDB.missionName));
				// The lockout restarts and the click sound plays before any loading, so an entry
				// with an empty prefab path still only sounds and locks.
				this.buttonTimeOut = 1f;
				this.mui.PlayClip(this.mui.buttonClick);
				if (missionArchiveDB.prefabFilePath != string.Empty)
				{
					// Resources.Load yields null when no GameObject exists at the path. In that
					// case only a log line is written, and the UI stays paused.
					UnityEngine.GameObject gameObject = UnityEngine.Resources.Load(missionArchiveDB.prefabFilePath) as UnityEngine.GameObject;
					if (gameObject == null)
					{
						UnityEngine.Debug.Log("MISSION ARCHIVE: Mission Prefab Filepath is not valid.");
					}
					else
					{
						UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(gameObject);
						if (gameObject2 != null)
						{
							// If the spawned prefab has a MissionThreadUI, it stops defaulting to
							// the latest unlocked mission and starts at this entry's missionIndex.
							if (gameObject2.GetComponent(typeof(MissionThreadUI)) != null)
							{
								MissionThreadUI missionThreadUI = (MissionThreadUI)gameObject2.GetComponent(typeof(MissionThreadUI));
								missionThreadUI.useLatestUnlockedMissionByDefault = false;
								missionThreadUI.currentMission = missionArchiveDB.missionIndex;
							}
						}
						// Only a successful spawn unpauses the UI, which leaves the menu.
						this.buttonTimeOut = 1f;
						this.mui.UnPause();
					}
				}
			}
		}
		// White with the fade alpha is restored so the next row or caller starts from the same
		// GUI.color.
		UnityEngine.GUI.color = UnityEngine.Color.white;
		float num3 = this.alpha;
		UnityEngine.Color color3 = UnityEngine.GUI.color;
		float num4;
		color3.a = (num4 = num3);
		UnityEngine.Color color4;
		UnityEngine.GUI.color = (color4 = color3);
	}
	/// <summary>
	/// Chooses the text by exact match on DialogLocalization.language. Any unlisted language gets a
	/// longer English text that differs from the "English" branch.
	/// </summary>
	public virtual string InfoText()
	{
		if (DialogLocalization.language == "English")
		{
			return "The Mission Archive screen allows you to replay any previously completed mission.\n\nUnlock the mysteries of The Event by completing higher difficulty modes and unlocking Data Logs.\n\nHone your skills with greater challenges, uncover more Salvage, approach situations differently, and earn unique achievements as you tame the chaos of a city gone mad.";
		}
		if (DialogLocalization.language == "Chinese")
		{
			return "团存档屏幕让你可以重播任何先前完成的任务。\n\n通过完成更高的难度模式和解锁数据日志解开事件的谜团。\n\n磨练自己的技能有更大的挑战，发掘更多的救助，方式不同的情况，并获得独特的成就，你驯服一个城市发狂的混乱。";
		}
		if (DialogLocalization.language == "Korean")
		{
			return "미션 아카이브 화면은 이전에 완료 임무를 재생할 수 있습니다. \n\n높은 난이도 모드를 완료하고 데이터 로그를 풀어 이벤트의 신비를 잠금을 해제합니다.\n\n더 큰 도전과 기술을 연마 다르게 더 회수, 접근 상황을 발견, 당신은 미쳤 도시의 혼란을 길들이기로 독특한 업적을 적립하실 수 있습니다.";
		}
		if (DialogLocalization.language == "Japanese")
		{
			return "ミッションアーカイブ]画面では、以前に完了したミッションを再生することができます。 \n\n高難易度モードを完了し、データログのロックを解除することで、イベントの謎のロックを解除します。\n\n、大きな課題とあなたのスキルを磨く異なっよりサルベージ、アプローチの状況を明らかにし、あなたが狂っ都市の混沌を飼いならすようにユニークな成果を獲得することができます。";
		}
		if (DialogLocalization.language == "Spanish")
		{
			return "La pantalla de Misión Archivo le permite reproducir cualquier misión completada anteriormente. \n\nDesbloquear los misterios de The Event completando niveles de dificultad más altos y el desbloqueo de registros de datos.\n\nPon a punto tus habilidades con desafíos mayores, descubrir más de Salvamento, situaciones de aproximación diferente y ganar logros singulares como a domesticar el caos de una ciudad se ha vuelto loco.";
		}
		if (DialogLocalization.language == "Italian")
		{
			return "La schermata Mission Archive consente di riprodurre qualsiasi missione precedentemente completato.\n\nSbloccare i misteri di The Event completando livelli di difficoltà più elevati e lo sblocco dei log di dati.\n\nAffina le tue abilità con grandi sfide, scoprire più Salvage, situazioni approccio diverso, e guadagnare realizzazioni uniche a domare il caos di una città impazzita.";
		}
		if (DialogLocalization.language == "German")
		{
			return "Die Mission Archiv Bildschirm können Sie alle zuvor abgeschlossenen Mission zu wiederholen.\n\nEntsperren Sie die Geheimnisse der Veranstaltung durch Ausfüllen höheren Schwierigkeitsarten und Entriegelung Datenprotokolle.\n\nErweitern Sie Ihre Fähigkeiten mit größeren Herausforderungen, entdecken mehr Salvage, Ansatz Situationen anders, und verdienen einzigartigen Leistungen, wie Sie das Chaos einer Stadt verrückt zu zähmen.";
		}
		if (DialogLocalization.language == "French")
		{
			return "L'écran Archive mission vous permet de rejouer une mission déjà terminée.\n\nPercer les mystères de l'événement en remplissant les modes de difficulté plus élevés et le déverrouillage de journaux de données.\n\nAiguisez vos compétences avec de plus grands défis, découvrir plus Salvage, les situations d'approche différente, et gagner des réalisations uniques que vous dompter le chaos d'une ville devenue folle.";
		}
		if (DialogLocalization.language == "Portuguese")
		{
			return "A tela Arquivo Missão permite reproduzir qualquer missão previamente concluído.\n\nDesvende os mistérios do evento através do preenchimento de modos de dificuldade mais altos e desbloqueio de dados Logs.\n\nAprimore suas habilidades com desafios maiores, descobrir mais Salvage, situações de abordagem diferente, e ganhar realizações únicas como você domar o caos de uma cidade enlouquecido.";
		}
		if (!(DialogLocalization.language == "Russian"))
		{
			return "The Mission Archive screen allows you to replay any previously completed mission, and unlock the mysteries of The Event by completing higher difficulty modes, and unlocking Data Logs.\n\nHone your skills with greater challenges, uncover more Salvage, approach situations differently, hunt for hidden valuables you may have missed, and earn unique achievements as you tame the chaos of a city gone mad.";
		}
		return "Экран Миссия Архив позволяет воспроизводить все ранее заполненную миссию.\n\nОткрой тайны мероприятия, заполнив более высокие уровня сложности и разблокирование журналов данных.\n\nПовысить свое мастерство с большими трудностями, раскрыть больше бабло, подход ситуаций по-разному, и заработать уникальные достижения, как вы укротить хаос города сошел с ума.";
	}
	/// <summary>
	/// Language selection works as in InfoText. Only the English text and the fallback are prefixed
	/// with a newline, which moves them down one line in the row.
	/// </summary>
	public virtual string NotAZoneText()
	{
		if (DialogLocalization.language == "English")
		{
			return Boo.Lang.Runtime.RuntimeServices.op_Addition("\n", "The Mission Archive is not available during missions.");
		}
		if (DialogLocalization.language == "Chinese")
		{
			return "团存档不可用时任务。";
		}
		if (DialogLocalization.language == "Korean")
		{
			return "미션 아카이브 임무를하는 동안 사용할 수 없습니다.";
		}
		if (DialogLocalization.language == "Japanese")
		{
			return "ミッションアーカイブは任務中には使用できません。";
		}
		if (DialogLocalization.language == "Spanish")
		{
			return "El Archivo de la misión no está disponible durante las misiones.";
		}
		if (DialogLocalization.language == "Italian")
		{
			return "L'Archivio missione non è disponibile durante le missioni.";
		}
		if (DialogLocalization.language == "German")
		{
			return "Die Mission Archiv ist nicht bei Einsätzen zur Verfügung.";
		}
		if (DialogLocalization.language == "French")
		{
			return "Les Archives Mission n'est pas disponible lors des missions.";
		}
		if (DialogLocalization.language == "Portuguese")
		{
			return "O Arquivo Missão não está disponível durante as missões.";
		}
		if (DialogLocalization.language == "Russian")
		{
			return "Миссия Архив недоступна во время миссий.";
		}
		return Boo.Lang.Runtime.RuntimeServices.op_Addition("\n", "The Mission Archive is not available during missions.");
	}
	/// <summary>
	/// Sets the same values again as the field initializers.
	/// </summary>
	public UITAB_MissionArchive()
	{
		this.originalWidth = 960f;
		this.originalHeight = 640f;
		this.footerText = string.Empty;
		this.footerTextBlack = string.Empty;
	}
}
