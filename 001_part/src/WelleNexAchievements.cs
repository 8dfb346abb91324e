/*
 * Keeps an in-memory list of reported achievement names. Set goes through the static com from
 * Awake, ignores repeats and logs progress against achievements.Length, e.g. "(3 / 10)".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Records the achievements the game reports for the studio's account service.
[Serializable]
public class WelleNexAchievements : MonoBehaviour
{
	[NonSerialized]
	public static WelleNexAchievements com;
	public string[] achievements;
	private List<string> unlocked = new List<string>();

	public virtual void Awake()
	{
		com = this;
	}

	public static void Set(string achievementName)
	{
		if (com.unlocked.Contains(achievementName)) return;
		com.unlocked.Add(achievementName);
		Debug.Log("WELLENEX ACHIEVEMENTS: Unlocked " + achievementName + " (" + com.unlocked.Count + " / " + com.achievements.Length + ")");
	}
}
