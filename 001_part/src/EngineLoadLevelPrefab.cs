/*
 * After a configurable delay, sets listed progress keys in Engine storage, adds keys chosen by the
 * stored difficulty, then loads the target level and destroys its own object. Start runs this
 * sequence once and calls SaveKeys for each non-empty list. dontSaveProgress decides whether the
 * level is loaded with or without the start position code.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EngineLoadLevelPrefab : MonoBehaviour
{
	public float waitForSeconds;

	public string[] keysToSave;

	public string[] keysToSaveOnCasual;

	public string[] keysToSaveOnBrutal;

	public string[] keysToSaveOnPostBrutal;

	public bool dontSaveProgress;

	public string levelToLoad;

	public string startPositionCode;

	public EngineLoadLevelPrefab()
	{
		levelToLoad = string.Empty;
		startPositionCode = string.Empty;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(waitForSeconds);
		if (keysToSave.Length > 0)
		{
			MonoBehaviour.print("ENGINE LOAD LEVEL PREFAB - Saving General Keys...");
			SaveKeys(keysToSave);
		}
		// Difficulty 0 picks the casual list, 1 the brutal list and 2 the post-brutal list. Any
		// other value, or a missing key, adds nothing beyond the general keys.
		if (Engine.HasKey("Difficulty"))
		{
			int difficulty = Engine.GetInt("Difficulty");
			MonoBehaviour.print("ENGINE LOAD LEVEL PREFAB - Current Difficulty level is: " + difficulty);
			if (keysToSaveOnCasual.Length > 0 && difficulty == 0)
			{
				MonoBehaviour.print("ENGINE LOAD LEVEL PREFAB - Saving Keys On Casual Difficulty...");
				SaveKeys(keysToSaveOnCasual);
			}
			else if (keysToSaveOnBrutal.Length > 0 && difficulty == 1)
			{
				MonoBehaviour.print("ENGINE LOAD LEVEL PREFAB - Saving Keys On Brutal Difficulty...");
				SaveKeys(keysToSaveOnBrutal);
			}
			else if (keysToSaveOnPostBrutal.Length > 0 && difficulty == 2)
			{
				MonoBehaviour.print("ENGINE LOAD LEVEL PREFAB - Saving Keys On Post Brutal Difficulty...");
				SaveKeys(keysToSaveOnPostBrutal);
				if (!RuntimeServices.EqualityOperator(typeof(PBAchievement), null))
				{
					PBAchievement.CheckPBDifficultyAchievement(true);
				}
			}
		}
		// An empty levelToLoad skips loading, but the object is still destroyed below.
		if (dontSaveProgress && levelToLoad != string.Empty)
		{
			Engine.LoadLevel(levelToLoad);
		}
		if (!dontSaveProgress && levelToLoad != string.Empty)
		{
			Engine.LoadLevelWithPositionCode(levelToLoad, startPositionCode);
		}
		UnityEngine.Object.Destroy(gameObject);
		yield return null;
	}

	public virtual void SaveKeys(string[] keys)
	{
		// Each non-empty key is stored as 1; a null array and empty entries are skipped.
		if (!RuntimeServices.EqualityOperator(keys, null) && keys.Length > 0)
		{
			foreach (string key in keys)
			{
				if (key != string.Empty)
				{
					Engine.SetInt(key, 1);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
