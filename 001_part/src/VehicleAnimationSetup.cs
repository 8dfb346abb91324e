/*
 * Starts a vehicle's animation, sound and wheel spin when AnimationStarted is called, hiding the
 * listed objects first; until then the wheels stay still.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class VehicleAnimationSetup : MonoBehaviour
	{
		private bool animationStarted;
		
		public Animation anim;
		
		public float animSpeed;
		
		public float wheelSpeed;
		
		public Transform frontWheels;
		
		public Transform backWheels;
		
		public GameObject[] hideTheseGameObjects;
		
		public bool playAudioWhenStarted;
		
		public VehicleAnimationSetup()
		{
			this.animSpeed = (float) 1;
			this.wheelSpeed = (float) 45;
			this.hideTheseGameObjects = ((GameObject[]) new GameObject[0]);
			this.playAudioWhenStarted = true;
		}
		
		public virtual void Start ()
		{
			this.animationStarted = false;
		}
		
		public virtual new void AnimationStarted()
		{
			Debug.Log("VEHICLE WHEEL ANIMATION: ANIMATION STARTED!");
			this.animationStarted = true;
			// Hiding happens immediately here, before the animation starts.
			if (this.hideTheseGameObjects.Length > 0)
			{
				int i = 0;
				UnityEngine.GameObject[] items = this.hideTheseGameObjects;
				for (int i_2 = items.Length; i < i_2; i++)
				{
					items[i].SetActive(false);
				}
			}

			if (this.anim != null)
			{
				// Sets the speed only on the default clip's state, so an animSpeed of 2 plays it
				// twice as fast.
				this.anim[this.anim.clip.name].speed = this.animSpeed;
				this.anim.Play();
			}

			if (this.audio != null && this.playAudioWhenStarted == true)
			{
				this.audio.Play();
			}
		}
		
		public virtual void FixedUpdate ()
		{
			if (this.animationStarted)
			{
				if (this.frontWheels != null)
				{
					// Inside FixedUpdate, Time.deltaTime is the fixed step, so wheelSpeed is in
					// degrees per second about the local X axis: the default 45 turns 0.9 degrees
					// each 0.02-second step.
					this.frontWheels.Rotate(Time.deltaTime * this.wheelSpeed, (float) 0, (float) 0);
				}

				if (this.backWheels != null)
				{
					this.backWheels.Rotate(Time.deltaTime * this.wheelSpeed, (float) 0, (float) 0);
				}
			}
		}
		
		public virtual new void Main()
		{
		}
		
			}
