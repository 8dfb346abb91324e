/*
 * Declares serializable enums whose members take implicit integer values from zero, in declaration
 * order.
 */
using UnityEngine;
using System;

[Serializable]
public enum DUI_LAYER_STATUS { FadeIn, FadeOut, Hide, Show };
[Serializable]
public enum DUI_ACTOR_MOTION { Static, Left, Right, Top, Bottom };

/// <summary>
/// Values follow position, so Popup is 9 and SpinZoom 17; inserting a member earlier renumbers
/// every later one.
/// </summary>
[Serializable]
public enum DUI_TransitionEffects { None, PushLeft, PushRight, PushDown, PushUp, InAndOutFromLeft, InAndOutFromRight, InAndOutFromTop, InAndOutFromBottom, Popup, Eyelids, BarnDoors, Zoom, ZoomHorizontal, ZoomVertical, Spin, SpinPopup, SpinZoom };

[Serializable]
public enum DUI_GTS { None, Initialized, Synchronized };
