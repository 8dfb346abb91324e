/*
 * Removes this pickup at start if its linked key is already set in Engine. Otherwise it checks
 * every 0.2 seconds for the player nearby. On pickup it sets the key to 1, spawns up to two
 * prefabs at its own position and rotation, and destroys itself, so a collected sample stays gone
 * on later loads.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupBiosamples : MonoBehaviour
{
	public float proximity;
	public Transform createPrefabOnDestroy;
	public Transform createPrefabOnDestroy2;
	public string linkToPlayerPrefKey;

	public PickupBiosamples()
	{
		proximity = 2;
		linkToPlayerPrefKey = "PRISTINE_DRBANKS_BIOSAMPLE_A1";
	}

	public virtual void Start()
	{
		bool keyExists = true;
		if ((UnityEngine.Object)Engine.com != (UnityEngine.Object)null)
		{
			if (linkToPlayerPrefKey != string.Empty)
			{
				// Destroy takes effect at the end of the frame, so the InvokeRepeating below still
				// runs, but the object is gone before the first Track call at 0.2 seconds.
				if (Engine.HasKey(linkToPlayerPrefKey) == keyExists)
				{
					UnityEngine.Object.Destroy((UnityEngine.Object)((Component)this).gameObject);
				}
			}
		}
		InvokeRepeating("Track", 0.2f, 0.2f);
	}

	public virtual void Track()
	{
		if ((UnityEngine.Object)Actors.player != (UnityEngine.Object)null)
		{
			// Pickup needs a distance strictly below proximity: with the default of 2, a player
			// 1.9 units away collects it and one at 2.0 does not.
			if (!(Vector3.Distance(((Component)this).transform.position, Actors.player.position) >= proximity))
			{
				print("PICKUP BIOSAMPLE: Player Picked Up Item");
				if ((UnityEngine.Object)Engine.com != (UnityEngine.Object)null)
				{
					if (linkToPlayerPrefKey != string.Empty)
					{
						Engine.SetInt(linkToPlayerPrefKey, 1);
					}
				}
				if ((UnityEngine.Object)createPrefabOnDestroy != (UnityEngine.Object)null)
				{
					UnityEngine.Object.Instantiate((UnityEngine.Object)createPrefabOnDestroy, ((Component)this).transform.position, ((Component)this).transform.rotation);
				}
				if ((UnityEngine.Object)createPrefabOnDestroy2 != (UnityEngine.Object)null)
				{
					UnityEngine.Object.Instantiate((UnityEngine.Object)createPrefabOnDestroy2, ((Component)this).transform.position, ((Component)this).transform.rotation);
				}
				UnityEngine.Object.Destroy((UnityEngine.Object)((Component)this).gameObject);
			}
		}
	}
}
