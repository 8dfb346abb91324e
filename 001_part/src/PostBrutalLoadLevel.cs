using System;
using System.Collections;
using UnityEngine;

// The loader of the "BlackToLoading" level: loads the level named in PlayerPrefs LOADLEVEL, then fades the loading text out.
[Serializable]
public class PostBrutalLoadLevel : MonoBehaviour
{
	[NonSerialized]
	public static bool loading;

	public virtual IEnumerator Start()
	{
		loading = true;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		yield return Application.LoadLevelAsync(PlayerPrefs.GetString("LOADLEVEL"));
		loading = false;
		SendMessage("LevelLoaded", SendMessageOptions.DontRequireReceiver);
		UnityEngine.Object.Destroy(gameObject, 2);
	}

	public virtual void OnDestroy()
	{
		loading = false;
	}
}
