/*
 * Creates each TimedGameObjects entry once, when a shared timer reaches its threshold. The timer
 * advances only after StartTimer clears the wait flag and only while DialogUI.ended is true. Track
 * checks all entries once per second, starting one second after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedGameObjectsWhileActorIsAlive : MonoBehaviour
{
	[Header("Start Options")]
	public bool waitForFunctionBeforeStartingTimer = true;
	[Header("Timed GameObjects")]
	public TimedGameObjects[] timedGameObjects = new TimedGameObjects[0];
	[Header("Timer")]
	public float timer;

	public virtual void Start()
	{
		timer = (float)0;
		InvokeRepeating("Track", (float)1, (float)1);
	}

	public virtual void StartTimer()
	{
		Debug.Log("TIMED GAMEOBJECTS WHILE ACTOR IS ALIVE: Timer Started!");
		waitForFunctionBeforeStartingTimer = false;
	}

	public virtual void FixedUpdate()
	{
		if (!waitForFunctionBeforeStartingTimer)
		{
			if (DialogUI.ended)
			{
				// Time.deltaTime inside FixedUpdate returns the fixed timestep, so the timer grows
				// by one physics step per call.
				timer += Time.deltaTime;
			}
		}
	}

	public virtual void Track()
	{
		if (!waitForFunctionBeforeStartingTimer)
		{
			if (timedGameObjects != null)
			{
				if (timedGameObjects.Length > 0)
				{
					int i = 0;
					TimedGameObjects[] list = timedGameObjects;
					int count = list.Length;
					for (; i < count; i++)
					{
						if (list[i] != null)
						{
							if (!list[i].wasCreated)
							{
								// Since Track runs once a second, an entry with a threshold of 5
								// spawns on the first check after the timer reaches 5.
								if (!(timer < (float)list[i].createWhenTimerReaches))
								{
									// An empty name skips the actor check; otherwise the named
									// object must exist and have an AI_ActorController with health
									// above 0. On failure wasCreated stays false, and the entry is
									// retried every second.
									if (list[i].aicNameMustBeAlive == string.Empty
										|| ((UnityEngine.Object)GameObject.Find(list[i].aicNameMustBeAlive) != (UnityEngine.Object)null
											&& (UnityEngine.Object)(AI_ActorController)(object)GameObject.Find(list[i].aicNameMustBeAlive).GetComponent(typeof(AI_ActorController)) != (UnityEngine.Object)null
											&& !(((AI_ActorController)(object)GameObject.Find(list[i].aicNameMustBeAlive).GetComponent(typeof(AI_ActorController))).stats.health <= 0f)))
									{
										if ((UnityEngine.Object)list[i].gameObjectToCreate != (UnityEngine.Object)null)
										{
											UnityEngine.Object.Instantiate((UnityEngine.Object)list[i].gameObjectToCreate);
										}
										list[i].wasCreated = true;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
