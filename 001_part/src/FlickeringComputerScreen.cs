/*
 * Makes an object flicker. At short random intervals it shrinks its local X and Z scale to random
 * values no larger than the starting scale. At the same moment it switches its renderer, and up to
 * two lights and two lens flares, on or off together by a coin flip.
 */
using System;
using UnityEngine;

[Serializable]
public class FlickeringComputerScreen : MonoBehaviour
{
	public float counter;

	private float originalScaleX;

	private float originalScaleZ;

	private bool cacheBool;

	public Light lightFlare;

	public Light lightFlare2;

	public LensFlare lensFlare;

	public LensFlare lensFlare2;

	public FlickeringComputerScreen()
	{
		// These placeholders are used only until Start records the real scale.
		this.originalScaleX = 1f;
		this.originalScaleZ = 1f;
	}

	public virtual void Start()
	{
		// The original X and Z scale are taken as upper bounds, so the object never grows past its
		// starting size.
		this.originalScaleX = this.transform.localScale.x;
		this.originalScaleZ = this.transform.localScale.z;
	}

	public virtual void FixedUpdate()
	{
		// Inside FixedUpdate, deltaTime gives the fixed step, so the timer counts down by that
		// amount. A new flicker happens only once it reaches zero or below.
		if (this.counter > 0)
		{
			this.counter -= Time.deltaTime;
			return;
		}
		// The next change comes after 0.01 to 0.1 seconds.
		this.counter = UnityEngine.Random.Range(0.01f, 0.1f);
		// For example, with a starting X scale of 2, the new X scale lies between 0.01 and 2.
		float num = UnityEngine.Random.Range(0.01f, this.originalScaleX);
		Vector3 vector = this.transform.localScale;
		vector.x = num;
		this.transform.localScale = vector;
		num = UnityEngine.Random.Range(0.01f, this.originalScaleZ);
		vector = this.transform.localScale;
		vector.z = num;
		this.transform.localScale = vector;
		// One shared value keeps the renderer, lights and flares switching in step.
		this.cacheBool = this.randomBoolean();
		this.renderer.enabled = this.cacheBool;
		if (this.lightFlare != null)
		{
			this.lightFlare.enabled = this.cacheBool;
		}
		if (this.lightFlare2 != null)
		{
			this.lightFlare2.enabled = this.cacheBool;
		}
		if (this.lensFlare != null)
		{
			this.lensFlare.enabled = this.cacheBool;
		}
		if (this.lensFlare2 != null)
		{
			this.lensFlare2.enabled = this.cacheBool;
		}
	}

	public virtual bool randomBoolean()
	{
		// Gives true about half the time.
		return UnityEngine.Random.value >= 0.5f;
	}

	public virtual void Main()
	{
	}
}
