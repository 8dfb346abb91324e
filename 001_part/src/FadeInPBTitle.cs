/// <summary>
/// Shows and fades in the logo, news image and news text once DialogUI.ended is true, and hides
/// them again whenever it is false. FixedUpdate polls that flag, and triggeredFadeIn stops the fade
/// coroutine from restarting every physics step until a false reading clears it.
/// </summary>
[System.Serializable]
public class FadeInPBTitle : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Image logo;

    public UnityEngine.UI.Image news;

    public UnityEngine.UI.Text newsText;

    public bool triggeredFadeIn;

    public FadeInPBTitle() { }

    public virtual System.Collections.IEnumerator Start()
    {
        if (null != logo)
        {
            triggeredFadeIn = true;
            logo.enabled = true;
            news.enabled = true;
            newsText.enabled = true;
            // Zero-duration fades make all three transparent before the yield, so the later fades
            // start from invisible.
            logo.CrossFadeAlpha(0, 0, false);
            news.CrossFadeAlpha(0, 0, false);
            newsText.CrossFadeAlpha(0, 0, false);
            yield return null;
            news.CrossFadeAlpha(1, 1, false);
            newsText.CrossFadeAlpha(1, 1, false);
            yield return new UnityEngine.WaitForSeconds(2);
            logo.CrossFadeAlpha(1, 4, false);
        }
    }

    public virtual void FixedUpdate()
    {
        if (false == DialogUI.ended)
        {
            logo.enabled = false;
            news.enabled = false;
            newsText.enabled = false;
            triggeredFadeIn = false;
        }
        else if (false == triggeredFadeIn) StartCoroutine(Start());
    }
}
