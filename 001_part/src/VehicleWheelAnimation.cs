/*
 * Starts a vehicle's animation, sound and wheel spin when AnimationStarted runs, then hides the
 * listed objects, optionally only after the dialog ends. AnimationStarted is a coroutine, so the
 * wheels keep turning in FixedUpdate while it waits.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class VehicleWheelAnimation : MonoBehaviour
	{
		private bool animationStarted;
		
		public Animation anim;
		
		public float animSpeed;
		
		public float wheelSpeed;
		
		public Transform frontWheels;
		
		public Transform backWheels;
		
		public bool playAudioWhenStarted;
		
		public bool waitForDialogToEndBeforeHidingObjects;
		
		public GameObject[] hideTheseGameObjects;
		
		public VehicleWheelAnimation()
		{
			this.animSpeed = (float) 1;
			this.wheelSpeed = (float) 45;
			this.playAudioWhenStarted = true;
			this.waitForDialogToEndBeforeHidingObjects = true;
			this.hideTheseGameObjects = ((GameObject[]) new GameObject[0]);
		}
		
		public virtual void Start ()
		{
			this.animationStarted = false;
		}
		
		public virtual new IEnumerator AnimationStarted()
		{
			Debug.Log("VEHICLE WHEEL ANIMATION: ANIMATION STARTED!");
			this.animationStarted = true;
			if (this.anim != null)
			{
				// Scales only the default clip's state; an animSpeed of 1 keeps normal speed.
				this.anim[this.anim.clip.name].speed = this.animSpeed;
				this.anim.Play();
			}

			if (this.audio != null && this.playAudioWhenStarted == true)
			{
				this.audio.Play();
			}

			if (this.waitForDialogToEndBeforeHidingObjects)
			{
				// Polls once per frame until DialogUI.ended is true; if the dialog never ends, the
				// objects stay visible.
				while (!DialogUI.ended)
				{
					yield return null;
				}
			}

			if (this.hideTheseGameObjects.Length > 0)
			{
				int i = 0;
				UnityEngine.GameObject[] items = this.hideTheseGameObjects;
				for (int i_2 = items.Length; i < i_2; i++)
				{
					items[i].SetActive(false);
				}
			}
		}
		
		public virtual void FixedUpdate ()
		{
			if (this.animationStarted)
			{
				if (this.frontWheels != null)
				{
					// Rotation per fixed step is the step time multiplied by wheelSpeed degrees:
					// at the default 45 and a 0.02-second step, that is 0.9 degrees about local X.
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
