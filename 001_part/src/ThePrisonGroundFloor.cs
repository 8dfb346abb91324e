/*
 * Drives the ground floor fighting ring and records its outcomes. Every 2 s it polls whether the
 * ring raiders are gone and stores that in Engine. It turns the ring against the player once and
 * stages a duel between two actors. It also converts the courtyard turret value into outcome keys
 * for two survivors. On later loads those keys decide whether meanJean is destroyed here and
 * whether the courtyard corpses appear. When both keys are 2, an achievement unlocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ThePrisonGroundFloor : MonoBehaviour
{
	public AI_ActorController meanJean;

	public AI_ActorController meanJeanOpponent;

	public AI_ActorController[] fightingRingRaiders;

	private bool fightingRingTargetsPlayerInit;

	public GameObject meanJeanWinsMiniDialog;

	public AudioSource eventAudioSource;

	public virtual void Start()
	{
		bool flag = true;
		// Polling starts after 2 s and repeats every 2 s until AreFightingRingRaidersDead cancels
		// it.
		InvokeRepeating("AreFightingRingRaidersDead", 2f, 2f);
		if (Engine.HasKey("LOOT_004_THE_PRISON_FIGHTING_RING_RAIDERS_DEAD") == flag)
		{
			// The fade starts only here, from a key already stored when the scene begins. When the
			// poll sets the key later in the same scene, it does not start the fade.
			StartCoroutine(FadeOutRockMusic());
		}
		// Any recorded outcome above 0 removes this actor, and the methods below write either 1 or
		// 2.
		if (meanJean != null && Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == flag && Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") > 0)
		{
			UnityEngine.Object.Destroy(meanJean.gameObject);
		}
	}

	public virtual void EvaluatePrisonerOutcome()
	{
		Debug.Log("THE PRISON GROUND FLOOR: Evaluating Ackerman Outcome.");
		// Turret values 1, 2 and 6 record outcome 1; any other value, such as 3, records 2.
		switch (Engine.GetInt("LOOT_004_THE_PRISON_COURTYARD_TURRETS"))
		{
		case 1:
		case 2:
		case 6:
			Engine.SetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME", 1);
			break;
		default:
			Engine.SetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME", 2);
			break;
		}
		// The check runs after each evaluation, so the achievement fires whichever survivor is
		// evaluated second.
		DidWeSaveBothSurvivorsAchievement();
	}

	public virtual void EvaluateMeanJeanOutcome()
	{
		Debug.Log("THE PRISON GROUND FLOOR: Evaluating Mean Jean Outcome.");
		switch (Engine.GetInt("LOOT_004_THE_PRISON_COURTYARD_TURRETS"))
		{
		case 1:
		case 2:
		case 6:
			Engine.SetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME", 1);
			break;
		default:
			Engine.SetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME", 2);
			break;
		}
		DidWeSaveBothSurvivorsAchievement();
	}

	public virtual void DidWeSaveBothSurvivorsAchievement()
	{
		if (Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == 2 && Engine.HasKey("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") == 2)
		{
			PBAchievement.Achievement2Complete(true);
		}
	}

	public virtual void StartMeanJeanFight()
	{
		if (meanJean != null && meanJeanOpponent != null)
		{
			// Each actor gets the other as its first target, so they fight each other before
			// anything else.
			meanJean.attacking.attackThisTargetFirst = meanJeanOpponent.transform;
			meanJeanOpponent.attacking.attackThisTargetFirst = meanJean.transform;
		}
		else
		{
			Debug.Log("THE PRISON GROUND FLOOR: Cant start Mean Jean fight because not all references exist!");
		}
		if (GameObject.Find("MiniDialog - MeanJean Bookie Intro") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("MiniDialog - MeanJean Bookie Intro"));
		}
	}

	public virtual void FightingRingTargetsPlayer()
	{
		// The guard makes the whole switch happen once per component instance; later calls return
		// at once.
		if (fightingRingTargetsPlayerInit)
		{
			return;
		}
		fightingRingTargetsPlayerInit = true;
		StartMeanJeanFight();
		if (!RuntimeServices.EqualityOperator(fightingRingRaiders, null) && UnityScript.Lang.Extensions.get_length(fightingRingRaiders) > 0)
		{
			AI_ActorController[] array = fightingRingRaiders;
			foreach (AI_ActorController raider in array)
			{
				if (raider != null)
				{
					// Raiders stop sparing the player and join the RAIDERS alliance.
					raider.attacking.dontAttackPlayer = false;
					raider.references.alliance.alliance = ALLIANCE.RAIDERS;
				}
			}
		}
		if (GameObject.Find("MiniDialog - MeanJean Bookie Intro") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("MiniDialog - MeanJean Bookie Intro"));
		}
		if (GameObject.Find("MiniDialog - Mean Jean Wins") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("MiniDialog - Mean Jean Wins"));
		}
	}

	public virtual bool AreFightingRingRaidersDead()
	{
		if (!RuntimeServices.EqualityOperator(fightingRingRaiders, null) && UnityScript.Lang.Extensions.get_length(fightingRingRaiders) > 0)
		{
			AI_ActorController[] array = fightingRingRaiders;
			foreach (AI_ActorController raider in array)
			{
				// Returns true as soon as any raider is still present. It returns false only once
				// every entry is destroyed or the array is null or empty.
				if (raider != null)
				{
					return true;
				}
			}
		}
		// This line is also reached with a null or empty array, so an unset array records the ring
		// as cleared on the first poll.
		Debug.Log("THE PRISON GROUND FLOOR: All Fighting Ring Raiders Are Dead!");
		Engine.SetInt("LOOT_004_THE_PRISON_FIGHTING_RING_RAIDERS_DEAD", 1);
		CancelInvoke("AreFightingRingRaidersDead");
		return false;
	}

	public virtual void MeanJeanWins()
	{
		// The dialog shows only before the ring has turned on the player.
		if (!fightingRingTargetsPlayerInit && !fightingRingTargetsPlayerInit && meanJeanWinsMiniDialog != null)
		{
			UnityEngine.Object.Instantiate(meanJeanWinsMiniDialog);
		}
	}

	public virtual IEnumerator FadeOutRockMusic()
	{
		if (eventAudioSource != null)
		{
			// Volume drops by 0.5 per second, so from 1.0 it passes 0.01 in about 2 s. Then the
			// source's whole GameObject is destroyed.
			while (eventAudioSource.volume > 0.01f)
			{
				eventAudioSource.volume -= Time.deltaTime * 0.5f;
				yield return null;
			}
			UnityEngine.Object.Destroy(eventAudioSource.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
