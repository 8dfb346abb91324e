/*
 * Polls once per second, starting one second after Start, and destroys both the particle system's
 * object and its own once the system is no longer alive.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoDestructParticleSystem : MonoBehaviour
{
	public ParticleSystem ps;

	public AutoDestructParticleSystem()
	{
	}

	public virtual void Start()
	{
		InvokeRepeating("EverySecondTest", (float)1, (float)1);
	}

	public new virtual void EverySecondTest()
	{
		// While ps is unassigned, nothing is ever destroyed.
		if ((UnityEngine.Object)ps != (UnityEngine.Object)null && ps.IsAlive() == false)
		{
			Destroy(((UnityEngine.Component)ps).gameObject);
			Destroy(((UnityEngine.Component)this).gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
