/// <summary>
/// Fades a raw image background and a logo in together from transparent. Start zeroes both alphas,
/// then Update raises fade by deltaTime times fadeTime up to 1, giving the logo full alpha and the
/// background 40 percent.
/// </summary>
[System.Serializable]
public class FadeInRawImage : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.RawImage background;

    public UnityEngine.UI.Image logo;

    private float fade;

    public float fadeTime;

    public FadeInRawImage() { fadeTime = 0.5f; }

    public virtual void Start()
    {
        fade = 0;
        UnityEngine.Color backgroundColor = background.color;
        backgroundColor.a = 0;
        background.color = backgroundColor;
        UnityEngine.Color logoColor = logo.color;
        logoColor.a = 0;
        logo.color = logoColor;
    }

    public virtual void Update()
    {
        // fadeTime is a rate: with 0.5 the fade takes about two seconds.
        if (!(fade >= 1)) fade += (UnityEngine.Time.deltaTime * fadeTime);
        if (!(fade <= 1)) fade = 1;
        UnityEngine.Color backgroundColor = background.color;
        backgroundColor.a = (fade * 0.4f);
        background.color = backgroundColor;
        UnityEngine.Color logoColor = logo.color;
        logoColor.a = fade;
        logo.color = logoColor;
    }
}
