/*
 * Serializable move-state settings mirroring the follow settings, with a larger update interval,
 * smaller proximity and an end mode.
 */
using System;
using UnityEngine;

  [Serializable]
  public class Move_NavAIState {
    public Transform target;
    public float updateEveryXSecs = 8;
    public float moveSpeed = 2.5f;
    public float turnSpeed = 3;
    public float currentProximity;
    public float proximity = 1;

    public NAV_AI_STATE onEndUseMode = NAV_AI_STATE.IDLE;
  }
