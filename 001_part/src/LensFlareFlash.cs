/*
 * Pulses a lens flare's brightness every frame, rising and falling on the game clock between
 * offset and offset plus brightness.
 */
using System;
using UnityEngine;

[Serializable]
public class LensFlareFlash : MonoBehaviour
{
	public LensFlare lf;

	public float brightness;

	public float offset;

	public LensFlareFlash()
	{
		this.brightness = 2f;
		this.offset = 1f;
	}

	public virtual void Start()
	{
		// Keeps any flare assigned in the inspector when this object has none.
		if ((LensFlare)this.GetComponent(typeof(LensFlare)) != null)
		{
			this.lf = (LensFlare)this.GetComponent(typeof(LensFlare));
		}
	}

	public virtual void LateUpdate()
	{
		if (this.lf != null)
		{
			// For example, with brightness 2 and offset 1, the value is 1 at 0 s, 3 at 2 s and 1
			// again at 4 s.
			this.lf.brightness = Mathf.PingPong(Time.time, this.brightness) + this.offset;
		}
	}

	public virtual void Main()
	{
	}
}
