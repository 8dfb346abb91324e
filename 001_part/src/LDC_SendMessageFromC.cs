/// <summary>
/// Receives string values and republishes them as DialogUI Local Variable tokens. SetLocalVariable1
/// writes one token directly. RestoreStringsUpdate takes seven restore details and, only when any
/// of them differs from the last accepted set, stores all seven and writes them to tokens 2 through
/// 8 in order.
/// </summary>
[System.Serializable]
public class LDC_SendMessageFromC : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Last accepted values of the seven restore strings, compared against each new array so that
    /// unchanged input skips the token writes.
    /// </summary>
    private string lastRestoreTimestamp;

    private string lastRestoreDevice;

    private string lastRestoreOS;

    private string lastRestoreHighestLevel;

    private string lastRestoreHighestAchievements;

    private string lastRestoreCurrentHighestLevel;

    private string lastRestoreCurrentHighestAchievements;

    public LDC_SendMessageFromC()
    {
        lastRestoreTimestamp = string.Empty;
        lastRestoreDevice = string.Empty;
        lastRestoreOS = string.Empty;
        lastRestoreHighestLevel = string.Empty;
        lastRestoreHighestAchievements = string.Empty;
        lastRestoreCurrentHighestLevel = string.Empty;
        lastRestoreCurrentHighestAchievements = string.Empty;
    }

    /// <summary>
    /// Logs the value and forwards it unchanged to Local Variable 1, the same token
    /// LDC_LinkGraphicsToToken writes by default.
    /// </summary>
    public virtual void SetLocalVariable1(string value)
    {
        UnityEngine.Debug.Log(("Setting LDC Token Local Variable 1 to: " + value));
        DialogUI.API_SetToken("Local Variable 1", value);
    }

    public virtual void RestoreStringsUpdate(string[] newStrings)
    {
        // Null arrays and arrays of any length other than seven are ignored. A change in any one
        // slot rewrites all seven tokens; for example, a new timestamp alone still resends the
        // device and OS.
        if (null != newStrings && 7 == newStrings.Length) if (newStrings[0] != lastRestoreTimestamp || newStrings[1] != lastRestoreDevice || newStrings[2] != lastRestoreOS || newStrings[3] != lastRestoreHighestLevel || newStrings[4] != lastRestoreHighestAchievements || newStrings[5] != lastRestoreCurrentHighestLevel || newStrings[6] != lastRestoreCurrentHighestAchievements)
            {
                lastRestoreTimestamp = newStrings[0];
                lastRestoreDevice = newStrings[1];
                lastRestoreOS = newStrings[2];
                lastRestoreHighestLevel = newStrings[3];
                lastRestoreHighestAchievements = newStrings[4];
                lastRestoreCurrentHighestLevel = newStrings[5];
                lastRestoreCurrentHighestAchievements = newStrings[6];
                DialogUI.API_SetToken("Local Variable 2", lastRestoreTimestamp);
                DialogUI.API_SetToken("Local Variable 3", lastRestoreDevice);
                DialogUI.API_SetToken("Local Variable 4", lastRestoreOS);
                DialogUI.API_SetToken("Local Variable 5", lastRestoreHighestLevel);
                DialogUI.API_SetToken("Local Variable 6", lastRestoreHighestAchievements);
                DialogUI.API_SetToken("Local Variable 7", lastRestoreCurrentHighestLevel);
                DialogUI.API_SetToken("Local Variable 8", lastRestoreCurrentHighestAchievements);
            }
    }
}
