/// <summary>
/// Feeds store prices and reward unlock flags into DialogUI tokens. Start waits a second, pushes
/// the price labels once, starts a one-second refresh of the reward tokens and sets the Platform
/// token. Catch takes a five-element argument array, maps the display title at index 3 to a store
/// product ID and buys that product.
/// </summary>
[System.Serializable]
public class LDC_IAP_Linker : UnityEngine.MonoBehaviour
{
    public LDC_IAP_Linker() { }

    public virtual System.Collections.IEnumerator Start()
    {
        // If WelleNexIAP.com or DialogUI.dui is still missing after this delay, SetupPrices does
        // nothing and prices are never pushed, because only the reward keys repeat.
        yield return new UnityEngine.WaitForSeconds(1);
        SetupPrices();
        InvokeRepeating("UpdateLDCRewardKeys", 1, 1);
        // The Platform token is set whether or not the prices were set.
        DialogUI.API_SetToken("Platform", "android");
    }

    /// <summary>
    /// Each token receives a product's price label, and token names differ from product IDs; for
    /// example, FaceVoiceRoomPrice reads Unlock Player Customization.
    /// </summary>
    public virtual void SetupPrices()
    {
        if (null != WelleNexIAP.com && null != DialogUI.dui)
        {
            DialogUI.API_SetToken("PremiumPackPrice", WelleNexIAP.com.GetProductPriceLabel("Premium Pack"));
            DialogUI.API_SetToken("AdFreePrice", WelleNexIAP.com.GetProductPriceLabel("Play Offline Without Ads"));
            DialogUI.API_SetToken("FaceVoiceRoomPrice", WelleNexIAP.com.GetProductPriceLabel("Unlock Player Customization"));
            DialogUI.API_SetToken("DeitersonCampaignPrice", WelleNexIAP.com.GetProductPriceLabel("Unlock Campaign 1"));
            DialogUI.API_SetToken("SalvageDoublerPrice", WelleNexIAP.com.GetProductPriceLabel("Salvage Doubler"));
            UpdateLDCRewardKeys();
        }
    }

    /// <summary>
    /// Each reward token is 1 when its PlayerPrefs key exists and 0 otherwise; only the key's
    /// presence matters, not its stored value.
    /// </summary>
    public virtual void UpdateLDCRewardKeys()
    {
        if (null != WelleNexIAP.com && null != DialogUI.dui)
        {
            // Reaching XP level 30 grants the campaign reward for good: the key is written once
            // and kept, so the token stays 1 even if the level later reads lower.
            if (XP.level >= 30)
            {
                if (!UnityEngine.PlayerPrefs.HasKey("REWARD_UNLOCK_CAMPAIGN1")) UnityEngine.PlayerPrefs.SetInt("REWARD_UNLOCK_CAMPAIGN1", 1);
                DialogUI.API_SetToken("REWARD_UNLOCK_CAMPAIGN1", 1f);
            }
            else if (UnityEngine.PlayerPrefs.HasKey("REWARD_UNLOCK_CAMPAIGN1")) DialogUI.API_SetToken("REWARD_UNLOCK_CAMPAIGN1", 1f); else DialogUI.API_SetToken("REWARD_UNLOCK_CAMPAIGN1", 0f);
            if (UnityEngine.PlayerPrefs.HasKey("REWARD_UNLOCK_PREMIUM")) DialogUI.API_SetToken("REWARD_UNLOCK_PREMIUM", 1f); else DialogUI.API_SetToken("REWARD_UNLOCK_PREMIUM", 0f);
            if (UnityEngine.PlayerPrefs.HasKey("REWARD_SALVAGE_DOUBLER")) DialogUI.API_SetToken("REWARD_SALVAGE_DOUBLER", 1f); else DialogUI.API_SetToken("REWARD_SALVAGE_DOUBLER", 0f);
            if (UnityEngine.PlayerPrefs.HasKey("REWARD_UNLOCK_PLAYER_CUSTOMIZATION")) DialogUI.API_SetToken("REWARD_UNLOCK_PLAYER_CUSTOMIZATION", 1f); else DialogUI.API_SetToken("REWARD_UNLOCK_PLAYER_CUSTOMIZATION", 0f);
            if (UnityEngine.PlayerPrefs.HasKey("REWARD_REMOVE_VUNGLE_ADS")) DialogUI.API_SetToken("REWARD_REMOVE_VUNGLE_ADS", 1f); else DialogUI.API_SetToken("REWARD_REMOVE_VUNGLE_ADS", 0f);
        }
    }

    public virtual void Catch(string[] args)
    {
        // Anything but exactly five arguments is ignored. Index 2 is only logged, index 3 is
        // matched against display titles, and an unknown title buys nothing.
        if (null != args && 5 == args.Length && null != WelleNexIAP.com) if (args[3] == "Premium Pack")
            {
                UnityEngine.Debug.Log((((("Main Menu IAP Catcher - ButtonID: " + args[2]) + " - Buying: ") + "Premium Pack")));
                WelleNexIAP.com.Buy("Premium Pack");
            }
            else if (args[3] == "Ad-Free Offline Play")
            {
                UnityEngine.Debug.Log((((("Main Menu IAP Catcher - ButtonID: " + args[2]) + " - Buying: ") + "Ad-Free Offline Play")));
                WelleNexIAP.com.Buy("Play Offline Without Ads");
            }
            else if (args[3] == "FaceRoom & VoiceRoom")
            {
                UnityEngine.Debug.Log((((("Main Menu IAP Catcher - ButtonID: " + args[2]) + " - Buying: ") + "Unlock Player Customization")));
                WelleNexIAP.com.Buy("Unlock Player Customization");
            }
            else if (args[3] == "Dieterson Campaign")
            {
                UnityEngine.Debug.Log((((("Main Menu IAP Catcher - ButtonID: " + args[2]) + " - Buying: ") + "Unlock Campaign 1")));
                WelleNexIAP.com.Buy("Unlock Campaign 1");
            }
            else if (args[3] == "Salvage Doubler")
            {
                UnityEngine.Debug.Log((((("Main Menu IAP Catcher - ButtonID: " + args[2]) + " - Buying: ") + "Salvage Doubler")));
                WelleNexIAP.com.Buy("Salvage Doubler");
            }
    }
}
