/*
 * Plain serializable data holding a target name, a function name and a transform-argument flag.
 */
using UnityEngine;

[System.Serializable]
public class C4OptimizerSendMessage
{
	public string sendMessageGoToFind = string.Empty;
		public string sendMessageFunctionName = "Function";
		public bool sendTransformAsArgument = false;
}
