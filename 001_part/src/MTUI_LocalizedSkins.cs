/*
 * Holds one asset path per language, each naming a language-specific skin under UI/Missions. The
 * class is serializable, so these strings are defaults that serialized data may replace, and no
 * language is chosen here.
 */
using System;

[System.Serializable]
public class MTUI_LocalizedSkins
    {
    public string english     = "UI/Missions/MTUISkin - English";
    public string chinese     = "UI/Missions/MTUISkin - Chinese";
    public string korean      = "UI/Missions/MTUISkin - Korean";
    public string japanese    = "UI/Missions/MTUISkin - Japanese";
    public string german      = "UI/Missions/MTUISkin - German";
    public string french      = "UI/Missions/MTUISkin - French";
    public string spanish     = "UI/Missions/MTUISkin - Spanish";
    public string italian     = "UI/Missions/MTUISkin - Italian";
    public string portuguese  = "UI/Missions/MTUISkin - Portuguese";
    public string russian     = "UI/Missions/MTUISkin - Russian";
    }
