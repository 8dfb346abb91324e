/*
 * Two timed health panels drawn with IMGUI: other scripts write a side's name, portrait, health
 * values and show time, Update counts each show time down by frame time, and OnGUI draws every
 * side whose time is still above zero.
 */
using System;
using UnityEngine;

// The enemy and ally health panels (portrait, name, bar). Callers fill a side and set its show time; it counts down
// and the panel fades out over its last second.
[Serializable]
public class ActorStatsUI : MonoBehaviour
{
	[NonSerialized]
	public static ActorStatsUI com;

	public ActorStatsUI_LocalizedSkins skins;
	private GUISkin skin;
	public Texture2D white;

	public float enemyHealth;
	public float enemyMaxHealth;
	public string enemyActorName;
	public Texture2D enemyPortrait;
	public float enemyShowTime;

	public float allyHealth;
	public float allyMaxHealth;
	public string allyActorName;
	public Texture2D allyPortrait;
	public float allyShowTime;

	public virtual void Awake()
	{
		com = this;
	}

	public virtual void Start()
	{
		string l = DialogLocalization.language;
		// Any language not listed here, English included, gets the english skin path.
		string path = l == "Chinese" ? skins.chinese : l == "Korean" ? skins.korean : l == "Japanese" ? skins.japanese :
			l == "German" ? skins.german : l == "French" ? skins.french : l == "Spanish" ? skins.spanish : l == "Italian" ? skins.italian :
			l == "Portuguese" ? skins.portuguese : l == "Russian" ? skins.russian : skins.english;
		// If nothing at that path is a GUISkin, the cast gives null and OnGUI keeps the default
		// skin.
		skin = Resources.Load(path, typeof(GUISkin)) as GUISkin;
	}

	public virtual void Update()
	{
		if (enemyShowTime > 0) enemyShowTime -= Time.deltaTime;
		if (allyShowTime > 0) allyShowTime -= Time.deltaTime;
	}

	public virtual void OnGUI()
	{
		if (skin != null) GUI.skin = skin;
		// Lays out on a 960 by 640 virtual screen scaled to the real one, so the enemy panel at x
		// 620 to 940 sits on the right and the ally panel at x 20 on the left.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		if (enemyShowTime > 0) Panel(new Rect(620, 70, 320, 64), enemyActorName, enemyPortrait, enemyHealth, enemyMaxHealth, enemyShowTime);
		if (allyShowTime > 0) Panel(new Rect(20, 70, 320, 64), allyActorName, allyPortrait, allyHealth, allyMaxHealth, allyShowTime);
		// Resetting the colour keeps a faded alpha from tinting GUI drawn after this.
		GUI.color = Color.white;
	}

	public virtual void Panel(Rect r, string actorName, Texture2D portrait, float health, float maxHealth, float showTime)
	{
		// Alpha equals the remaining show time capped at 1, so a panel with 0.5 seconds left is
		// half transparent.
		GUI.color = new Color(1, 1, 1, Mathf.Clamp01(showTime));
		if (portrait != null) GUI.DrawTexture(new Rect(r.x, r.y, r.height, r.height), portrait);
		GUI.Label(new Rect(r.x + r.height + 8, r.y, r.width - r.height - 8, 24), actorName);
		// Bar width is the text area (320 - 64 - 8 = 248) times the health fraction clamped to
		// 0..1, so 25 of 50 health gives 124.
		Rect bar = new Rect(r.x + r.height + 8, r.y + 30, (r.width - r.height - 8) * Mathf.Clamp01(health / maxHealth), 20);
		if (white != null) GUI.DrawTexture(bar, white);
		// Both values are rounded up, so 24.2 of 50 shows as 25 / 50.
		GUI.Label(new Rect(bar.x, bar.y, r.width - r.height - 8, 24), Mathf.Ceil(health) + " / " + Mathf.Ceil(maxHealth));
	}
}
