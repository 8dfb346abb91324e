using UnityEngine;
using System;

// A weapon the player (or a turret) holds. A loose weapon prefab instantiated from Resources (PlayerInventory,
// the inventory tab) equips itself: it replaces the player's weapon of its kind and goes into that hand's pivot.
[Serializable]
public class WeaponController : MonoBehaviour {
	public int id;
	public WR_WEAPONTYPE type;
	public WeaponClass weapon;

	public virtual void Start () {
		if (transform.parent != null) return;
		GameObject player = GameObject.Find("Player");
		if (player == null) return;
		PlayerController pc = (PlayerController)player.GetComponent(typeof(PlayerController));
		if (pc == null) return;
		WeaponController old = (type == WR_WEAPONTYPE.MELEE) ? pc.melee : pc.ranged;
		if (old != null) Destroy(old.gameObject);
		Transform pivot;
		if (type == WR_WEAPONTYPE.MELEE) {
			pc.melee = this;
			pivot = pc.attachPoints.rightWeaponPivot;
			PlayerAnimations pa = (PlayerAnimations)player.GetComponent(typeof(PlayerAnimations));
			MeleeWeaponTrail trail = (MeleeWeaponTrail)GetComponentInChildren(typeof(MeleeWeaponTrail));
			if (pa != null && trail != null) pa.trail = trail;
		} else {
			pc.ranged = this;
			pivot = pc.attachPoints.leftWeaponPivot;
		}
		if (pivot != null) {
			Vector3 localPosition = transform.position;
			Quaternion localRotation = transform.rotation;
			transform.parent = pivot;
			transform.localPosition = localPosition;
			transform.localRotation = localRotation;
		}
		if (PlayerController.pc != null && pc.melee != null && pc.ranged != null) PlayerController.UpdateAmmoIndex();
	}
}
