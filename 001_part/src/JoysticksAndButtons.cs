using UnityEngine;
using System;

// What the on-screen controls allow in this scene (Scene copies its SceneControlSetup here).
[Serializable]
public class JoysticksAndButtonsSettings {
	public bool canAttack = true;
	public bool canJump = true;
	public bool canRoll = true;
	public bool canStealth = true;
	public bool canAbility = true;
	public bool canAdrenaline = true;
	public bool canWeaponSwitch = true;
	public GameObject[] attackRings = new GameObject[0];

	public virtual void HideAttackRings () {
		foreach (GameObject ring in attackRings) {
			if (ring != null) ring.SetActive(false);
		}
	}
}

[Serializable]
public class JoysticksAndButtons : MonoBehaviour {
	[NonSerialized]
	public static JoysticksAndButtons com;
	public JoysticksAndButtonsSettings settings = new JoysticksAndButtonsSettings();

	public virtual void Awake () {
		com = this;
	}

	// The touch attack button drives the attack latch (the desktop button sets it again in PlayerAnimations).
	public virtual void Update () {
		Joystick.attack = TouchButtons.attack && settings.canAttack;
	}
}
