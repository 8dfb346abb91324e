/*
 * Declares two serializable enums whose members take implicit integer values counting up from
 * zero.
 */
using System;
using UnityEngine;

#region ENUM
[Serializable]
public enum FMV_TARGET
{
        /// <summary>
        /// NONE is 0, the value of an FMV_TARGET field that was never set.
        /// </summary>
        NONE,
        FACE,
        HIP,
        SHOULDER,
        SPECIAL1,
        SPECIAL2,
        SPECIAL3
}

[Serializable]
public enum FMVMODE
{
        /// <summary>
        /// IGNORE is 0 and SPECIAL_STATIC_CAM3 is 15.
        /// </summary>
        IGNORE,
        STOP_ALL_FMVS,
        ACTOR_REVOLVE_CLOSE,
        ACTOR_REVOLVE_MEDIUM,
        ACTOR_REVOLVE_FAR,
        ACTOR_STATIC_CLOSE,
        ACTOR_STATIC_MEDIUM,
        ACTOR_STATIC_FAR,
        FACE_CLOSEUP,
        FACE_CLOSEUP_REVOLVE,
        HERO_REVOLVE,
        HERO_STATIC,
        OVER_SHOULDER,
        SPECIAL_STATIC_CAM1,
        SPECIAL_STATIC_CAM2,
        SPECIAL_STATIC_CAM3
}
#endregion
