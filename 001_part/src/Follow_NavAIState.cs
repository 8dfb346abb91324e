/*
 * Serializable field bag for a follow state, holding target, timing, speed and proximity values
 * with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class Follow_NavAIState {
    public Transform target;
    public float updateEveryXSecs = 2;
    public float moveSpeed = 2.5f;
    public float turnSpeed = 3;
    public float currentProximity;
    public float proximity = 4;
    public NAV_AI_STATE whenTargetIsLostSwitchToMode = NAV_AI_STATE.IDLE;
}
