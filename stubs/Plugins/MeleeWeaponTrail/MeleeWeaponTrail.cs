// Stand-in for the MeleeWeaponTrail plug-in: the sword trail emits while _emit is true (drawing is visual only).
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool _emit = true;
}
