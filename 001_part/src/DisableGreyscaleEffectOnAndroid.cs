/*
 * Holds two Inspector settings: a black background opacity defaulting to 0.8 and an editor test
 * toggle.
 */
using System;
using UnityEngine;

[Serializable]
public class DisableGreyscaleEffectOnAndroid : MonoBehaviour
{
	public float overrideBlackBackgroundOpacity;

	public bool testInEditor;

	public DisableGreyscaleEffectOnAndroid()
	{
		overrideBlackBackgroundOpacity = 0.8f;
	}

	public virtual void Main()
	{
	}
}
