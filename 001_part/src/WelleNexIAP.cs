/*
 * Maps store products to PlayerPrefs reward keys by position, recording products[i] by setting
 * rewardKeys[i] to 1. Buy records a product only when store.Purchase returns true, and Restore
 * records each product the store returns. HasProductBeenPurchased and GetProductPriceLabel read
 * that key back.
 */
using System;
using UnityEngine;

// In-app purchases through the app store (Billing): a product the store confirms bought or restored is recorded
// under its REWARD_ key, which the game reads (Engine, LDC_IAP_Linker).
[Serializable]
public class WelleNexIAP : MonoBehaviour
{
	[NonSerialized]
	public static WelleNexIAP com;
	[NonSerialized]
	public Billing.IStore store = new Billing.Store();
	private static string[] products = new string[] { "Play Offline Without Ads", "Unlock Player Customization", "Unlock Campaign 1", "Salvage Doubler", "Premium Pack" };
	/// <summary>
	/// Must keep the same length and order as products, since Record and HasProductBeenPurchased
	/// index both arrays with one i.
	/// </summary>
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

	public virtual string GetProductPriceLabel(string product)
	{
		// ?? binds tighter than ?:, so an unbought product with no store price shows
		// "Unavailable".
		return HasProductBeenPurchased(product) ? "Purchased" : store.PriceLabel(product) ?? "Unavailable";
	}

	public virtual void Buy(string product)
	{
		if (store.Purchase(product))
			Record(product);
		else
			Debug.Log("WELLENEX IAP: Buying " + product + " ... failed: the store refused it.");
	}

	public virtual void Restore()
	{
		foreach (string product in store.Restore())
			Record(product);
	}

	private void Record(string product)
	{
		int i = Array.IndexOf(products, product);
		// Names outside products are ignored, so they never write a key.
		if (i < 0) return;
		PlayerPrefs.SetInt(rewardKeys[i], 1);
		Debug.Log("WELLENEX IAP: " + product + " purchased.");
	}
}
