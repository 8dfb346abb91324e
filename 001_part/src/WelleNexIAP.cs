using System;
using UnityEngine;

// In-app purchases. The billing service here answers unpaid: no purchase or restore ever succeeds,
// so a product counts as bought only where the game recorded its REWARD_ key.
[Serializable]
public class WelleNexIAP : MonoBehaviour
{
	[NonSerialized]
	public static WelleNexIAP com;
	private static string[] products = new string[] { "Play Offline Without Ads", "Unlock Player Customization", "Unlock Campaign 1", "Salvage Doubler", "Premium Pack" };
	private static string[] rewardKeys = new string[] { "REWARD_REMOVE_VUNGLE_ADS", "REWARD_UNLOCK_PLAYER_CUSTOMIZATION", "REWARD_UNLOCK_CAMPAIGN1", "REWARD_SALVAGE_DOUBLER", "REWARD_UNLOCK_PREMIUM" };

	public virtual void Awake()
	{
		com = this;
	}

	public virtual bool HasProductBeenPurchased(string product)
	{
		int i = Array.IndexOf(products, product);
		return i >= 0 && PlayerPrefs.HasKey(rewardKeys[i]);
	}

	// The store gives no price: it is not reachable.
	public virtual string GetProductPriceLabel(string product)
	{
		return HasProductBeenPurchased(product) ? "Purchased" : "Unavailable";
	}

	public virtual void Buy(string product)
	{
		Debug.Log("WELLENEX IAP: Buying " + product + " ... failed: the store answered unpaid.");
	}

	public virtual void Restore()
	{
		Debug.Log("WELLENEX IAP: Restore ... no purchases to restore.");
	}
}
