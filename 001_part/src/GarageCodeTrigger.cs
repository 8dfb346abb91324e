/// <summary>
/// Activates the assigned garage key object and then, if Interaction.com exists, calls its
/// UpdateObjectsNow.
/// </summary>
[System.Serializable]
public class GarageCodeTrigger : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject garageKey;

    public GarageCodeTrigger() { }

    public virtual void ActivateGarageKey()
    {
        if (null != garageKey) garageKey.SetActive(true);
        if (null != Interaction.com) Interaction.com.UpdateObjectsNow();
    }
}
