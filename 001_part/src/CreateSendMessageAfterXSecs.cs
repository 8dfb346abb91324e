/*
 * Waits a set delay after the object starts, then optionally spawns a dialog prefab and sends a
 * named message to the object called SCRIPTS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CreateSendMessageAfterXSecs : MonoBehaviour
{
	public float waitForXSeconds;

	public GameObject createTheDialog;

	public string sendMessageToScripts;

	public CreateSendMessageAfterXSecs()
	{
		waitForXSeconds = 2f;
		sendMessageToScripts = string.Empty;
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(waitForXSeconds);
		if (createTheDialog != null)
		{
			UnityEngine.Object.Instantiate(createTheDialog);
		}
		// An empty name skips the message, and DontRequireReceiver means no error when no script
		// on SCRIPTS has that method.
		if (sendMessageToScripts != string.Empty && GameObject.Find("SCRIPTS") != null)
		{
			GameObject.Find("SCRIPTS").SendMessage(sendMessageToScripts, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
