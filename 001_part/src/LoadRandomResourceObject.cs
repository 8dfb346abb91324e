/*
 * Replaces the current patrol mission with one prefab loaded from Resources. Start destroys every
 * object tagged PatrolMission, unloads unused assets and runs a garbage collection, each after a
 * one-frame wait. It then instantiates one entry of patrolMissions at the origin and destroys
 * itself. With the no-repeat option and at least two entries, the last index is kept in
 * PlayerPrefs. The next pick is then either the following index or a random one that differs from
 * it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StreamedPatrolMission {
	public string loadPath = string.Empty;
}

[System.Serializable]
public class LoadRandomResourceObject : MonoBehaviour {
	[Header("Randomization Option")]
	public bool neverPlayTheSamePatrolMissionTwiceInARow = false;
	public string storeLastIndexInPlayerPrefKey = "LAST_PATROL_MISSION";
	[Header("Increment - Requires NeverPlayTwice To be true")]
	public bool incrementRatherThanRandomize = false;
	
	[Header("Patrol Missions")]
	public StreamedPatrolMission[] patrolMissions;
	
	// Use this for initialization
	IEnumerator Start () {
		//Delete Any Old Patrol Missions
		CleanUpOldPatrolMissions ();
		// Destroy takes effect at the end of the frame, so waiting lets the old missions be gone
		// before unused assets are unloaded.
		yield return null;
		Resources.UnloadUnusedAssets ();
		yield return null;
		System.GC.Collect ();
		
		//Create New Patrol Mission
		if (patrolMissions != null && patrolMissions.Length > 0)
		if (neverPlayTheSamePatrolMissionTwiceInARow && patrolMissions.Length > 1){
			// Defaults to -1 when the key has never been stored, so incrementing starts at index
			// 0.
			int prevIndex = PlayerPrefs.GetInt (storeLastIndexInPlayerPrefKey, -1);
			
			if (incrementRatherThanRandomize == true){
				int nextIndex = prevIndex + 1;
				
				// With 3 missions and a stored 2, next is 3, which wraps to 0.
				if (nextIndex >= patrolMissions.Length) nextIndex = 0; //Loop Back Round.
				
				PlayerPrefs.SetInt (storeLastIndexInPlayerPrefKey, nextIndex);
				PlayerPrefs.Save ();
				
				Create (patrolMissions[nextIndex].loadPath);
			}else {
				int nextIndex = -1;//MakeSureNextRandomPatrolMissionIsNotSameAsTheLastOne
				// Redraws until the pick differs from the last one; with two entries and a stored
				// 0, it loops until it draws 1.
				while (nextIndex == -1 || nextIndex == prevIndex) 
					nextIndex = Mathf.Clamp (Random.Range (0, patrolMissions.Length), 0, patrolMissions.Length-1);
				
				PlayerPrefs.SetInt (storeLastIndexInPlayerPrefKey, nextIndex);
				PlayerPrefs.Save ();
				
				Create (patrolMissions[nextIndex].loadPath);
			}
		}else Create (patrolMissions[Mathf.Clamp (Random.Range (0, patrolMissions.Length), 0, patrolMissions.Length-1)].loadPath);
		
		Destroy (gameObject);
	}
	
	void CleanUpOldPatrolMissions(){
		GameObject[] patrolMissionsToDelete = GameObject.FindGameObjectsWithTag ("PatrolMission");
		if (patrolMissionsToDelete != null && patrolMissionsToDelete.Length > 0){
			foreach (GameObject o in patrolMissionsToDelete)
			if (o != null) Destroy (o);
		}
	}
	
	/// <summary>
	/// A null or empty path does nothing; a path that loads nothing only logs a warning.
	/// </summary>
	void Create (string path){
		if (path != null && path != string.Empty){
			GameObject asset = (GameObject)Resources.Load(path);
			if (asset != null) Instantiate (asset, Vector3.zero, Quaternion.identity);
			else Debug.LogWarning ("LOAD RANDOM PATROL MISSION - Couldn't Load this GameObject From Resources: " + path);
		}
	}
}
