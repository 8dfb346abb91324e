/*
 * Drives a tutorial step. Start enables melee, waits, spawns the intro prefabs and calls
 * PlayerInventory.SetAmmo(0, 2). After a further delay it polls Track once a second. When the
 * tracked ammo slot falls to the threshold, Track spawns and destroys the listed objects and
 * removes this trigger.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ThirdIntroLevel_CodeTrigger : MonoBehaviour
{
	[Header("Intro")]
	public float atStartWaitForSeconds = 1.0f;
	public GameObject[] atStartCreateTheseGameObjects = new GameObject[0];

	[Header("Track Ammo")]
	public int ammoIndex = 0;
	public int whenQuantityReaches = 0;
	public int startTrackingAfterHowManySeconds = 5;
	public GameObject[] createTheseGameObjects = new GameObject[0];
	public GameObject[] destroyTheseGameObjects = new GameObject[0];

	public IEnumerator Start ()
	{
		MainUI.useMelee = true;
		if ((atStartWaitForSeconds > 0)) {
			yield return new WaitForSeconds (atStartWaitForSeconds);
		}
		if ((atStartCreateTheseGameObjects != null)) {
			if (atStartCreateTheseGameObjects.Length > 0) {
				foreach (GameObject c in atStartCreateTheseGameObjects) {
					if ((bool)c) {
						Instantiate (c);
					}
				}
			}
		}
		if ((PlayerInventory.db != null)) {
			PlayerInventory.SetAmmo (0, 2);
		}
		yield return new WaitForSeconds ((float)startTrackingAfterHowManySeconds);
		// Track keeps repeating until this object is destroyed, which also cancels the invoke.
		InvokeRepeating ("Track", 0f, 1);
	}

	public void Track ()
	{
		if ((PlayerInventory.db != null)) {
			if ((PlayerInventory.db.ammo != null)) {
				// Bounds check: ammoIndex 2 needs at least 3 entries; with fewer, this poll does
				// nothing.
				if ((PlayerInventory.db.ammo.Length >= (ammoIndex + 1))) {
					// Uses <= so a quantity already at or below the threshold fires, e.g. 0 with
					// whenQuantityReaches 0.
					if ((PlayerInventory.db.ammo [ammoIndex].quantity <= whenQuantityReaches)) {
						Debug.Log ("Track Ammo - Index " + ammoIndex + " has reached " + whenQuantityReaches + ".");
						if (createTheseGameObjects.Length > 0) {
							foreach (GameObject go in createTheseGameObjects) {
								if ((go != null)) {
									Instantiate (go);
								}
							}
						}
						if (destroyTheseGameObjects.Length > 0) {
							foreach (GameObject go in destroyTheseGameObjects) {
								if ((go != null)) {
									Destroy (go);
								}
							}
						}
						Destroy (gameObject);
					}
				}
			}
		}
	}

}
