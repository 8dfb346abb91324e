/*
 * After an optional delay at start, spawns one mini dialog for the patrol result and records the
 * result in dialog tokens. "Local Variable 1" becomes 1 for success or 2 for failure. On success,
 * "Local Variable 3" counts successes and chooses which of the three success dialogs appears.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class PatrolSuccessHandler : MonoBehaviour
	{
		[HeaderAttribute("Status")]
		public bool patrolWasSuccessful;
		
		[HeaderAttribute("Delay")]
		public float useDelay;
		
		[HeaderAttribute("MiniDialogs")]
		public GameObject successMiniDialog1;
		
		public GameObject successMiniDialog2;
		
		public GameObject successMiniDialog3;
		
		public GameObject failureMiniDialog;
		
		public PatrolSuccessHandler()
		{
			this.patrolWasSuccessful = true;
		}
		
		public virtual IEnumerator/*<object>*/ Start()
		{
			if(this.useDelay > 0)
				yield return (object) new WaitForSeconds(this.useDelay);
				
			if(this.patrolWasSuccessful)
			{
				// Token 3 picks the dialog: 1 gives dialog 2, 2 gives dialog 3, and 0 or any other
				// value gives dialog 1.
				if(DialogUI.GetTokenAsFloat("Local Variable 3") == 1)
				{
					if(this.successMiniDialog2 != null)
						UnityEngine.Object.Instantiate(this.successMiniDialog2);
				}
				else
				{
					if(DialogUI.GetTokenAsFloat("Local Variable 3") == 2)
					{
						if(this.successMiniDialog3 != null)
							UnityEngine.Object.Instantiate(this.successMiniDialog3);
					}
					else
					{
						if(this.successMiniDialog1 != null)
							UnityEngine.Object.Instantiate(this.successMiniDialog1);
					}
				}
				DialogUI.SetToken("Local Variable 1", (float) 1);
				// Counts up but stops at 2, so successive successes show dialog 1, then dialog 2,
				// then dialog 3 every time after that.
				DialogUI.SetToken("Local Variable 3", Mathf.Min(DialogUI.GetTokenAsFloat("Local Variable 3") + 1, (float) 2));
				
			}
 			else
 			{
				if(this.failureMiniDialog != null)
					UnityEngine.Object.Instantiate(this.failureMiniDialog);
				DialogUI.SetToken("Local Variable 1", (float) 2);
			}
		}
		
		public virtual new void Main()
		{
		}
		
			}
