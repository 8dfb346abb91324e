/*
 * Animates a projected blood decal through three timed phases in FixedUpdate: a backward slide, a
 * hold, and then a slow widening of the far clip plane, after which it returns to "BloodPool" or
 * is destroyed. OnSpawned resets the same state when a pooled copy is reused. It sends the decal
 * straight back to the pool when Engine.options has gore turned off.
 */
using Boo.Lang.Runtime;
using PathologicalGames;
using System;
using UnityEngine;

[Serializable]
public class BloodProjectorAnimator : MonoBehaviour
{
	public Projector projector;

	/// <summary>
	/// 1 is the slide, 2 the hold and 3 the fade-out; 0 means finished and idle.
	/// </summary>
	public int step;

	public float countdown;

	public float transitionInSpeed;

	public float transitionOutSpeed;

	public float showTime;

	public float startFarClipPlane;

	public float endFarClipPlane;

	public BloodProjectorAnimator()
	{
		transitionInSpeed = 0.65f;
		transitionOutSpeed = 0.1f;
		showTime = (float)30;
		startFarClipPlane = (float)225;
		endFarClipPlane = (float)600;
	}

	public virtual void Start()
	{
		if (((UnityEngine.Component)this).GetComponent(typeof(Projector)) != null)
		{
			projector = (Projector)(object)((UnityEngine.Component)this).GetComponent(typeof(Projector));
			projector.nearClipPlane = 0.1f;
			projector.farClipPlane = startFarClipPlane;
			projector.fieldOfView = (float)70;
			step = 1;
			countdown = (float)1;
		}
	}

	/// <summary>
	/// Pooled reuse doesn't rerun Start, so the projector and phase are reset here. With no cached
	/// projector it falls back to Start.
	/// </summary>
	public virtual void OnSpawned()
	{
		if (!RuntimeServices.EqualityOperator(Engine.options, null) && !Engine.options.useGore)
		{
			if (PoolManager.Pools.ContainsKey("BloodPool"))
			{
				PoolManager.Pools["BloodPool"].Despawn(((UnityEngine.Component)this).transform);
			}
			else
			{
				Destroy(((UnityEngine.Component)this).gameObject);
			}
		}
		else if (projector != (UnityEngine.Object)null)
		{
			projector.nearClipPlane = 0.1f;
			projector.farClipPlane = startFarClipPlane;
			projector.fieldOfView = (float)70;
			step = 1;
			countdown = (float)1;
		}
		else
		{
			Start();
		}
	}

	public virtual void FixedUpdate()
	{
		if (step == 1)
		{
			if (countdown > (float)0)
			{
				// Scaled by 0.65, a countdown of 1 lasts about 1.54 seconds, and the projector
				// moves back 1.1 units per unit of countdown spent, about 1.1 units in total.
				countdown -= (float)Time.fixedDeltaTime * transitionInSpeed;
			}
			else
			{
				step = 2;
				countdown = (float)5;
			}
			((UnityEngine.Component)this).transform.Translate(-Vector3.forward * 1.1f * ((float)Time.fixedDeltaTime * transitionInSpeed));
		}
		else if (step == 2)
		{
			if (countdown > (float)0)
			{
				countdown -= (float)Time.fixedDeltaTime;
			}
			else
			{
				step = 3;
				countdown = (float)2;
			}
		}
		else if (step == 3)
		{
			if (countdown > (float)0)
			{
				// At 0.1, a countdown of 2 lasts about 20 seconds while the far clip plane eases
				// from 225 toward 600.
				countdown -= (float)Time.fixedDeltaTime * transitionOutSpeed;
			}
			else
			{
				step = 0;
				countdown = (float)0;
				if (PoolManager.Pools.ContainsKey("BloodPool"))
				{
					PoolManager.Pools["BloodPool"].Despawn(((UnityEngine.Component)this).transform);
				}
				else
				{
					Destroy(((UnityEngine.Component)this).gameObject);
				}
			}
			projector.farClipPlane = Mathf.Lerp(projector.farClipPlane, endFarClipPlane, (float)Time.fixedDeltaTime * transitionOutSpeed);
		}
	}

	public virtual void Main()
	{
	}
}
