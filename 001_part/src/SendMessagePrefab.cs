/*
 * On start, finds a scene object by name and sends it the named message, with the string argument
 * when useStringArg is set and without requiring a receiver.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class SendMessagePrefab : MonoBehaviour {
	public string sendMessageTo = "GameObject Name";
	public string functionName = "Function Name";
	public bool useStringArg;
	public string stringArgument = "";

	public IEnumerator Start () {
		if((GameObject.Find(sendMessageTo) != null)){
			GameObject go = GameObject.Find(sendMessageTo);			
			if(useStringArg){
				go.SendMessage(functionName, stringArgument, SendMessageOptions.DontRequireReceiver);
			}else{				
				go.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
		// Nothing is sent when no object matches, but this object is still destroyed a frame
		// later.
		yield return null;
		Destroy(gameObject);
	}
}
