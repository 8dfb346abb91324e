/*
 * Each physics step waits for MainUI.useMelee to become false, then once spawns the popup prefab
 * for the current camera style. When a popup exists and GetAmmoQuantity(0) returns 0, it sends
 * Stop and destroys itself.
 */
using UnityEngine;
using System;

[Serializable]
public class ThirdIntroLevel_SZC_WaitForRangedWeapon : MonoBehaviour
{
	public GameObject createPopup;
	public GameObject createPopupFollow;
	GameObject popup;
	bool doOnce;
	
	public void FixedUpdate ()
	{
		if ((doOnce == false) && (popup == null) && (MainUI.useMelee == false)) {
			// In any other camera style no popup is made, and doOnce stops it from retrying.
			doOnce = true;
			if (CamMode.com.current == PB_CAM_STYLE.THIRDPERSON) {
				if ((createPopup != null)) {
					popup = (GameObject)Instantiate (createPopup);			
				}
			} else if (CamMode.com.current == PB_CAM_STYLE.FOLLOW) {
				if ((createPopupFollow != null)) {
					popup = (GameObject)Instantiate (createPopupFollow);
				}
			}			
		}
		if ((popup != null) && (PlayerInventory.GetAmmoQuantity (0) == 0)) {			
			popup.SendMessage ("Stop");
			Destroy (gameObject);
		}	
	}
	
	
}
