/*
 * Runs an encounter built from a survivor NPC, a list of raider objects and a serum loot box, and
 * records progress in integer keys through Engine. Start resets the status, serum-found and
 * survivor-dead keys one frame in. It then polls ScanAllianceChanges every 0.75 seconds until
 * every raider that has turned hostile is dead. Each remaining public method handles one event,
 * and allianceWasTriggered and the serum-found key decide whether it still acts. The status key
 * becomes 5 when raiders turn hostile, 2 when the player kills the survivor and 6 when all raiders
 * are dead.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class TheBoxCodeTrigger : MonoBehaviour
{
	[Header("References & Setup")]
	public GameObject[] enemies;
	public GameObject[] destroyTheseGameObjectsIfAllianceHasChanged;
	/// <summary>
	/// Set only by TriggerAlliance and never cleared; once true, PlayerFirstAttacked and both
	/// survivor-killed handlers do nothing.
	/// </summary>
	private bool allianceWasTriggered;
	[Header("Alliances")]
	public Alliance npcAllianceToChange;
	public GameObject allEnemiesDeadObjective;
	public GameObject allEnemiesDeadSerumFoundObjective;
	/// <summary>
	/// Makes the hostile-start block in ScanAllianceChanges run on the first scan that finds a
	/// raider and never again.
	/// </summary>
	private bool restrictOnce;
	/// <summary>
	/// Stays true once any enemy has been seen with the RAIDERS alliance, even after that enemy
	/// dies; without it, a zero alive count before the raiders turn would end the scan early.
	/// </summary>
	private bool raidersExist;
	[Header("Steal The Health Serum")]
	public Loot doLoot;
	public GameObject stealObjective;
	public GameObject stealFailedMiniDialog;
	public GameObject fightMusic;
	[Header("Player First Attacked")]
	public GameObject introDialogCollider;
	public GameObject otherPopupCollider;
	public GameObject playerFirstAttackedRaidersObjective;
	[Header("Survivor Killed")]
	public GameObject objectivesAfterRaiderKillsSurvivor;
	public GameObject objectivesAfterPlayerKillsSurvivor;
	public MiniDialog survivorMiniDialog;
	/// <summary>
	/// Pairs of navigation AI and target point; both survivor-killed handlers send each listed AI
	/// to investigate its point.
	/// </summary>
	public TheBoxAIPoints[] moveRaidersAfterTheyKillSurvivor = new TheBoxAIPoints[0];
	[Header("Python Gives Permission To Take Serum From The Box")]
	public GameObject takeTheSerumObjective;

	public virtual IEnumerator Start()
	{
		// Waits one frame before resetting the keys and checking salvage.
		yield return null;
		print("Resetting PlayerPref ints: to 0");
		Engine.SetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS", 0);
		Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND", 0);
		Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_DEAD", 0);
		if ((UnityEngine.Object)PlayerInventory.db != (UnityEngine.Object)null)
		{
			// Only a player holding under 100 salvage gets the CASH call; 100 or more leaves the
			// inventory untouched.
			if (PlayerInventory.GetSalvageQuantity() < 100.0)
			{
				Debug.Log((object)"THE BOX: Giving the Player 100 salvage!");
				PlayerInventory.SetAmmo((int)PLAYERAMMOTYPE.CASH, 100);
			}
		}
		// Scheduled after the resets, so the first scan reads freshly zeroed keys.
		InvokeRepeating("ScanAllianceChanges", (float)0.75, (float)0.75);
	}

	public virtual void TriggerAlliance()
	{
		Debug.Log((object)"CODETRIGGER: (TriggerAttackNPC) TRIGGERED ALLIANCE CHANGE!");
		// Every non-null enemy with an Alliance is switched to RAIDERS and ENEMY; the next scan
		// sees RAIDERS and runs its one-time hostile setup.
		if (enemies.Length > 0)
		{
			Alliance enemyAlliance = null;
			int i = 0;
			GameObject[] list = enemies;
			int count = list.Length;
			for (; i < count; i++)
			{
				if ((UnityEngine.Object)list[i] != (UnityEngine.Object)null)
				{
					if ((UnityEngine.Object)(Alliance)(object)list[i].GetComponent(typeof(Alliance)) != (UnityEngine.Object)null)
					{
						enemyAlliance = (Alliance)(object)list[i].GetComponent(typeof(Alliance));
						enemyAlliance.alliance = ALLIANCE.RAIDERS;
						enemyAlliance.status = ALLIANCE_STATUS.ENEMY;
					}
				}
			}
		}
		// Status 5 marks the raiders as hostile; the scan writes the same value when it detects
		// the change itself.
		Engine.SetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS", 5);
		if ((UnityEngine.Object)MiniDialogUI.com != (UnityEngine.Object)null)
		{
			MiniDialogUI.com.npcToTalk = (GameObject)null;
		}
		allianceWasTriggered = true;
	}

	/// <summary>
	/// Turns the survivor NPC hostile and sets the survivor-dead key to 1; unlike TriggerAlliance,
	/// it does not set allianceWasTriggered.
	/// </summary>
	public virtual void TriggerAttackNPC()
	{
		Debug.Log((object)"CODETRIGGER: (TriggerAttackNPC) The NPC Is now being attacked by raiders!");
		if ((UnityEngine.Object)npcAllianceToChange != (UnityEngine.Object)null)
		{
			npcAllianceToChange.alliance = ALLIANCE.ENEMY;
			npcAllianceToChange.status = ALLIANCE_STATUS.ENEMY;
		}
		Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_DEAD", 1);
		DestroyGameObjects(destroyTheseGameObjectsIfAllianceHasChanged);
		if ((UnityEngine.Object)MiniDialogUI.com != (UnityEngine.Object)null)
		{
			MiniDialogUI.com.npcToTalk = (GameObject)null;
		}
	}

	public virtual void ScanAllianceChanges()
	{
		// Restarts at zero on every scan, while raidersExist carries over between scans.
		int aliveRaiders = 0;
		// With an empty enemies array nothing runs, so the scan never reaches CancelInvoke and
		// keeps polling.
		if (enemies.Length > 0)
		{
			Alliance enemyAlliance = null;
			int i = 0;
			GameObject[] list = enemies;
			int count = list.Length;
			for (; i < count; i++)
			{
				if ((UnityEngine.Object)list[i] != (UnityEngine.Object)null)
				{
					if ((UnityEngine.Object)(Alliance)(object)list[i].GetComponent(typeof(Alliance)) != (UnityEngine.Object)null)
					{
						enemyAlliance = (Alliance)(object)list[i].GetComponent(typeof(Alliance));
						if (enemyAlliance.alliance == ALLIANCE.RAIDERS)
						{
							// An enemy counts as alive only with the RAIDERS alliance, an
							// AI_ActorController and health above 0. A raider without a controller
							// still sets raidersExist but never counts. Example: three raiders
							// with two at 0 health gives aliveRaiders 1, and polling continues.
							if ((UnityEngine.Object)(AI_ActorController)(object)list[i].GetComponent(typeof(AI_ActorController)) != (UnityEngine.Object)null)
							{
								if (!(((AI_ActorController)(object)list[i].GetComponent(typeof(AI_ActorController))).stats.health <= 0f))
								{
									aliveRaiders++;
								}
							}
							raidersExist = true;
							// One-time hostile setup: removes the listed objects, clears the
							// dialog target, writes status 5 and creates the fight music object.
							if (!restrictOnce)
							{
								print("CODETRIGGER: (ScanAllianceChanges) Raiders are now attacking player!");
								DestroyGameObjects(destroyTheseGameObjectsIfAllianceHasChanged);
								if ((UnityEngine.Object)MiniDialogUI.com != (UnityEngine.Object)null)
								{
									MiniDialogUI.com.npcToTalk = (GameObject)null;
								}
								Engine.SetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS", 5);
								restrictOnce = true;
								if ((UnityEngine.Object)fightMusic != (UnityEngine.Object)null)
								{
									UnityEngine.Object.Instantiate((UnityEngine.Object)fightMusic);
								}
							}
						}
					}
				}
			}
			if (raidersExist)
			{
				// When all raiders are dead, this writes status 6 and spawns an objective chosen
				// by the serum-found key. A value of 0 or 1 picks one; any other value spawns
				// none. It then sets the survivor back to NEUTRAL and calls CancelInvoke, which
				// stops this scan along with any other Invoke on this component.
				if (aliveRaiders == 0)
				{
					Engine.SetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS", 6);
					if (Engine.GetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND") == 0)
					{
						if ((UnityEngine.Object)allEnemiesDeadObjective != (UnityEngine.Object)null)
						{
							UnityEngine.Object.Instantiate((UnityEngine.Object)allEnemiesDeadObjective);
							allEnemiesDeadObjective = (GameObject)null;
						}
					}
					else if (Engine.GetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND") == 1)
					{
						if ((UnityEngine.Object)allEnemiesDeadSerumFoundObjective != (UnityEngine.Object)null)
						{
							UnityEngine.Object.Instantiate((UnityEngine.Object)allEnemiesDeadSerumFoundObjective);
							allEnemiesDeadObjective = (GameObject)null;
						}
					}
					if ((UnityEngine.Object)npcAllianceToChange != (UnityEngine.Object)null)
					{
						npcAllianceToChange.alliance = ALLIANCE.NEUTRAL;
						npcAllianceToChange.status = ALLIANCE_STATUS.NEUTRAL;
					}
					CancelInvoke();
				}
			}
		}
	}

	public virtual void DestroyGameObjects(GameObject[] gos)
	{
		// Checks the array and each entry for null. Entries already destroyed compare equal to
		// null under Unity's check and are skipped, so both TriggerAttackNPC and the scan can pass
		// the same array.
		if (gos != null)
		{
			if (gos.Length > 0)
			{
				int i = 0;
				GameObject[] list = gos;
				int count = list.Length;
				for (; i < count; i++)
				{
					if ((UnityEngine.Object)list[i] != (UnityEngine.Object)null)
					{
						UnityEngine.Object.Destroy((UnityEngine.Object)list[i]);
					}
				}
			}
		}
	}

	public virtual void StealHealthSerum()
	{
		// A lockpick skill of at least 1 steals the serum; 0.5, for example, fails and turns the
		// raiders hostile.
		if (!(PlayerController.pc.skills.lockpick < 1f))
		{
			if ((UnityEngine.Object)doLoot != (UnityEngine.Object)null)
			{
				doLoot.DoLoot();
			}
			if ((UnityEngine.Object)doLoot != (UnityEngine.Object)null)
			{
				// After looting, the Interactable on the loot's parent object is destroyed.
				if ((UnityEngine.Object)(Interactable)(object)((Component)((Component)doLoot).transform.parent).GetComponent(typeof(Interactable)) != (UnityEngine.Object)null)
				{
					UnityEngine.Object.Destroy((UnityEngine.Object)(Interactable)(object)((Component)((Component)doLoot).transform.parent).GetComponent(typeof(Interactable)));
				}
			}
			if ((UnityEngine.Object)stealObjective != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)stealObjective);
			}
			// A serum-found value of 1 picks the serum-found objective when the raiders die. It
			// also stops TakeTheSerumFromTheBox and both survivor-killed handlers from acting.
			Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND", 1);
			Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_STOLEN", 1);
		}
		else
		{
			if ((UnityEngine.Object)stealFailedMiniDialog != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)stealFailedMiniDialog);
			}
			// TriggerAlliance runs first, so the survivor's FRIEND setting below is written after
			// any change the enemy loop made to it.
			TriggerAlliance();
			if ((UnityEngine.Object)npcAllianceToChange != (UnityEngine.Object)null)
			{
				npcAllianceToChange.alliance = ALLIANCE.FRIEND;
				npcAllianceToChange.status = ALLIANCE_STATUS.FRIEND;
			}
			if ((UnityEngine.Object)fightMusic != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)fightMusic);
			}
			if ((UnityEngine.Object)playerFirstAttackedRaidersObjective != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)playerFirstAttackedRaidersObjective);
			}
		}
	}

	public virtual void GetSalvage(int quantity)
	{
		// Forwards the amount unchanged to the static Loot.GetSalvage.
		Loot.GetSalvage(quantity);
	}

	public virtual void PlayerFirstAttacked()
	{
		// Acts only before any alliance change: removes the intro and popup colliders, turns the
		// raiders hostile and shows the attacked objective. Because TriggerAlliance sets the flag,
		// a second call does nothing.
		if (!allianceWasTriggered)
		{
			if ((UnityEngine.Object)introDialogCollider != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Destroy((UnityEngine.Object)introDialogCollider);
			}
			if ((UnityEngine.Object)otherPopupCollider != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Destroy((UnityEngine.Object)otherPopupCollider);
			}
			TriggerAlliance();
			if ((UnityEngine.Object)playerFirstAttackedRaidersObjective != (UnityEngine.Object)null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)playerFirstAttackedRaidersObjective);
			}
		}
	}

	public virtual void SurvivorKilledByRaiders()
	{
		Debug.Log((object)"CODETRIGGER: SURVIVOR KILLED BY RAIDERS!");
		if (!allianceWasTriggered)
		{
			if (Engine.HasKey("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND"))
			{
				if (Engine.GetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND") == 0)
				{
					// Status 0 means the raiders have not turned hostile and the player has not
					// killed the survivor, since those paths write 5 and 2.
					if (Engine.GetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS") == 0)
					{
						if ((UnityEngine.Object)survivorMiniDialog != (UnityEngine.Object)null)
						{
							// createObjectsAtEnd is emptied before the dialog object is destroyed,
							// leaving the dialog nothing to create.
							survivorMiniDialog.createObjectsAtEnd = new GameObject[0];
							UnityEngine.Object.Destroy((UnityEngine.Object)((Component)survivorMiniDialog).gameObject);
							if ((UnityEngine.Object)MiniDialogUI.com != (UnityEngine.Object)null)
							{
								MiniDialogUI.com.npcToTalk = (GameObject)null;
							}
						}
						if ((UnityEngine.Object)objectivesAfterRaiderKillsSurvivor != (UnityEngine.Object)null)
						{
							UnityEngine.Object.Instantiate((UnityEngine.Object)objectivesAfterRaiderKillsSurvivor);
						}
						if (moveRaidersAfterTheyKillSurvivor != null)
						{
							if (moveRaidersAfterTheyKillSurvivor.Length > 0)
							{
								int i = 0;
								TheBoxAIPoints[] points = moveRaidersAfterTheyKillSurvivor;
								int count = points.Length;
								for (; i < count; i++)
								{
									if (points[i] != null)
									{
										if ((UnityEngine.Object)points[i].nai != (UnityEngine.Object)null)
										{
											if ((UnityEngine.Object)points[i].movePoint != (UnityEngine.Object)null)
											{
												// For each entry with both an AI and a point, the
												// AI's investigate helper is moved to the point and
												// made the last target. The AI's state is set to
												// INVESTIGATE and its nav countdown to 0.01.
												points[i].nai.investigateState.helper.position = points[i].movePoint.position;
												points[i].nai.investigateState.lastTarget = points[i].nai.investigateState.helper;
												points[i].nai.state = NAV_AI_STATE.INVESTIGATE;
												points[i].nai.nav.countdown = 0.01f;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void SurvivorKilledByPlayer()
	{
		Debug.Log((object)"CODETRIGGER: SURVIVOR KILLED BY PLAYER");
		if (!allianceWasTriggered)
		{
			if (Engine.HasKey("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND"))
			{
				// Unlike the raider case, there is no status check here; status becomes 2 and the
				// survivor-dead key 1, then the same raider move runs.
				if (Engine.GetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND") == 0)
				{
					Engine.SetInt("ZONES_INTRO_RAIDERS_DROPZONE_STATUS", 2);
					Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_DEAD", 1);
					if ((UnityEngine.Object)survivorMiniDialog != (UnityEngine.Object)null)
					{
						survivorMiniDialog.createObjectsAtEnd = new GameObject[0];
						UnityEngine.Object.Destroy((UnityEngine.Object)((Component)survivorMiniDialog).gameObject);
						if ((UnityEngine.Object)MiniDialogUI.com != (UnityEngine.Object)null)
						{
							MiniDialogUI.com.npcToTalk = (GameObject)null;
						}
					}
					if ((UnityEngine.Object)objectivesAfterPlayerKillsSurvivor != (UnityEngine.Object)null)
					{
						UnityEngine.Object.Instantiate((UnityEngine.Object)objectivesAfterPlayerKillsSurvivor);
					}
					if (moveRaidersAfterTheyKillSurvivor != null)
					{
						if (moveRaidersAfterTheyKillSurvivor.Length > 0)
						{
							int i = 0;
							TheBoxAIPoints[] points = moveRaidersAfterTheyKillSurvivor;
							int count = points.Length;
							for (; i < count; i++)
							{
								if (points[i] != null)
								{
									if ((UnityEngine.Object)points[i].nai != (UnityEngine.Object)null)
									{
										if ((UnityEngine.Object)points[i].movePoint != (UnityEngine.Object)null)
										{
											points[i].nai.investigateState.helper.position = points[i].movePoint.position;
											points[i].nai.investigateState.lastTarget = points[i].nai.investigateState.helper;
											points[i].nai.state = NAV_AI_STATE.INVESTIGATE;
											points[i].nai.nav.countdown = 0.01f;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void TakeTheSerumFromTheBox()
	{
		if (Engine.HasKey("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND"))
		{
			// Only shows the objective and leaves the serum-found key unchanged, so each call made
			// before the serum is found creates another copy.
			if (Engine.GetInt("ZONES_INTRO_RAIDER_DROPZONE_SERUM_FOUND") == 0)
			{
				if ((UnityEngine.Object)takeTheSerumObjective != (UnityEngine.Object)null)
				{
					UnityEngine.Object.Instantiate((UnityEngine.Object)takeTheSerumObjective);
				}
			}
		}
	}

	public virtual void BuyHealthSerum()
	{
		Debug.Log((object)"BUY HEALTH SERUM: You lost 100 Salvage!");
		if ((UnityEngine.Object)PlayerInventory.db != (UnityEngine.Object)null)
		{
			// Removes 100 salvage through the inventory database and is skipped if no database
			// exists; no encounter key is written.
			PlayerInventory.db.LoseSalvageWithNotification(100);
		}
	}
}
