/// <summary>
/// One frame after Start, copies the saved CUSTOM_GRAPHICS_QUALITY preference into the DialogUI
/// token named by setToken, or -1 when none is saved, and records it in
/// customGraphicsQualityAtStart.
/// </summary>
[System.Serializable]
public class LDC_LinkGraphicsToToken : UnityEngine.MonoBehaviour
{
    public string setToken;

    public int customGraphicsQualityAtStart;

    public LDC_LinkGraphicsToToken()
    {
        setToken = "Local Variable 1";
        customGraphicsQualityAtStart = -1;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Waiting one frame lets other objects' Start methods run first.
        yield return null;
        if (UnityEngine.PlayerPrefs.HasKey("CUSTOM_GRAPHICS_QUALITY"))
        {
            customGraphicsQualityAtStart = UnityEngine.PlayerPrefs.GetInt("CUSTOM_GRAPHICS_QUALITY", -1);
            DialogUI.SetToken(setToken, (float)customGraphicsQualityAtStart);
        }
        else
        {
            customGraphicsQualityAtStart = -1;
            DialogUI.SetToken(setToken, -1f);
        }
    }
}
