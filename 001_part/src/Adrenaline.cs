using UnityEngine;
using System;

// Adrenaline rush: halves the damage the player takes while duration runs. Charges are stored in
// pc.stats.adrenaline (1 + skills.adrenaline at most); kills by the player refill one (Setup).
[Serializable]
public class Adrenaline : MonoBehaviour {
	[NonSerialized]
	public static PlayerController pc;
	[NonSerialized]
	public static float duration;
	[NonSerialized]
	public static float blockTimer;
	[NonSerialized]
	private static Adrenaline com;

	public float rushTime = 3;

	public virtual void Awake () {
		com = this;
		duration = 0;
		blockTimer = 0;
	}

	public virtual void Start () {
		pc = (PlayerController)GetComponent(typeof(PlayerController));
	}

	public virtual void Update () {
		if (duration > 0) duration -= Time.deltaTime;
		if (blockTimer > 0) blockTimer -= Time.deltaTime;
	}

	public static void Setup () {
		if (PlayerController.pc == null) return;
		pc = PlayerController.pc;
		if (com == null) pc.gameObject.AddComponent(typeof(Adrenaline));
		pc.stats.adrenaline = Mathf.Min(pc.stats.adrenaline + 1, 1 + (int)pc.skills.adrenaline);
	}

	public static void Activate () {
		if (pc == null || com == null || duration > 0 || blockTimer > 0 || pc.stats.adrenaline <= 0) return;
		pc.stats.adrenaline--;
		duration = com.rushTime + 0.25f * pc.skills.adrenaline;
		blockTimer = duration + 1;
		GlobalAchievements.ResetCounterAfterAdrenaline();
	}
}
