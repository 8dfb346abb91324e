/*
 * One scheduled spawn: a prefab created once a timer reaches a threshold, optionally only while a
 * named actor lives.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedGameObjects
{
	public float createWhenTimerReaches;
	public string aicNameMustBeAlive;
	public GameObject gameObjectToCreate;
	public bool wasCreated;

	public TimedGameObjects()
	{
		createWhenTimerReaches = (float)1;
		aicNameMustBeAlive = "<Name Of AI_ActorController To Find>";
	}
}
