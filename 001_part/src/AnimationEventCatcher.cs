using UnityEngine;
using System;
using System.Collections;

// On an animated model (the player's, an actor's): the clips' events land here, on the Animation's object, and each
// is passed on to the parent's script that does it.
[Serializable]
public class AnimationEventCatcher : MonoBehaviour {
	public AudioClip drop;
	private PlayerAnimations pa;
	private CameraRelativeControl crc;
	private PlayerController pc;
	private AI_ActorController aic;

	public virtual void Start () {
		pa = (PlayerAnimations)GetComponentInParent(typeof(PlayerAnimations));
		crc = (CameraRelativeControl)GetComponentInParent(typeof(CameraRelativeControl));
		pc = (PlayerController)GetComponentInParent(typeof(PlayerController));
		aic = (AI_ActorController)GetComponentInParent(typeof(AI_ActorController));
	}

	public void PlayDrop () {
		if (audio != null && drop != null) audio.PlayOneShot(drop);
	}

	public void AutoFaceEnemy () { pc.AutoFaceEnemy(); }
	public void Attack (int critical) { pc.Attack(critical != 0); }
	public void JumpStop () { pa.JumpStop(); }
	public void JumpComplete () { crc.JumpComplete(); }
	public void SendStealthKillToAIC () { pa.SendStealthKillToAIC(); }
	public void StealthKillComplete () { pa.StartCoroutine(pa.StealthKillComplete()); }

	public void MeleeAttack () { aic.MeleeAttack(); }
	public void MeleeAttackSound () { aic.MeleeAttackSound(); }
	public void BackToIdle () { aic.BackToIdle(); }
}
