/*
 * Waits one frame after start, then, if a shared Interaction instance exists, asks it to update
 * its objects at once.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class UpdateInteractionObjectsNow : MonoBehaviour
	{
		public UpdateInteractionObjectsNow()
		{
		}
		
		public virtual IEnumerator/*<object>*/ Start()
		{
			yield return null;
			if (Interaction.com != null)
			{
				Interaction.com.UpdateObjectsNow();
			}
		}
		
		public virtual new void Main()
		{
		}
	}
