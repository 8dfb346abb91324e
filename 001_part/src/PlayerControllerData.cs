/*
 * Serializable data holders that PlayerController exposes in the inspector and reads or writes
 * every frame: hit audio, cloak materials and state, stun and reload timers, stats, XP, skills,
 * ammo, cached component references, attach points and an id and alias record. They hold no logic
 * of their own.
 */
using UnityEngine;
using System;


[System.Serializable]
public class PlayerControllerAudio {
public AudioSource source;
public AudioClip die;
public AudioClip hurt1;
public AudioClip hurt2;
public AudioClip roll;
public AudioClip jump;
/// <summary>
/// SetupCachedPlayerAudio sets this to true even when it gets the wrong number of clips.
/// </summary>
public bool clipsReady;
}

[System.Serializable]
public class CloakingClass {
public Renderer[] renderers;
public Material[] standard;
public Material[] cloaked;
/// <summary>
/// Lerp targets indexed by body material slot; each array needs at least as many entries as
/// bodyRenderer has materials.
/// </summary>
public Material[] cloakedFull;
public Material[] cloakedNone;
public bool fadeIn;
public bool fadeOut;
/// <summary>
/// Set when the cloak activates, from the renderer named "Body".
/// </summary>
public Renderer bodyRenderer;
}

[System.Serializable]
public class PlayerStun {
public bool stunned;
public float countdown;
/// <summary>
/// The full stun duration; zeroed when the stun ends.
/// </summary>
public float originalCountdown;
}

[System.Serializable]
public class PlayerStatistics {

	public PLAYER_CLASSES playerClass = PLAYER_CLASSES.TACTICAL;
	public PLAYER_SEX sex = PLAYER_SEX.MALE;

	public string name = "Menelaos";
	public Color skinTone = new Color (0.95f, 0.73f, 0.67f);

	public float evasionSpeed = 1.15f;
	public float health = 100;
	public float maxHealth = 100;
	public float regeneration = 0.01f;
	public float criticalChance = 10;
	public int adrenaline = 1;

	public bool cloakEnabled;
	public bool cloakReady;
	public float cloakCounter;
	/// <summary>
	/// Seconds of recharge before the cloak is ready again.
	/// </summary>
	public float maxCloakTimer = 5;
	public float cloakCooldown;
	public float cloakDuration = 3f;

	public PlayerXP xp;

	public float armor = 5f;
	public float stealthReduction = .5f;
}

[System.Serializable]
public class PlayerXP {
public int level;
public float current;
public float max;
}

[System.Serializable]
public class CharacterSkills {
public int map;
public int aim;
public int stealth;
public float strength;
public float marksman;
public float lockpick;
public float adrenaline;
public float toughness;
public float demolitions;
public float medic;
}

[System.Serializable]
public class PlayerReload {
public AudioSource source;
public AudioClip clip;
public bool reloading;
public float reloadTime = 2;
public float countdown;
/// <summary>
/// A clip of this many rounds is restored at the end of each reload.
/// </summary>
public int bulletsPerClip;
public int bulletsLeft;
}

[System.Serializable]
public class PlayerAmmo {
public bool runOnce;
public int ammoIndex;
/// <summary>
/// Refreshed from the inventory every frame; -1 counts as unlimited.
/// </summary>
public int ammoQuantity;
}

[System.Serializable]
public class PlayerReferences {
public PlayerInventory pi;
public PlayerAnimations pa;
public Transform smoothRotation;
public Renderer playerRenderer;
public Transform currentAttackTarget;
public CapsuleCollider cc;
}

[System.Serializable]
public class PlayerAttachPoints {
public Transform body;
public Transform customHead;
public Transform head;
public Transform chest;
public Transform leftShoulder;
public Transform rightShoulder;
public Transform leftHand;
public Transform rightHand;
public Transform leftLeg;
public Transform rightLeg;
public Transform leftWeaponPivot;
public Transform rightWeaponPivot;
}

[System.Serializable]
public class PlayerControllerGC {
public bool isMine;
public string playerID;
public string playerAlias;
}
