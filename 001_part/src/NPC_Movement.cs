/*
 * Movement, facing and waypoint settings for an NPC, including capsule collider sizes and a stop
 * distance near the player.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC_Movement
{
	public bool safeZoneOptimize = true;
	public bool lookAtPlayer = true;
	public Transform lookAtTransform;
	public Quaternion startRotation;
	public Transform rotHelper;
	public CapsuleCollider cc;
	public float originalCapsuleColliderRadius = 0.5f;
	public float fmvCapsuleColliderRadius = 0.2f;
	public float originalCCHeight = 1f;
	public bool useWayPoints;
	[NonSerialized]
	public bool shouldUseWayPoints;
	public Transform[] waypoints;
	public float walkSpeed = 3f;
	public float waypointThreshold = 1f;
	public int currentWaypoint;
	public float stopWalkingIfPlayerIsWithinProximity = 3f;
}
