/*
 * Records per-level achievements as flag keys in Engine storage, built from a level code. Awake
 * publishes the instance and copies the inspector code into static state, Start loads the
 * difficulty, and OnDestroy clears both, so the static methods only act while an instance is
 * alive. The SM_ methods are instance entry points that call the static versions with the
 * notification shown.
 */
using System;
using UnityEngine;


[System.Serializable]
public class PBAchievement : MonoBehaviour
{
	/// <summary>
	/// Leaving this default value disables every unlock, because each Achievement method rejects
	/// it.
	/// </summary>
	public string levelAchievementCode = "ZONES_PRISTINE_THREADNAME_MISSIONNAME";
	public static PBAchievement com;
	public static int difficulty;
	public static string code = string.Empty;
	
	/* -------------------------------------------------------------------------------
	 * Awake and OnDestroy
	 */
	public void Awake ()
	{
        com = this;
		code = levelAchievementCode;
	}
	public void OnDestroy ()
	{
		// After this, unlock calls are ignored until another instance's Awake sets the code again.
		code = string.Empty;
		difficulty = 0;
	}
	
	
	/* -------------------------------------------------------------------------------
	 * Start
	 */
	public void Start () 
	{
		if (Engine.HasKey("Difficulty")) {
			// If the key is absent, difficulty keeps its current value, which is 0 after
			// OnDestroy.
			difficulty = Engine.GetInt("Difficulty");
		}
	}
	
	
	/* -------------------------------------------------------------------------------
	 * Achievements
	 */

	// ACHIEVEMENT 1 - finish on difficulty 2
	public void SM_CheckPBDifficultyAchievement()
	{
		CheckPBDifficultyAchievement(true);
	}
	public static void CheckPBDifficultyAchievement(bool showNotification)
	{
		// Only exactly 2 counts; any other value does nothing.
		if (difficulty == 2) {
			Achievement1Complete(showNotification);
		}
	}
	
	public void SM_Achievement1Complete()
	{
		Achievement1Complete(true);
	}
	public static void Achievement1Complete(bool showNotification)
	{
		// The HasKey check makes the unlock one-time: with code "A", the first call writes
		// "A_ACHIEVEMENT1" = 1, and later calls return without a notification.
		if (code != string.Empty && code != "ZONES_PRISTINE_THREADNAME_MISSIONNAME" && !Engine.HasKey(code + "_ACHIEVEMENT1")) {	
			Engine.SetInt(code + "_ACHIEVEMENT1", 1);
			Debug.Log("PB ACHIEVEMENT: Achievement 1 Unlocked");
			if (showNotification==true) {NotificationUI.Add(NOTIFICATION_TYPE.ACHIEVEMENT, null, "You have earned an achievement!");}
		}
	}
	
	public void SM_Achievement2Complete()
	{
		Achievement2Complete(true);
	}
	public static void Achievement2Complete(bool showNotification)
	{
		if (code != string.Empty && code != "ZONES_PRISTINE_THREADNAME_MISSIONNAME" && !Engine.HasKey(code + "_ACHIEVEMENT2")) {	
			Engine.SetInt(code + "_ACHIEVEMENT2", 1);
			Debug.Log("PB ACHIEVEMENT: Achievement 2 Unlocked");
			if (showNotification==true) {NotificationUI.Add(NOTIFICATION_TYPE.ACHIEVEMENT, null, "You have earned an achievement!");}
		}
	}

	public void SM_Achievement3Complete()
	{
		Achievement3Complete(true);
	}
	/// <summary>
	/// Follows the same one-time pattern, with the "_ACHIEVEMENT3" suffix.
	/// </summary>
	public static void Achievement3Complete(bool showNotification)
	{
		if (code != string.Empty && code != "ZONES_PRISTINE_THREADNAME_MISSIONNAME" && !Engine.HasKey(code + "_ACHIEVEMENT3")) {	
			Engine.SetInt(code + "_ACHIEVEMENT3", 1);
			Debug.Log("PB ACHIEVEMENT: Achievement 3 Unlocked");
			if (showNotification==true) {NotificationUI.Add(NOTIFICATION_TYPE.ACHIEVEMENT, null, "You have earned an achievement!");}
		}
	}
}
