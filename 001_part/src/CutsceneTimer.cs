/*
 * Waits timer seconds, 10 by default, after Start, then loads the scene named by levelToLoad
 * through Engine.LoadLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class CutsceneTimer : MonoBehaviour
{
	public int timer;

	public string levelToLoad;

	public CutsceneTimer()
	{
		timer = 10;
		levelToLoad = "UCP - Post Brutal";
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds((float)timer);
		Engine.LoadLevel(levelToLoad);
	}

	public virtual void Main()
	{
	}
}
