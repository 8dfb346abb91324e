/*
 * Picks one of the configured patrol missions at random when the component starts, then destroys
 * the component's own GameObject. Objects found with the "PatrolMission" tag are destroyed first,
 * unused resources are unloaded and garbage is collected, with a frame yielded between steps. The
 * chosen mission's prefab is loaded from Resources by its path and instantiated at the origin.
 * With the no-repeat option and two or more missions, the chosen index is saved in PlayerPrefs so
 * the next run rerolls away from it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoadRandomPatrolMission : MonoBehaviour
{
	[Header("Randomization Option")]
	public bool neverPlayTheSamePatrolMissionTwiceInARow;

	public string storeLastIndexInPlayerPrefKey;

	[Header("Patrol Missions")]
	public global::StreamedPatrolMission[] patrolMissions;

	public LoadRandomPatrolMission()
	{
		storeLastIndexInPlayerPrefKey = "LAST_PATROL_MISSION";
	}

	public virtual IEnumerator Start()
	{
		CleanUpOldPatrolMissions();
		// Destroy is deferred to the end of the frame, so yielding lets those objects go before
		// unused assets are unloaded.
		yield return null;
		Resources.UnloadUnusedAssets();
		yield return null;
		GC.Collect();
		if (!RuntimeServices.EqualityOperator(patrolMissions, null) && Extensions.get_length(patrolMissions) > 0)
		{
			if (neverPlayTheSamePatrolMissionTwiceInARow && Extensions.get_length(patrolMissions) > 1)
			{
				// Defaults to -1 when nothing is stored, so any index is accepted on the first
				// run.
				int lastIndex = PlayerPrefs.GetInt(storeLastIndexInPlayerPrefKey, -1);
				int index = -1;
				while (index == -1 || index == lastIndex)
				{
					// Integer Random.Range excludes its upper bound, so three missions give 0 to
					// 2.
					index = Mathf.Clamp(UnityEngine.Random.Range(0, Extensions.get_length(patrolMissions)), 0, Extensions.get_length(patrolMissions) - 1);
				}
				PlayerPrefs.SetInt(storeLastIndexInPlayerPrefKey, index);
				PlayerPrefs.Save();
				Create(patrolMissions[index].loadPath);
			}
			else
			{
				Create(patrolMissions[Mathf.Clamp(UnityEngine.Random.Range(0, Extensions.get_length(patrolMissions)), 0, Extensions.get_length(patrolMissions) - 1)].loadPath);
			}
		}
		Destroy(gameObject);
	}

	public virtual void CleanUpOldPatrolMissions()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("PatrolMission");
		if (!RuntimeServices.EqualityOperator(array, null) && Extensions.get_length(array) > 0)
		{
			int num = 0;
			GameObject[] array2 = array;
			int length = array2.Length;
			for (; num < length; num++)
			{
				if (array2[num] != null)
				{
					Destroy(array2[num]);
				}
			}
		}
	}

	public virtual void Create(string path)
	{
		// A null or empty path loads nothing and logs nothing.
		if (path != null && path != string.Empty)
		{
			GameObject gameObject = (GameObject)Resources.Load(path);
			if (gameObject != null)
			{
				UnityEngine.Object.Instantiate(gameObject, Vector3.zero, Quaternion.identity);
				return;
			}
			Debug.LogWarning(RuntimeServices.op_Addition("LOAD RANDOM PATROL MISSION - Couldn't Load this GameObject From Resources: ", path));
		}
	}

	public virtual void Main()
	{
	}
}
