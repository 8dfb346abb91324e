/*
 * Drives a plane fly-by and an aid-crate drop: StartPlaneAnimation plays the plane's animation and
 * sound, ReleaseAidCrate frees the crate into the scene, and OnDestroy removes the crate along
 * with this component.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class FMV_Ruins_AnimationCatcher : MonoBehaviour
	{
		public Animation planeAnimation;
		
		public GameObject aidCrate;
		
		public FMV_Ruins_AnimationCatcher()
		{
		}

		public virtual new void StartPlaneAnimation()
		{
			if (this.planeAnimation != null)
			{
				this.planeAnimation.Play();
			}

			// The sound comes from an AudioSource on the animation's own object, so it starts
			// together with the clip.
			if (this.planeAnimation != null && this.planeAnimation.audio != null)
			{
				this.planeAnimation.audio.Play();
			}
		}
		
		public virtual new void ReleaseAidCrate()
		{
			if (this.aidCrate != null)
			{
				// Unparenting keeps the crate in place instead of following the plane, but it also
				// stops the crate dying with this hierarchy, hence OnDestroy.
				this.aidCrate.transform.parent = ((Transform) null);
				this.aidCrate.SetActive(true);
			}
		}
		
		public virtual new void OnDestroy()
		{
			if (this.aidCrate != null)
			{
				UnityEngine.Object.Destroy(this.aidCrate);
			}
		}
		
		public virtual new void Main()
		{
		}
		
			}
