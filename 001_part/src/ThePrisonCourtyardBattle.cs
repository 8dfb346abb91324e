/*
 * Sets up the prison courtyard from stored outcome values. On Start it pins the player in place
 * and removes the NPC and corpse objects that the recorded outcomes do not call for.
 * HandleIntroDialog picks one of two intro dialog prefabs from the Deiterson outcome, and
 * AllRaidersKilledAchievement reports an achievement. ThePrisonGroundFloor writes the corpse
 * outcome keys as 1 or 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ThePrisonCourtyardBattle : MonoBehaviour
{
	[Header("Actors")]
	public GameObject player;

	private Vector3 startPosition;

	public GameObject deiterson;

	[Header("Corpses")]
	public GameObject meanJeanCorpse;

	public GameObject prisonerCorpse;

	[Header("Intro Dialogs")]
	public GameObject introWithDeiterson;

	public GameObject introWithoutDeiterson;

	public ThePrisonCourtyardBattle()
	{
		startPosition = Vector3.zero;
	}

	public virtual void Start()
	{
		bool flag = true;
		// Stopping by name first ends any earlier instance started by name, so two loops never
		// fight over the position.
		StopCoroutine("HoldPlayerInPlace");
		StartCoroutine("HoldPlayerInPlace");
		// Deiterson stays only when the outcome key exists with a nonzero value; a missing key or
		// 0 destroys it. Comparing HasKey with flag works the same as testing HasKey alone.
		if (!Engine.HasKey("LOOT_004_THE_PRISON_DEITERSON_OUTCOME") || (Engine.HasKey("LOOT_004_THE_PRISON_DEITERSON_OUTCOME") == flag && Engine.GetInt("LOOT_004_THE_PRISON_DEITERSON_OUTCOME") == 0))
		{
			if (deiterson != null)
			{
				UnityEngine.Object.Destroy(deiterson);
			}
		}
		// Each corpse is kept only for outcome values other than 0 and 2, such as the 1 that
		// ThePrisonGroundFloor writes. A missing key also removes it.
		if (!Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") || (Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == flag && Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == 0) || (Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == 2))
		{
			if (meanJeanCorpse != null)
			{
				UnityEngine.Object.Destroy(meanJeanCorpse);
			}
		}
		if (!Engine.HasKey("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") || (Engine.HasKey("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") == flag && Engine.GetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") == 0) || (Engine.HasKey("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") == 2))
		{
			if (prisonerCorpse != null)
			{
				UnityEngine.Object.Destroy(prisonerCorpse);
			}
		}
	}

	public virtual IEnumerator HoldPlayerInPlace()
	{
		if (player != null)
		{
			startPosition = player.transform.position;
			// The loop exits only once at least 15 s have passed since the level loaded and
			// DialogUI.ended is true. Each frame resets the position, which undoes any movement.
			while (Time.timeSinceLevelLoad < 15f || !DialogUI.ended)
			{
				player.transform.position = startPosition;
				yield return null;
			}
		}
	}

	public virtual void HandleIntroDialog()
	{
		// Only an outcome of exactly 1 gives the Deiterson intro. A missing key or any other value
		// falls through to the other dialog.
		if (Engine.HasKey("LOOT_004_THE_PRISON_DEITERSON_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_DEITERSON_OUTCOME") == 1)
		{
			if (introWithDeiterson != null)
			{
				UnityEngine.Object.Instantiate(introWithDeiterson);
			}
		}
		else if (introWithoutDeiterson != null)
		{
			UnityEngine.Object.Instantiate(introWithoutDeiterson);
		}
	}

	public virtual void AllRaidersKilledAchievement()
	{
		PBAchievement.Achievement3Complete(true);
	}

	public virtual void Main()
	{
	}
}
