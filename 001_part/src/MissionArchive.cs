using System;
using UnityEngine;

// One archive entry (a mission thread, or the side missions): unlocked when unlockKey exists (or is blank); progress is the
// share of its progressKeys (the missions' Engine save keys) that exist. prefabFilePath and missionIndex replay it.
[Serializable]
public class MissionArchiveDB
{
	public string missionName = string.Empty;
	public string questGiverName = string.Empty;
	public bool thisRepresentsSideMissions;
	public string prefabFilePath = string.Empty;
	public int missionIndex;
	public string unlockKey = string.Empty;
	public string[] progressKeys = new string[0];
	[NonSerialized]
	public int progress;
}

// The authored missions; Start (re-called by the Archive tab) rebuilds db with the unlocked ones and their progress.
[Serializable]
public class MissionArchive : MonoBehaviour
{
	public static MissionArchive com;
	public static MissionArchiveDB[] db = new MissionArchiveDB[0];

	public MissionArchiveDB[] missions = new MissionArchiveDB[0];

	public virtual void Awake()
	{
		com = this;
	}

	public virtual void Start()
	{
		System.Collections.Generic.List<MissionArchiveDB> unlocked = new System.Collections.Generic.List<MissionArchiveDB>();
		foreach (MissionArchiveDB m in missions)
		{
			if (m.unlockKey != string.Empty && !Engine.HasKey(m.unlockKey)) continue;
			int done = 0;
			foreach (string key in m.progressKeys)
			{
				if (Engine.HasKey(key)) done++;
			}
			m.progress = m.progressKeys.Length == 0 ? 0 : done * 100 / m.progressKeys.Length;
			unlocked.Add(m);
		}
		db = unlocked.ToArray();
	}
}
