/// <summary>
/// Serializable data holding a graphic with start and end alphas; endAlpha defaults to 1.
/// </summary>
[System.Serializable]
public class UIToOTransitionClass
{
    public UnityEngine.UI.Graphic ui;

    public float startAlpha;

    public float endAlpha;

    public UIToOTransitionClass() { endAlpha = 1; }
}
