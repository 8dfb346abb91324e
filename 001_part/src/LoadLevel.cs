/*
 * Frees unused assets and runs garbage collection, waiting a frame after each and then yieldFrames
 * more frames, before loading levelToLoad. With yieldFrames 3, the load happens five frames after
 * Start.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	public string levelToLoad;

	public int yieldFrames;

	public bool performUnityChecks;

	public LoadLevel()
	{
		levelToLoad = "Development";
	}

	public virtual System.Collections.IEnumerator Start()
	{
		bool flag = true;
		Debug.Log(RuntimeServices.op_Addition("Loading Level: ", levelToLoad));
		Resources.UnloadUnusedAssets();
		yield return 0;
		GC.Collect();
		yield return 0;
		for (int i = 0; i < yieldFrames; i++)
		{
			yield return 0;
		}

		// When the platform can run the genuine check and it fails, the "NotLegal" scene loads
		// instead of levelToLoad.
		if (performUnityChecks)
		{
			Debug.Log(RuntimeServices.op_Addition("Genuine Check Available: ", Application.genuineCheckAvailable));
			if (Application.genuineCheckAvailable == flag && Application.genuine == false)
			{
				Application.LoadLevel("NotLegal");
				yield break;
			}
		}

		Application.LoadLevel(levelToLoad);
	}

	public virtual void Main()
	{
	}
}
