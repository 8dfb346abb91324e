/*
 * Tracks two achievements for a salvage run, chosen by the stored difficulty: five ration packs at
 * difficulty 1, and 75 kills across runs at difficulty 2. Start loads the settings and schedules
 * TrackAchievements every 0.25 seconds. PickedUpEmergencyRations, the message name that pickups
 * send, counts rations. CounterCallback feeds those counts to an objective counter once
 * RequestCounterCallback attaches it, and OnDestroy saves the kill total.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(PBAchievement))]
public class SalvageRunAchievements : MonoBehaviour
	{
		private int previousKills;
		
		private int difficulty;
		
		public int totalKills;
		
		public int totalRationsFound;
		
		private bool stopTrackingRationPacks;
		
		public SalvageRunAchievements()
		{
		}
		
		public virtual IEnumerator Start()
		{
			if(Engine.HasKey("Difficulty"))
				this.difficulty = Engine.GetInt("Difficulty");
				
			// Kills carried over from earlier runs; this stays 0 if nothing is stored.
			if(Engine.HasKey("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_CUSTOM3"))
				this.previousKills = Engine.GetInt("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_CUSTOM3");
				
			this.totalRationsFound = 0;
			
			// Ration pickups only count at difficulty 1, so at any other difficulty every one in
			// the scene is removed.
			if (this.difficulty != 1)
			{
				PickupEmergencyRations[] pickups = (PickupEmergencyRations[]) GameObject.FindObjectsOfType(typeof(PickupEmergencyRations));

				int i = 0;
				PickupEmergencyRations[] items = pickups;
				for (int i_2 = items.Length; i < i_2; i++)
				{
					if (items[i] != null && items[i].gameObject != null)
					{
						GameObject.Destroy(items[i].gameObject);
					}
				}
			}

			InvokeRepeating("TrackAchievements", (float) 1, (float) 0.25);
			yield return null;
		}
		
		public virtual new void OnDestroy()
		{
			// Keeping the larger value means a run never lowers the stored kill count.
			if(this.difficulty == 2)
				Engine.SetInt("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_CUSTOM3", Mathf.Max(this.previousKills, this.totalKills));
		}
		
		public virtual new void TrackAchievements()
		{
			if (this.difficulty == 1 && this.totalRationsFound >= 5 && this.stopTrackingRationPacks == false)
			{
				UnityEngine.MonoBehaviour.print("SALVAGE RUN ACHIEVEMENTS: We found the 5 ration packs!");
				Engine.SetInt("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_ACHIEVEMENT2", (int) 1);
				NotificationUI.Add(NOTIFICATION_TYPE.ACHIEVEMENT, null, "You have earned an achievement!");
				// Latches so the award and its notification happen once per run.
				this.stopTrackingRationPacks = true;
			}
			else
			{
				if(this.difficulty == 2 && this.totalKills < 75)
				{
					// Adds this run's kills to the stored ones, capped at 75. For example, 60
					// stored plus 20 now gives 75, which awards the achievement and, by failing
					// the outer check, stops further updates.
					this.totalKills = Mathf.Clamp(this.previousKills + Actors.playerKills, 0, 75);
					if(this.totalKills >= 75)
					{
						UnityEngine.MonoBehaviour.print("SALVAGE RUN ACHIEVEMENTS: We reached 75 kills!");
						Engine.SetInt("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_ACHIEVEMENT3", (int) 1);
						NotificationUI.Add(NOTIFICATION_TYPE.ACHIEVEMENT, null, "You have earned an achievement!");
					}
				}
			}
		}
		
		public virtual new void RequestCounterCallback(int objectiveID)
		{
			if (!RuntimeServices.EqualityOperator(typeof(ObjectivesUI), null) && ObjectivesUI.com != null && !RuntimeServices.EqualityOperator(ObjectivesUI.com.objectives, null) && ObjectivesUI.com.objectives.Length > objectiveID)
			{
				UnityEngine.MonoBehaviour.print("SALVAGE RUN ACHIEVEMENTS: Setting Counter Callback.");
				// The objective's counter then reads its value from CounterCallback.
				ObjectivesUI.com.objectives[objectiveID].counter.valueCallback = this.CounterCallback;
			}
		}
		
		public virtual new int CounterCallback()
		{
			// Difficulty 1 shows rations found, difficulty 2 shows kills, and anything else shows
			// 0.
			return this.difficulty != 1 ? this.difficulty != 2 ? 0 : this.totalKills : this.totalRationsFound;
		}
		
		public virtual new void PickedUpEmergencyRations()
		{
			this.totalRationsFound++;
		}
		
		public virtual new void Main()
		{
		}
		
			}
