/*
 * Keeps the player's experience, its level-up threshold and the level in Engine under the keys
 * XP_CURRENT, XP_MAX and XP_LEVEL. Copies of these sit in static ints and in the player's stats.
 * Start sets defaults, computes the threshold and finds the "Player" object. Gain adds experience,
 * rolls over into a new level, saves, and calls Refresh to copy the saved values back. All state
 * is static; Awake records the instance so the static methods can reach levelUpPrefab.
 */
using System;
using UnityEngine;

[System.Serializable]
public class XP : MonoBehaviour
{
	[NonSerialized]
	public static PlayerController pc;
	[NonSerialized]
	public static XP com;

	public GameObject levelUpPrefab;

	[NonSerialized]
	public static bool levelUpFlag;
	[NonSerialized]
	public static int current;
	[NonSerialized]
	public static int max;
	[NonSerialized]
	public static int level;

	[NonSerialized]
	public static int maximumLevelCap = 30;

	public virtual void Awake()
	{
		com = this;
		XP.maximumLevelCap = 30;
	}

	public virtual void Start()
	{
		if (!Engine.HasKey("XP_CURRENT"))
			Engine.SetFloat("XP_CURRENT", 1.0f);
		if (!Engine.HasKey("XP_LEVEL"))
			Engine.SetFloat("XP_LEVEL", 1.0f);

		// The threshold is level × LevelMultiplier(level); level 1 needs 1000.
		Engine.SetFloat("XP_MAX", Engine.GetFloat("XP_LEVEL") * XP.LevelMultiplier((int)Engine.GetFloat("XP_LEVEL")));

		XP.levelUpFlag = false;

		if (GameObject.Find("Player") != null && (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController)) != null)
		{
			XP.pc = (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController));
			XP.Refresh();

			// Level 1 gives 100 max health and level 5 gives 140, and health is refilled to match.
			XP.pc.stats.maxHealth = 90 + 10 * XP.level;
			XP.pc.stats.health = XP.pc.stats.maxHealth;
		}
	}

	/// <summary>
	/// Level 9 needs 9 × 1000 = 9000, level 10 needs 20000, and level 20 needs 60000.
	/// </summary>
	public static int LevelMultiplier(int playersCurrentLevel)
	{
		if (playersCurrentLevel < 20)
		{
			if (playersCurrentLevel < 10)
				return 1000;
			else
				return 2000;
		}
		else
			return 3000;
	}

	public static void Gain(float amount)
	{
		if (XP.pc != null && XP.pc.stats.xp.level < XP.maximumLevelCap)
		{
			float current = XP.current + amount;
			float level = XP.level;

			// For example, 800 + 300 against a max of 1000 leaves 100 and raises the level by one.
			// A leftover of exactly zero becomes 1. LevelUp runs before the new level is saved, so
			// it reads the previous XP.level; health is then set from the new level here.
			float threshold = XP.max;
			while (!(current < threshold) && level < XP.maximumLevelCap)
			{
				current -= threshold;
				if (!(current > 0))
					current = 1;
				level += 1;
				threshold = level * LevelMultiplier((int)level);
			}
			if (level > XP.level)
			{
				XP.LevelUp();
				XP.pc.stats.maxHealth = 90 + 10 * (int)level;
				XP.pc.stats.health = XP.pc.stats.maxHealth;
			}

			float max = level * LevelMultiplier((int)level);

			Engine.SetFloat("XP_CURRENT", current);
			Engine.SetFloat("XP_MAX", max);
			Engine.SetFloat("XP_LEVEL", level);
			XP.Refresh();
		}

		if (XP.pc != null && XP.pc.stats.xp.level >= XP.maximumLevelCap)
		{
			Engine.SetFloat("XP_CURRENT", 1);
			XP.Refresh();
		}
	}

	public static void LevelUp()
	{
		if (XP.pc != null && XP.pc.stats.xp.level < XP.maximumLevelCap)
		{
			XP.levelUpFlag = true;

			XP.pc.stats.maxHealth = 90 + 10 * XP.level;
			XP.pc.stats.health = XP.pc.stats.maxHealth;

			if (XP.pc != null && XP.com.levelUpPrefab != null)
			{
				GameObject levelUpFx = (GameObject)Instantiate(XP.com.levelUpPrefab);
				levelUpFx.transform.parent = XP.pc.transform;
				levelUpFx.transform.position = XP.pc.transform.position;
			}
		}
	}

	/// <summary>
	/// Each value is copied only if its key exists. XP.pc must already be set.
	/// </summary>
	public static void Refresh()
	{
		if (Engine.HasKey("XP_CURRENT"))
		{
			XP.pc.stats.xp.current = Engine.GetFloat("XP_CURRENT");
			XP.current = (int)Engine.GetFloat("XP_CURRENT");
		}
		if (Engine.HasKey("XP_MAX"))
		{
			XP.pc.stats.xp.max = Engine.GetFloat("XP_MAX");
			XP.max = (int)Engine.GetFloat("XP_MAX");
		}
		if (Engine.HasKey("XP_LEVEL"))
		{
			XP.pc.stats.xp.level = (int)Engine.GetFloat("XP_LEVEL");
			XP.level = (int)Engine.GetFloat("XP_LEVEL");
		}
	}

	public virtual void Main()
	{
	}
}
