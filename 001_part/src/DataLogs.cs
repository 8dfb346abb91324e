using System;
using UnityEngine;

// One data log: found when its Engine key exists, read when the key holds 2.
[Serializable]
public class DataLogDB
{
	public DataLogType type = DataLogType.General;
	public string title = string.Empty;
	public string from = string.Empty;
	public string to = string.Empty;
	public string content = string.Empty;
	public string localSaveKey = string.Empty;
	[NonSerialized]
	public bool hasBeenRead;
}

// The authored data logs; Start (re-called by the Data Log tab) rebuilds db with the found ones and counts them by type.
[Serializable]
public class DataLogs : MonoBehaviour
{
	public static DataLogs com;
	public static DataLogDB[] db = new DataLogDB[0];
	public static int numberOfUnlockedGeneralLogs;
	public static int totalGeneralLogs;
	public static int numberOfUnlockedAccessTokens;
	public static int totalAccessTokens;

	public DataLogDB[] logs = new DataLogDB[0];

	public virtual void Awake()
	{
		com = this;
	}

	public virtual void Start()
	{
		System.Collections.Generic.List<DataLogDB> found = new System.Collections.Generic.List<DataLogDB>();
		numberOfUnlockedGeneralLogs = totalGeneralLogs = numberOfUnlockedAccessTokens = totalAccessTokens = 0;
		foreach (DataLogDB log in logs)
		{
			bool unlocked = log.localSaveKey != string.Empty && Engine.HasKey(log.localSaveKey);
			if (log.type == DataLogType.General) totalGeneralLogs++;
			else totalAccessTokens++;
			if (!unlocked) continue;
			if (log.type == DataLogType.General) numberOfUnlockedGeneralLogs++;
			else numberOfUnlockedAccessTokens++;
			log.hasBeenRead = Engine.GetInt(log.localSaveKey) == 2;
			found.Add(log);
		}
		db = found.ToArray();
	}
}
