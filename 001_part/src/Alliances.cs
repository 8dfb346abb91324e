/*
 * Holds each faction's standing score in static floats shared across the game, and maps scores to
 * ALLIANCE_STATUS values. Start loads each score from Engine under an "ALLIANCES_"-prefixed key,
 * or stores a default when the key is absent, so the scores reflect saved values only after Start
 * runs. Determine turns an ALLIANCE into a status. AddToAllianceStatus and SetAllianceStatus
 * change only the Tinheads and Raiders scores, clamped to 0–100, then set
 * Actors.theActors.counter.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Alliances : MonoBehaviour
{
    /// <summary>
    /// Each static initializer gives 50; Start replaces the five scores it handles.
    /// </summary>
    [NonSerialized]
    public static float Homeland_Villagers = 50f;
    [NonSerialized]
    public static float Homeland_Warriors = 50f;
    [NonSerialized]
    public static float Tinheads = 50f;
    [NonSerialized]
    public static float Raiders = 50f;
    [NonSerialized]
    public static float Zombies = 50f;
    [NonSerialized]
    public static float Military = 50f;

    public virtual void Start()
    {
        // Each faction follows the same pattern: read the stored value if its key exists,
        // otherwise write a default under that key.
        if (Engine.HasKey(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_VILLAGERS")))
        {
            Homeland_Villagers = Engine.GetFloat(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_VILLAGERS"));
        }
        else
        {
            Homeland_Villagers = 50f;
            Engine.SetFloat(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_VILLAGERS"), Homeland_Villagers);
        }
        if (Engine.HasKey(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_WARRIORS")))
        {
            Homeland_Warriors = Engine.GetFloat(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_WARRIORS"));
        }
        else
        {
            Homeland_Warriors = 50f;
            Engine.SetFloat(RuntimeServices.op_Addition("ALLIANCES_", "HOMELAND_WARRIORS"), Homeland_Warriors);
        }
        if (Engine.HasKey(RuntimeServices.op_Addition("ALLIANCES_", "TINHEADS")))
        {
            Tinheads = Engine.GetFloat(RuntimeServices.op_Addition("ALLIANCES_", "TINHEADS"));
        }
        else
        {
            // The first-run default here is 0, not the field initializer's 50, and 0 maps to
            // HOSTILE.
            Tinheads = 0f;
            Engine.SetFloat(RuntimeServices.op_Addition("ALLIANCES_", "TINHEADS"), Tinheads);
        }
        if (Engine.HasKey(RuntimeServices.op_Addition("ALLIANCES_", "RAIDERS")))
        {
            Raiders = Engine.GetFloat(RuntimeServices.op_Addition("ALLIANCES_", "RAIDERS"));
        }
        else
        {
            Raiders = 0f;
            Engine.SetFloat(RuntimeServices.op_Addition("ALLIANCES_", "RAIDERS"), Raiders);
        }
        if (Engine.HasKey(RuntimeServices.op_Addition("ALLIANCES_", "ZOMBIES")))
        {
            Zombies = Engine.GetFloat(RuntimeServices.op_Addition("ALLIANCES_", "ZOMBIES"));
        }
        else
        {
            Zombies = 0f;
            Engine.SetFloat(RuntimeServices.op_Addition("ALLIANCES_", "ZOMBIES"), Zombies);
        }
    }

    /// <summary>
    /// Fixed kinds return a set status. The four scored factions go through AllianceValueToStatus.
    /// Any other value falls through to HOSTILE.
    /// </summary>
    public static ALLIANCE_STATUS Determine(ALLIANCE alliance)
    {
        return alliance switch
        {
            ALLIANCE.FRIEND => ALLIANCE_STATUS.FRIENDLY,
            ALLIANCE.NEUTRAL => ALLIANCE_STATUS.NEUTRAL,
            ALLIANCE.ENEMY => ALLIANCE_STATUS.HOSTILE,
            ALLIANCE.BREAKABLE => ALLIANCE_STATUS.BREAKABLE,
            ALLIANCE.OTHER_NEUTRAL_A => ALLIANCE_STATUS.NEUTRAL,
            ALLIANCE.OTHER_NEUTRAL_B => ALLIANCE_STATUS.NEUTRAL,
            ALLIANCE.OTHER_NEUTRAL_C => ALLIANCE_STATUS.NEUTRAL,
            ALLIANCE.HOMELAND_VILLAGERS => AllianceValueToStatus(Homeland_Villagers),
            ALLIANCE.HOMELAND_WARRIORS => AllianceValueToStatus(Homeland_Warriors),
            ALLIANCE.TINHEADS => AllianceValueToStatus(Tinheads),
            ALLIANCE.RAIDERS => AllianceValueToStatus(Raiders),
            _ => ALLIANCE_STATUS.HOSTILE,
        };
    }

    /// <summary>
    /// Bands are checked from the highest down, so the first match wins: 65 fails 80 and 70 and
    /// meets 60, giving FRIENDLY; 35 gives NEUTRAL and 34.9 gives HOSTILE.
    /// </summary>
    public static ALLIANCE_STATUS AllianceValueToStatus(float value)
    {
        if (value >= 80)
            return ALLIANCE_STATUS.ALLIED;
        if (value >= 70)
            return ALLIANCE_STATUS.VERY_FRIENDLY;
        if (value >= 60)
            return ALLIANCE_STATUS.FRIENDLY;
        if (value >= 35)
            return ALLIANCE_STATUS.NEUTRAL;
        return ALLIANCE_STATUS.HOSTILE;
    }

    public static void AddToAllianceStatus(ALLIANCE alliance, float valueToAdd)
    {
        // Only Tinheads and Raiders change, and other factions are ignored; for example, Raiders
        // at 95 plus 10 clamps to 100.
        if (alliance == ALLIANCE.TINHEADS)
            Tinheads = Mathf.Clamp(Tinheads + valueToAdd, 0f, 100f);
        if (alliance == ALLIANCE.RAIDERS)
            Raiders = Mathf.Clamp(Raiders + valueToAdd, 0f, 100f);
        // This is set on every call, even when no score changed.
        Actors.theActors.counter = 0.01f;
    }

    public static void SetAllianceStatus(ALLIANCE alliance, float valueToSet)
    {
        // The value replaces the score after clamping, so -5 becomes 0 and 120 becomes 100.
        if (alliance == ALLIANCE.TINHEADS)
            Tinheads = Mathf.Clamp(valueToSet, 0f, 100f);
        if (alliance == ALLIANCE.RAIDERS)
            Raiders = Mathf.Clamp(valueToSet, 0f, 100f);
        Actors.theActors.counter = 0.01f;
    }

    public virtual void Main()
    {
    }
}
