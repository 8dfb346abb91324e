/// <summary>
/// Drives a purchase screen for five upgrade products plus restore and continue buttons. Awake
/// hides two strips and disables every button. Start fills the labels and fades every Graphic in
/// the scene in over 1.6 seconds. After two seconds it re-enables the buttons and refreshes the
/// labels every quarter second. Buy, Restore and ContinueGame ignore presses in the first two
/// seconds after the level loads. ContinueGame sets contineButtonFlag, which freezes label
/// refreshes, and then disables the buttons and fades all collected graphics out before loading the
/// IntroVideo level.
/// </summary>
[System.Serializable]
public class IntroPremiumUpgradesUI : UnityEngine.MonoBehaviour
{
    [UnityEngine.Header("Strips")]
    public UnityEngine.GameObject playOfflineWithoutAdsStrip;

    public UnityEngine.GameObject playerCustomizationStrip;

    public UnityEngine.GameObject unlockDietersonCampaignStrip;

    public UnityEngine.GameObject salvageDoublerStrip;

    public UnityEngine.GameObject ultimatePremiumPackStrip;

    [UnityEngine.Header("Buttons")]
    public UnityEngine.UI.Selectable playOfflineWithoutAdsButton;

    public UnityEngine.UI.Selectable playerCustomizationButton;

    public UnityEngine.UI.Selectable unlockDietersonCampaignButton;

    public UnityEngine.UI.Selectable salvageDoublerButton;

    public UnityEngine.UI.Selectable ultimatePremiumPackButton;

    public UnityEngine.UI.Selectable restoreButton;

    public UnityEngine.UI.Selectable continueButton;

    [UnityEngine.Header("ButtonLabels")]
    public UnityEngine.UI.Text playOfflineWithoutAdsButtonLabel;

    public UnityEngine.UI.Text playerCustomizationButtonLabel;

    public UnityEngine.UI.Text unlockDietersonCampaignButtonLabel;

    public UnityEngine.UI.Text salvageDoublerButtonLabel;

    public UnityEngine.UI.Text ultimatePremiumPackButtonLabel;

    /// <summary>
    /// Every Graphic found in the scene at Start, used for both fade-in and fade-out; it is an
    /// empty array until Start fills it, so iterating it earlier does nothing.
    /// </summary>
    private UnityEngine.UI.Graphic[] allGraphics;

    /// <summary>
    /// Set once by ContinueGame and never cleared; it blocks a second continue and stops
    /// UpdateButtonLabelsAndStrips from changing labels during the fade-out.
    /// </summary>
    private bool contineButtonFlag;

    public IntroPremiumUpgradesUI() { allGraphics = new UnityEngine.UI.Graphic[0]; }

    /// <summary>
    /// Disables every button component before the first frame, so nothing is clickable during the
    /// fade-in; Start re-enables them after two seconds. The offline and premium pack strips hidden
    /// here are not shown again by this class.
    /// </summary>
    public virtual void Awake()
    {
        if (null != playOfflineWithoutAdsStrip) playOfflineWithoutAdsStrip.SetActive(false);
        if (null != ultimatePremiumPackStrip) ultimatePremiumPackStrip.SetActive(false);
        playOfflineWithoutAdsButton.enabled = false;
        playerCustomizationButton.enabled = false;
        unlockDietersonCampaignButton.enabled = false;
        salvageDoublerButton.enabled = false;
        ultimatePremiumPackButton.enabled = false;
        restoreButton.enabled = false;
        continueButton.enabled = false;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Labels are filled once immediately; the repeating refresh only begins two seconds later.
        UpdateButtonLabelsAndStrips();
        // FindObjectsOfType returns every active Graphic in the scene, not only those under this
        // object, so the whole scene fades.
        allGraphics = ((UnityEngine.UI.Graphic[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.UI.Graphic)));
        int index = 0;
        UnityEngine.UI.Graphic[] graphics = allGraphics;
        for (int count = graphics.Length; index < count; index++) if (null != graphics[index] && null != graphics[index].canvasRenderer)
                {
                    // The renderer alpha is forced to zero first, so CrossFadeAlpha ramps from
                    // invisible to full over 1.6 seconds.
                    graphics[index].canvasRenderer.SetAlpha(0);
                    graphics[index].CrossFadeAlpha(1, 1.6f, false);
                }

        // The refresh starts at 2 seconds and repeats every 0.25 seconds, lining up with the wait
        // below.
        InvokeRepeating("UpdateButtonLabelsAndStrips", 2, 0.25f);
        yield return new UnityEngine.WaitForSeconds(2);
        // Buttons become enabled at about the same moment the timeSinceLevelLoad guards in Buy,
        // Restore and ContinueGame start letting presses through.
        playOfflineWithoutAdsButton.enabled = true;
        playerCustomizationButton.enabled = true;
        unlockDietersonCampaignButton.enabled = true;
        salvageDoublerButton.enabled = true;
        ultimatePremiumPackButton.enabled = true;
        restoreButton.enabled = true;
        continueButton.enabled = true;
    }

