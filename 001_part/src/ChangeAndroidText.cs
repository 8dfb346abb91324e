/// <summary>
/// Replaces the assigned Text component's content at Start with androidText, which the constructor
/// presets and the inspector can override.
/// </summary>
[System.Serializable]
public class ChangeAndroidText : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Text text;

    public string androidText;

    public ChangeAndroidText() { androidText = "Post Brutal Requires An Internet Connection\n\n<size=18>The game will automatically resume when you connect to the internet.</size>"; }

    public virtual void Start()
    {
        if (null != text) text.text = androidText;
    }
}
