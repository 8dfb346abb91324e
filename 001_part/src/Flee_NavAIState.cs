/*
 * Serializable field bag for a flee state; it holds settings and counters but runs no logic
 * itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Flee_NavAIState {
	public Transform target;
	public float updateEveryXSecs = 8;
	public float moveSpeed = 2.5f;
	public float turnSpeed = 3;
	public float currentProximity;
	public float proximity = 1;
	/// <summary>
	/// Starts as an empty string, not null.
	/// </summary>
	public string cowerAnimation = String.Empty;
	public bool cower;
	public bool onlyFleeTemporarilyForDuration;
	public float temporaryDuration = 6;
	public float temporaryCountdown;
	public NAV_AI_STATE onTemporaryEndUseMode = NAV_AI_STATE.IDLE;
}