    /// <summary>
    /// For each product, an unpurchased one shows its store price label, and a purchased one shows
    /// Purchased with its button made non-interactable. It does nothing unless both WelleNexIAP.com
    /// and Engine.com exist, or once continue was pressed. Strips are not changed here.
    /// </summary>
    public virtual void UpdateButtonLabelsAndStrips()
    {
        if (null != WelleNexIAP.com && null != Engine.com && !contineButtonFlag)
        {
            // Price labels are written only while a product is unpurchased, so the Purchased text
            // set below is not overwritten on the next refresh.
            if (!WelleNexIAP.com.HasProductBeenPurchased("Play Offline Without Ads") && null != playOfflineWithoutAdsButtonLabel) playOfflineWithoutAdsButtonLabel.text = WelleNexIAP.com.GetProductPriceLabel("Play Offline Without Ads");
            if (!WelleNexIAP.com.HasProductBeenPurchased("Unlock Player Customization") && null != playerCustomizationButtonLabel) playerCustomizationButtonLabel.text = WelleNexIAP.com.GetProductPriceLabel("Unlock Player Customization");
            if (!WelleNexIAP.com.HasProductBeenPurchased("Unlock Campaign 1") && null != unlockDietersonCampaignButtonLabel) unlockDietersonCampaignButtonLabel.text = WelleNexIAP.com.GetProductPriceLabel("Unlock Campaign 1");
            if (!WelleNexIAP.com.HasProductBeenPurchased("Salvage Doubler") && null != salvageDoublerButtonLabel) salvageDoublerButtonLabel.text = WelleNexIAP.com.GetProductPriceLabel("Salvage Doubler");
            if (!WelleNexIAP.com.HasProductBeenPurchased("Premium Pack") && null != ultimatePremiumPackButtonLabel) ultimatePremiumPackButtonLabel.text = WelleNexIAP.com.GetProductPriceLabel("Premium Pack");
            if (WelleNexIAP.com.HasProductBeenPurchased("Play Offline Without Ads"))
            {
                // Setting interactable to false greys the button out but leaves the component
                // enabled.
                if (null != playOfflineWithoutAdsButton) playOfflineWithoutAdsButton.interactable = false;
                if (null != playOfflineWithoutAdsButtonLabel) playOfflineWithoutAdsButtonLabel.text = "Purchased";
            }

            if (WelleNexIAP.com.HasProductBeenPurchased("Unlock Player Customization"))
            {
                if (null != playerCustomizationButton) playerCustomizationButton.interactable = false;
                if (null != playerCustomizationButtonLabel) playerCustomizationButtonLabel.text = "Purchased";
            }

            if (WelleNexIAP.com.HasProductBeenPurchased("Unlock Campaign 1"))
            {
                if (null != unlockDietersonCampaignButton) unlockDietersonCampaignButton.interactable = false;
                if (null != unlockDietersonCampaignButtonLabel) unlockDietersonCampaignButtonLabel.text = "Purchased";
            }

            if (WelleNexIAP.com.HasProductBeenPurchased("Salvage Doubler"))
            {
                if (null != salvageDoublerButton) salvageDoublerButton.interactable = false;
                if (null != salvageDoublerButtonLabel) salvageDoublerButtonLabel.text = "Purchased";
            }

            if (WelleNexIAP.com.HasProductBeenPurchased("Premium Pack"))
            {
                if (null != ultimatePremiumPackButton) ultimatePremiumPackButton.interactable = false;
                if (null != ultimatePremiumPackButtonLabel) ultimatePremiumPackButtonLabel.text = "Purchased";
            }
        }
    }

    /// <summary>
    /// Plays this object's audio component if one is attached; Restore, Buy and ContinueGame call
    /// it before acting.
    /// </summary>
    public virtual void PlayButtonSound()
    {
        if (null != audio) audio.Play();
    }

    public virtual void Restore()
    {
        // The two-second guard matches the fade-in: a press at timeSinceLevelLoad 1.5 is ignored,
        // while one at 2.1 goes through.
        if (!(UnityEngine.Time.timeSinceLevelLoad <= 2) && null != WelleNexIAP.com)
        {
            PlayButtonSound();
            WelleNexIAP.com.Restore();
        }
    }

    public virtual void Buy(string productToBuy)
    {
        // An empty product name is rejected as well; any other name is passed unchanged to
        // WelleNexIAP.com.Buy.
        if (!(UnityEngine.Time.timeSinceLevelLoad <= 2) && null != WelleNexIAP.com && "" != productToBuy)
        {
            PlayButtonSound();
            WelleNexIAP.com.Buy(productToBuy);
        }
    }

    public virtual void ContinueGame()
    {
        if (!(UnityEngine.Time.timeSinceLevelLoad <= 2) && !contineButtonFlag)
        {
            contineButtonFlag = true;
            PlayButtonSound();
            playOfflineWithoutAdsButton.enabled = false;
            playerCustomizationButton.enabled = false;
            unlockDietersonCampaignButton.enabled = false;
            salvageDoublerButton.enabled = false;
            ultimatePremiumPackButton.enabled = false;
            restoreButton.enabled = false;
            continueButton.enabled = false;
            // Stopping by name before starting keeps a single fade-out running; StopCoroutine with
            // a string only stops coroutines that were started by name.
            StopCoroutine("FadeOutAndContinue");
            StartCoroutine("FadeOutAndContinue");
        }
    }

    /// <summary>
    /// Fades every graphic collected in Start to transparent over 2 seconds, waits those 2 seconds,
    /// then loads IntroVideo through Engine.LoadLevel.
    /// </summary>
    public virtual System.Collections.IEnumerator FadeOutAndContinue()
    {
        int index = 0;
        UnityEngine.UI.Graphic[] graphics = allGraphics;
        for (int count = graphics.Length; index < count; index++) if (null != graphics[index] && null != graphics[index].canvasRenderer) graphics[index].CrossFadeAlpha(0, 2f, false);
        yield return new UnityEngine.WaitForSeconds(2);
        Engine.LoadLevel("IntroVideo");
    }
}
