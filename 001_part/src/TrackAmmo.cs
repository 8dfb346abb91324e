/*
 * Watches one ammo quantity in the player inventory. Once it falls to a threshold, it spawns one
 * set of objects, destroys another set and then removes itself. Checking begins after a delay and
 * repeats once per second through InvokeRepeating.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class TrackAmmo : MonoBehaviour
{
	public int ammoIndex;

	public int whenQuantityReaches;

	/// <summary>
	/// Seconds to wait before the first check, 5 by default.
	/// </summary>
	public int starTrackingAfterHowManySeconds;

	public GameObject[] createTheseGameObjects;

	public GameObject[] destroyTheseGameObjects;

	public TrackAmmo()
	{
		starTrackingAfterHowManySeconds = 5;
		createTheseGameObjects = new GameObject[0];
		destroyTheseGameObjects = new GameObject[0];
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds((float)starTrackingAfterHowManySeconds);
		InvokeRepeating("Track", (float)0, (float)1);
	}

	public new virtual void Track()
	{
		// The sum is computed as a long, so ammoIndex + 1 cannot overflow. The test fires at or
		// below the threshold: for example, ammoIndex 2 with whenQuantityReaches 0 triggers once
		// slot 2's quantity is 0 or less.
		if (
			PlayerInventory.db != null && !RuntimeServices.EqualityOperator(PlayerInventory.db.ammo, null) &&
			UnityScript.Lang.Extensions.get_length(PlayerInventory.db.ammo) >= (long) ((long)1 + ammoIndex) &&
			PlayerInventory.db.ammo[ammoIndex].quantity <= whenQuantityReaches)
		{
			Debug.Log(
				RuntimeServices.op_Addition(
					RuntimeServices.op_Addition(
						RuntimeServices.op_Addition(
							RuntimeServices.op_Addition("Track Ammo - Index ", ammoIndex),
							" has reached "
						),
						whenQuantityReaches
					),
					"."
				)
			);
			if (UnityScript.Lang.Extensions.get_length(createTheseGameObjects) > 0)
			{
				int num = 0;
				GameObject[] array = createTheseGameObjects;
				for (int length = ((Array)array).Length; num < length; num++)
				{
					GameObject gameObject = array[num];
					if ((UnityEngine.Object)gameObject != (UnityEngine.Object)null)
					{
						Instantiate(gameObject);
					}
				}
			}

			if (UnityScript.Lang.Extensions.get_length(destroyTheseGameObjects) > 0)
			{
				int num2 = 0;
				GameObject[] array2 = destroyTheseGameObjects;
				for (int length2 = ((Array)array2).Length; num2 < length2; num2++)
				{
					GameObject gameObject2 = array2[num2];
					if ((UnityEngine.Object)gameObject2 != (UnityEngine.Object)null)
					{
						Destroy(gameObject2);
					}
				}
			}
			// Destroying this object also ends the repeating Track calls, so the actions run a
			// single time.
			Destroy(((UnityEngine.Component)this).gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
