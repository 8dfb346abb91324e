/*
 * Serializable wait-and-look settings: a wait time, a target and an end mode.
 */
using System;
using UnityEngine;

  [Serializable]
  public class WaitAndLook_NavAIState {
    public float waitForXSeconds;
    public Transform target;
    public NAV_AI_STATE onEndUseMode = NAV_AI_STATE.IDLE;
  }
