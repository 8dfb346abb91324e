using UnityEngine;
using System;
using System.Collections;

// On the player's animated model: passes the clips' events on to the player's scripts. The clips carry no
// events here, so it watches their normalized time and fires each event when its point is passed.
[Serializable]
public class AnimationEventCatcher : MonoBehaviour {
	public AudioClip drop;
	private PlayerAnimations pa;
	private CameraRelativeControl crc;
	private PlayerController pc;
	private Hashtable before = new Hashtable();

	public virtual void Start () {
		pa = (PlayerAnimations)GetComponentInParent(typeof(PlayerAnimations));
		crc = (CameraRelativeControl)GetComponentInParent(typeof(CameraRelativeControl));
		pc = (PlayerController)GetComponentInParent(typeof(PlayerController));
	}

	public void PlayDrop () {
		if (audio != null && drop != null) audio.PlayOneShot(drop);
	}

	public virtual void LateUpdate () {
		if (pa == null || pa.anim == null) return;
		AnimationNames n = pa.names;
		if (Passed(n.melee1, 0.1f) || Passed(n.melee2, 0.1f) || Passed(n.melee3, 0.1f)) pc.AutoFaceEnemy();
		if (Passed(n.melee1, 0.4f) || Passed(n.melee2, 0.4f)) pc.Attack(false);
		if (Passed(n.melee3, 0.4f) || Passed(n.jumpAttack, 0.6f)) pc.Attack(true);
		if (Passed(n.jumpAttack, 0.95f)) pa.JumpStop();
		if (Passed(n.jump, 0.95f) || Passed(n.jumpAttack, 0.95f)) crc.JumpComplete();
		if (Passed(n.stealthKill, 0.5f)) pa.SendStealthKillToAIC();
		if (Passed(n.stealthKill, 0.95f)) pa.StartCoroutine(pa.StealthKillComplete());
		foreach (string clip in new string[] { n.melee1, n.melee2, n.melee3, n.jump, n.jumpAttack, n.stealthKill }) {
			AnimationState state = pa.anim[clip];
			before[clip] = (state != null && state.enabled) ? state.normalizedTime : 0f;
		}
	}

	private bool Passed (string clip, float point) {
		AnimationState state = pa.anim[clip];
		if (state == null || !state.enabled) return false;
		float last = before.ContainsKey(clip) ? (float)before[clip] : 0f;
		return last < point && state.normalizedTime >= point;
	}
}
