/*
 * Runs a scripted prison battle. BeginBattle puts the NPC into a cower animation, switches the
 * listed alliances to RAIDERS, asks a door to close and starts a repeating spawner. BattleOver
 * stops the spawner, removes the live raider, instantiates the listed objects and clears the
 * animation override. The spawner keeps at most one raider alive at a time through raiderSpawned.
 * Separately, FixedUpdate watches hvAIC. The first time its health drops below 333, it freezes the
 * actor, shows a dialog and removes the actor after the dialog ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PrisonSecondFloor : MonoBehaviour
{
	[Header("Custom Raider Spawning")]
	public GameObject raiderToSpawn;

	public Transform[] raiderSpawnPoints;

	public int currentSpawnPoint;

	public GameObject raiderSpawned;

	public float startInvokeInXsecs;

	public float invokeEveryXsecs;

	[Header("Begin Battle")]
	public NPC DeitersonNPC;

	public Alliance[] raiderAlliancesToSwitchWhenBattleBegins;

	public GameObject doorToLock;

	[Header("Horned Viper Wounded")]
	public AI_ActorController hvAIC;

	public GameObject hvDialog;

	private bool hvDialogHasRun;

	[Header("Battle Is Over")]
	public GameObject[] createTheseObjectsWhenBattleIsOver;

	public PrisonSecondFloor()
	{
		startInvokeInXsecs = 5f;
		invokeEveryXsecs = 30f;
	}

	public virtual void StartSpawningRaiders()
	{
		// Cancelling first keeps repeated calls from stacking schedules. With the defaults, the
		// first spawn attempt comes at 5 s and then every 30 s.
		CancelInvoke("SpawnRaiders");
		InvokeRepeating("SpawnRaiders", startInvokeInXsecs, invokeEveryXsecs);
	}

	public virtual void StopSpawningRaiders()
	{
		CancelInvoke("SpawnRaiders");
	}

	public virtual void SpawnRaiders()
	{
		// A raider spawns only when the previous one is gone, since a destroyed object compares
		// equal to null. A prefab and at least one spawn point must also exist, and no dialog may
		// be running.
		if (raiderSpawned == null && raiderToSpawn != null && !RuntimeServices.EqualityOperator(raiderSpawnPoints, null) && UnityScript.Lang.Extensions.get_length(raiderSpawnPoints) > 0 && DialogUI.ended)
		{
			raiderSpawned = UnityEngine.Object.Instantiate(raiderToSpawn, raiderSpawnPoints[currentSpawnPoint].position, raiderSpawnPoints[currentSpawnPoint].rotation) as GameObject;
			// Spawn points are used in turn: with three points the indices go 0, 1, 2, 0.
			currentSpawnPoint++;
			if (currentSpawnPoint >= UnityScript.Lang.Extensions.get_length(raiderSpawnPoints))
			{
				currentSpawnPoint = 0;
			}
		}
	}

	public virtual void BeginBattle()
	{
		if (DeitersonNPC != null)
		{
			DeitersonNPC.ApplyOverrideAnimation("Char_Cower");
		}
		if (!RuntimeServices.EqualityOperator(raiderAlliancesToSwitchWhenBattleBegins, null) && UnityScript.Lang.Extensions.get_length(raiderAlliancesToSwitchWhenBattleBegins) > 0)
		{
			Alliance[] array = raiderAlliancesToSwitchWhenBattleBegins;
			foreach (Alliance alliance in array)
			{
				if (alliance != null)
				{
					alliance.alliance = ALLIANCE.RAIDERS;
				}
			}
		}
		if (doorToLock != null)
		{
			doorToLock.SendMessage("MakeSureDoorIsClosed");
		}
		StartSpawningRaiders();
	}

	public virtual void FixedUpdate()
	{
		// hvDialogHasRun makes this fire once. Disabling attacks and setting invincibility keep
		// the actor alive until DestroyHVAfterXsecs removes it.
		if (!hvDialogHasRun && !(hvAIC == null) && hvAIC.stats.health < 333)
		{
			hvDialogHasRun = true;
			hvAIC.attacking.canAttack = false;
			hvAIC.stats.invincible = true;
			if (hvDialog != null)
			{
				UnityEngine.Object.Instantiate(hvDialog);
			}
			StartCoroutine(DestroyHVAfterXsecs());
		}
	}

	public virtual IEnumerator DestroyHVAfterXsecs()
	{
		// The total delay is at least 8.5 s: 5 s, then however long the dialog runs, then 3.5 s.
		yield return new WaitForSeconds(5f);
		while (!DialogUI.ended)
		{
			yield return null;
		}
		yield return new WaitForSeconds(3.5f);
		if (hvAIC != null)
		{
			UnityEngine.Object.Destroy(hvAIC.gameObject);
		}
	}

	public virtual void BattleOver()
	{
		// The invoke is stopped before raiderSpawned is destroyed, so SpawnRaiders never sees the
		// empty slot and spawns a replacement.
		StopSpawningRaiders();
		if (raiderSpawned != null)
		{
			UnityEngine.Object.Destroy(raiderSpawned);
		}
		if (!RuntimeServices.EqualityOperator(createTheseObjectsWhenBattleIsOver, null) && UnityScript.Lang.Extensions.get_length(createTheseObjectsWhenBattleIsOver) > 0)
		{
			GameObject[] array = createTheseObjectsWhenBattleIsOver;
			foreach (GameObject gameObject in array)
			{
				if (gameObject != null)
				{
					UnityEngine.Object.Instantiate(gameObject);
				}
			}
		}
		if (DeitersonNPC != null)
		{
			DeitersonNPC.RemoveOverrideAnimation();
		}
	}

	public virtual void Main()
	{
	}
}
