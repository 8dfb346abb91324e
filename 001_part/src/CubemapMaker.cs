[System.Serializable]
public class CubemapMaker : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Empty component with no fields or behaviour beyond its default constructor.
    /// </summary>
    public CubemapMaker() { }
}
