/// <summary>
/// Optionally waits for DialogUI.ended, then loads levelToLoad, passing positionCode when one is
/// set, and destroys its own object. An empty levelToLoad loads nothing and only destroys.
/// </summary>
[System.Serializable]
public class LoadLevelCutscene : UnityEngine.MonoBehaviour
{
    public bool waitForDialogToEnd;

    public string levelToLoad;

    public string positionCode;

    public LoadLevelCutscene()
    {
        waitForDialogToEnd = true;
        levelToLoad = string.Empty;
        positionCode = string.Empty;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Polls once per frame; with waitForDialogToEnd false, the load happens on Start's first
        // run.
        if (waitForDialogToEnd) while (false == DialogUI.ended) yield return null;
        if (levelToLoad != string.Empty && positionCode == string.Empty) Engine.LoadLevel(levelToLoad);
        if (levelToLoad != string.Empty && positionCode != string.Empty) Engine.LoadLevelWithPositionCode(levelToLoad, positionCode);
        UnityEngine.Object.Destroy(gameObject);
    }
}
