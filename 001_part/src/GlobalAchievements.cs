using UnityEngine;

[System.Serializable]
public class GlobalAchievements : MonoBehaviour {
	public static GlobalAchievements com;
	[HideInInspector]
	public bool isTranslating;							// Whether or not the game is currently translating text
	
	static PlayerController pc;							// Access to the player's controller script
	static PlayerAnimations pa;							// Access to the player's animations
	static CameraRelativeControl crc;					// Access to the player's camera controller
	
	[Header("Achievement List")]
	public AchievementListItem[] list = new AchievementListItem[0];		// List of achievements
	
	// Setup
	public void Awake () {
		com = this;
	}
	
	// Initialization
	public void Start () {
		// Set all keys according to their place in the list, these keys will be used later
		if (list != null && list.Length > 0) {
			int counter = 0;
			foreach (AchievementListItem ach in list) {
				if (ach != null) {
					ach.autoKey = "GLOBAL_ACHIEVEMENT_" + counter.ToString("000");
					// If the incoming preferences data already contains this key, sync up the achievements count with what's already there
					if (Engine.HasKey(ach.autoKey) == true) {
						if (Engine.GetInt(ach.autoKey) == -100 || Engine.GetInt(ach.autoKey) == -200) {
							ach.completed = true;
							
	 						ach.currentUnitCount = Engine.GetInt(ach.autoKey);
						}
					}
					// If the previous count is already beyond this achievement's start count and it's integer is not one of the completed flags (because it's one value) then set the current count to the stored value
					if (Engine.HasKey(ach.autoKey) == true && Engine.GetInt(ach.autoKey) >= 0) {
						ach.completed = false;
							
	 					ach.currentUnitCount = Engine.GetInt(ach.autoKey);
					}
					
					// After all the reset checks have been done, now check this last one in case the achievement has not been completed and the reset flag is true
					if (ach.completed == false && ach.resetCounterAtTheStartOfEveryScene == true) {
						Engine.SetInt(ach.autoKey, 0);
						ach.currentUnitCount = 0;
					}
								
					counter++;
				}
			}
		}
		
		// Get access to the player for possibly needed state tests
		if (GameObject.Find("Player") != null) {
			pc 		= (PlayerController)				GameObject.Find( "Player" ).GetComponent( typeof( PlayerController ) );
			pa 		= (PlayerAnimations)				GameObject.Find( "Player" ).GetComponent( typeof( PlayerAnimations ) );
			crc 	= (CameraRelativeControl)			GameObject.Find( "Player" ).GetComponent( typeof( CameraRelativeControl ) );
		}
		
		// Create a repeating invoke to process the player prefs achievement logic below
		InvokeRepeating("ProcessAchievementsEnginePlayerPrefsLogicRepeater", 5, 5);
		
		
		// Reward logging in with an account by directly incrementing the needed achievement
		if (PlayerPrefs.GetInt("LOGGED_IN_WITH_WELLENEX_ACCOUNT") == 1) {
			IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_061");
		}
	}
	
	// Test if it's an enemy unit we're testing my matching up its name to the given sting array
	public static bool AreTheseEnemyUnitsValid(string nameOfEnemyUnit, string[] nameGroup) {
		if (nameGroup == null || nameGroup.Length == 0) {
			return true;
		}
		// Go through, and break and return true the second something is valid
		if (nameGroup != null && nameGroup.Length > 0) {
			foreach (string name in nameGroup) {
				if (nameOfEnemyUnit.ToLower().Contains(name.ToLower())) {
					return true;
				}
			}
		}
		return false;
	}
	
	// Player conditions logic test
	public static bool ArePlayerConditionsValid(AchievementListItem ach) {
		// Currently process all the player conditions first, then process everything else last
		if (pc != null && pa != null && crc != null && MainUI.mui != null && Actors.theActors != null) {
			// Check based upon the "PlayerStateRequirement" selected, if it is true, then check all the rest of the Branch to Branch exclusive things last
			if (ach.playerStateRequirement == PlayerStateRequirement.None || ( ach.playerStateRequirement == PlayerStateRequirement.RangedAttacking 		&& pa.gunShootAnimationPlaying == true ) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.MeleeAttacking 		&& pa.melee == true && pa.allAttackAnimationsStopped == false) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.Jumping 			&& crc.canJump == false) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.JumpMeleeAttacking 		&& pa.jumpAttackFlag == true) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.Rolling 			&& crc.rolling == true) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.InStealthMode 		&& pa.stealth == true) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.NotInStealthMode 		&& pa.stealth == false) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.InStealthHidden 		&& pa.stealth == true && Actors.playerDetected == false && Actors.alarmed == false) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.InStealthAndAlarmed 		&& pa.stealth == true && Actors.alarmed == true) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.InStealthAndDetected 	&& pa.stealth == true && Actors.playerDetected == true) ||
				 	 (ach.playerStateRequirement == PlayerStateRequirement.UsingAdrenaline 		&& Adrenaline.duration > 0) ||
					 (ach.playerStateRequirement == PlayerStateRequirement.TakenHealthSerum 		&& MainUI.mui.healthButtonTimeOut > 0)) {
				
				// Only check this if it's valid, the weapon id is playerRangedWeaponID
				if (ach.playerRangedWeaponID != -1 && pc.ranged.id != ach.playerRangedWeaponID) {
					return false;
				}
				
				// Only check this if it's valid, the weapon id is playerMeleeWeaponID
				if (ach.playerMeleeWeaponID != -1 && pc.melee.id != ach.playerMeleeWeaponID) {
					return false;
				}
				
				// Process extra percentage checks here (more than this percentage of health)
				if (ach.playerHasMoreThanXPercentageHealth != -1 && GetPlayersHealthAsPercentage() < ach.playerHasMoreThanXPercentageHealth) {
					return false;
				}
				
				// Process extra percentage checks here (less than this percentage of health)
				if (ach.playerHasLessThanXPercentageHealth != -1 && GetPlayersHealthAsPercentage() > ach.playerHasLessThanXPercentageHealth) {
					return false;
				}
				
				return true;
			}
		}
		return false;
	}
	
	// Get the player health percentage (for example, 100 / 20 * 3 = 15, or 15%)
	public static float GetPlayersHealthAsPercentage() {
		if (pc != null) {
			return ( 100.0f / (pc.stats.maxHealth * 1.0f ) )* pc.stats.health;
		}
		return 100.0f;
	}
	
	// Actor Killed - ways to progress an achievement
	public static void ProcessAchievementsEnemyUnitKilledLogic( string nameOfEnemyUnit, bool criticalDeath, ALLIANCE_STATUS allianceStatus, bool stealthKill ) {
		// Process all the logic on each actors death
		// 1 - criticalDeath, 2 - allowedAllianceStatus, 3 - unitNameWouldContain
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				if (ach != null && ach.completed == false && ach.howToActivateAchievement == HowToActivateAchievement.UseLogicBelow && 
				    ach.typeOfUnit == RequirementUnitType.EnemyUnitKilled && 
					(ach.killsMustBeStealthKillFromBack == false || (ach.killsMustBeStealthKillFromBack == true && stealthKill == true)) && 
					(ach.killsMustBeCritical == false || (ach.killsMustBeCritical == true && criticalDeath == true)) && 
					ach.enemyUnitAllianceStatus == allianceStatus && 
					AreTheseEnemyUnitsValid(nameOfEnemyUnit, ach.specificUnitNameContains) == true &&
					(ach.allPlayerPrefKeysExist.Length == 0 || Engine.HasKeys(ach.allPlayerPrefKeysExist, false)) && 
					(ach.anyPlayerPrefKeysExist.Length == 0 || Engine.OneOfTheseKeysExist(ach.anyPlayerPrefKeysExist, false)) && 
					ArePlayerConditionsValid(ach) == true) {
					
					// If the count still needs to be incremented, add one to the overall count and update everything
					if (ach.currentUnitCount < ach.unitTargetNumber) {
						ach.currentUnitCount = ach.currentUnitCount + 1;
						Engine.SetInt(ach.autoKey, ach.currentUnitCount);
					}
					// Check if the count is at the maximum now, then completed the achievement and save it in the variable
					if (ach.currentUnitCount >= ach.unitTargetNumber) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						
						AchievementCompletedNotification(ach);
					}
				}
			}
		}
	}
	
	// Actor Hit - ways to progress an achievement
	public static void ProcessAchievementsEnemyUnitHitLogic( string nameOfEnemyUnit, ALLIANCE_STATUS allianceStatus, bool stunned, bool stealthHit ) {
		// Process all the logic on each actors damage taken
		// 1 - stunOnly, 2 - allowedAllianceStatus, 3 - unitNameWouldContain
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				if (ach != null && ach.completed == false && ach.howToActivateAchievement == HowToActivateAchievement.UseLogicBelow && 
				    ach.typeOfUnit == RequirementUnitType.EnemyUnitHit && 
					(ach.enemyHitMustBeStunned == false || (ach.enemyHitMustBeStunned == true && stunned == true)) && 
					(ach.enemyHitMustBeStealth == false || (ach.enemyHitMustBeStealth == true && stealthHit == true)) && 
					ach.enemyUnitAllianceStatus == allianceStatus && 
					AreTheseEnemyUnitsValid(nameOfEnemyUnit, ach.specificUnitNameContains) == true &&
					(ach.allPlayerPrefKeysExist.Length == 0 || Engine.HasKeys(ach.allPlayerPrefKeysExist, false)) && 
					(ach.anyPlayerPrefKeysExist.Length == 0 || Engine.OneOfTheseKeysExist(ach.anyPlayerPrefKeysExist, false)) && 
					ArePlayerConditionsValid(ach) == true) {
					
					// If the count still needs to be incremented, add one to the overall count and update everything
					if (ach.currentUnitCount < ach.unitTargetNumber) {
						ach.currentUnitCount = ach.currentUnitCount + 1;
						Engine.SetInt(ach.autoKey, ach.currentUnitCount);
					}
					// Check if the count is at the maximum now, then completed the achievement and save it in the variable
					if (ach.currentUnitCount >= ach.unitTargetNumber) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						
						AchievementCompletedNotification(ach);
					}
				}
			}
		}
	}
	
	// Player takes damage - ways to progress an achievement
	public static void ProcessAchievementsPlayerTakesDamageLogic( HIT_STYLE hitDamage ) {
		// Process all the logic on each actors damage taken
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				if (ach != null && ach.completed == false && ach.howToActivateAchievement == HowToActivateAchievement.UseLogicBelow && 
				    (ach.typeOfUnit == RequirementUnitType.PlayerTakesDamage) && 
					(ach.playerTakesDamageType == HIT_STYLE.DEFAULT || (ach.playerTakesDamageType == hitDamage)) && 
					(ach.allPlayerPrefKeysExist.Length == 0 || Engine.HasKeys(ach.allPlayerPrefKeysExist, false)) && 
					(ach.anyPlayerPrefKeysExist.Length == 0 || Engine.OneOfTheseKeysExist(ach.anyPlayerPrefKeysExist, false)) && 
					ArePlayerConditionsValid(ach) == true) {
					
					// If the count still needs to be incremented, add one to the overall count and update everything
					if (ach.currentUnitCount < ach.unitTargetNumber) {
						ach.currentUnitCount = ach.currentUnitCount + 1;
						Engine.SetInt(ach.autoKey, ach.currentUnitCount);
					}
					// Check if the count is at the maximum now, then completed the achievement and save it in the variable
					if (ach.currentUnitCount >= ach.unitTargetNumber) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						
						AchievementCompletedNotification(ach);
					}
				}
			}
		}
	}
	
	// Regular logic - ways to progress an achievement
	public void ProcessAchievementsEnginePlayerPrefsLogicRepeater() {
		ProcessAchievementsEnginePlayerPrefsLogic();
	}
	
	// Regular logic - ways to progress an achievement
	public static void ProcessAchievementsEnginePlayerPrefsLogic() {
		// Process all the logic every few seconds
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				if (ach != null && ach.completed == false && ach.howToActivateAchievement == HowToActivateAchievement.UseLogicBelow && 
				    ach.typeOfUnit == RequirementUnitType.OnlyUsePlayerPrefsAndPlayerConditions && 
					(ach.allPlayerPrefKeysExist.Length == 0 || Engine.HasKeys(ach.allPlayerPrefKeysExist, false)) && 
					(ach.anyPlayerPrefKeysExist.Length == 0 || Engine.OneOfTheseKeysExist(ach.anyPlayerPrefKeysExist, false)) && 
					ArePlayerConditionsValid(ach) == true) {
					
					// If the count still needs to be incremented, add one to the overall count and update everything
					if (ach.currentUnitCount < ach.unitTargetNumber) {
						ach.currentUnitCount = ach.currentUnitCount + 1;
						Engine.SetInt(ach.autoKey, ach.currentUnitCount);
					}
					// Check if the count is at the maximum now, then completed the achievement and save it in the variable
					if (ach.currentUnitCount >= ach.unitTargetNumber) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						
						AchievementCompletedNotification(ach);
					}
				}
			}
		}
	}
	
	// Only player conditions logic
	public static void ProcessAchievementsOnlyUsePlayerConditionsLogic() {
		// Process all the logic every few seconds
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				if (ach != null && ach.completed == false && ach.howToActivateAchievement == HowToActivateAchievement.UseLogicBelow && 
				    ach.typeOfUnit == RequirementUnitType.OnlyUsePlayerConditions && 
					ArePlayerConditionsValid(ach) == true) {
					
					// If the count still needs to be incremented, add one to the overall count and update everything
					if (ach.currentUnitCount < ach.unitTargetNumber) {
						ach.currentUnitCount = ach.currentUnitCount + 1;
						Engine.SetInt(ach.autoKey, ach.currentUnitCount);
					}
					// Check if the count is at the maximum now, then completed the achievement and save it in the variable
					if (ach.currentUnitCount >= ach.unitTargetNumber) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						
						AchievementCompletedNotification(ach);
					}
				}
			}
		}
	}
	
	// This achievement process checks to see if the player has just started a melee move, rating a fast count increase
	private string lastProcessedAnimation = string.Empty;
	
	// Process the melee animations and the skill levels
	public void FixedUpdate () {
		// Help process animations of the jump attack or one of the melee moves by frame so the flag can be caught
		if (pa != null && pc != null && com != null) {
			if (pa.current == pa.names.jumpAttack && lastProcessedAnimation != pa.names.jumpAttack) {
				lastProcessedAnimation = pa.names.jumpAttack;
				ProcessAchievementsOnlyUsePlayerConditionsLogic();
			} else if (pa.current == pa.names.melee1 && lastProcessedAnimation != pa.names.melee1) {
				lastProcessedAnimation = pa.names.melee1;
				ProcessAchievementsOnlyUsePlayerConditionsLogic();
			} else if (pa.current == pa.names.melee2 && lastProcessedAnimation != pa.names.melee2) {
				lastProcessedAnimation = pa.names.melee2;
				ProcessAchievementsOnlyUsePlayerConditionsLogic();
			} else if (pa.current == pa.names.melee3 && lastProcessedAnimation != pa.names.melee3) {
				lastProcessedAnimation = pa.names.melee3;
				ProcessAchievementsOnlyUsePlayerConditionsLogic();
			} else {
				if (pa.current != lastProcessedAnimation) {
					lastProcessedAnimation = string.Empty;
				}
			}
			
			
			// Give achievements for having all 3 points in a skill
			if (pc.skills.strength == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_032");
			}
			if (pc.skills.toughness == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_033");
			}
			if (pc.skills.strength == 3 && pc.skills.toughness == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_034");
			}
			if (pc.skills.lockpick == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_035");
			}
			if (pc.skills.lockpick == 3 && pc.skills.stealth == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_036");
			}
			if (pc.skills.marksman == 3 && pc.skills.stealth == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_037");
			}
			if (pc.skills.aim == 3) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_038");
			}
			if (pc.stats.xp.level >= 24) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_039");
			}
			if (pc.stats.xp.level >= 30) {
				IncrementAchievementDirectly("GLOBAL_ACHIEVEMENT_067");
			}
		}
	} 
	
	// Reset the count to start if the player uses his adrenaline
	public static void ResetCounterAfterAdrenaline() {
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				// Ignore if completed
				if (ach != null && ach.completed == false && ach.resetCounterWhenPlayerStartsAdrenaline == true) {
					// Reset this achievement count (prevents all types of exploits)
					ach.currentUnitCount = 0;
					Engine.SetInt(ach.autoKey, 0);
				}
			}
		}
	} 
	
	// Reset the count to start if the player takes a health serum
	public static void ResetCounterAfterHealthSerum() {
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				// Ignore if completed
				if (ach != null && ach.completed == false && ach.resetCounterWhenPlayerTakesHealthSerum == true) {
					// Reset this achievement count (prevents all types of exploits)
					ach.currentUnitCount = 0;
					Engine.SetInt(ach.autoKey, 0);
				}
			}
		}
	} 
	
	// Increment achievement directly
	public void IncrementAchievementDirectlyLocal( string key ) {
		IncrementAchievementDirectly( key );
	}

	// Increment achievement directly
	public static void IncrementAchievementDirectly( string key ) {
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				// Ignore if completed
				if (ach != null && ach.completed == false) {
					if (ach.autoKey == key) {
						// If the count still needs to be incremented, add one to the overall count and update everything
						if (ach.currentUnitCount < ach.unitTargetNumber) {
							ach.currentUnitCount = ach.currentUnitCount + 1;
							Engine.SetInt(ach.autoKey, ach.currentUnitCount);
						}
						// Check if the count is at the maximum now, then completed the achievement and save it in the variable
						if (ach.currentUnitCount >= ach.unitTargetNumber) {
							ach.currentUnitCount = -100;
                        	ach.completed = true;
							Engine.SetInt(ach.autoKey, -100);
							
							AchievementCompletedNotification(ach);
						}
						break;
					}
				}
			}
		}
	}
	
	// Completed Achievement Secured
	public void CompleteAchievementDirectlyLocal( string key, bool awarded, bool showNotification ) {
		CompleteAchievementDirectly( key, awarded, showNotification );
	}

	// Complete achievement directly (called from Player Reward Script now, or from the Challenges)
	public static void CompleteAchievementDirectly( string key, bool awarded, bool showNotification ) {
		if (com != null && com.list != null && com.list.Length > 0) {
			foreach (AchievementListItem ach in com.list) {
				// Ignore if confirmed
				if (ach != null && ach.currentUnitCount != -200 && ach.autoKey == key) {
					if (awarded == false) {
						ach.currentUnitCount = -100;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -100);
						if (showNotification == true) {
							AchievementCompletedNotification(ach);
						}
					} else {
						ach.currentUnitCount = -200;
                        ach.completed = true;
						Engine.SetInt(ach.autoKey, -200);
						if (showNotification == true) {
							AchievementCompletedNotification(ach);
						}
					}
					break;
				}
			}
		}
	}
	
	// Process the UI for the completed achievement
	public static void AchievementCompletedNotification(AchievementListItem achievement) {
		if (achievement != null) {
			Debug.Log("GLOBAL ACHIEVEMENT: Achievement Completed for key: " + achievement.autoKey);
			
			// Completed Achievement Secured, show user interface board
			if (RewardNotificationUI.com != null) {
				RewardNotificationUI.Add( achievement.name, achievement.description );
			}
			
			if (WelleNexAchievements.com != null) {
				WelleNexAchievements.Set( achievement.name );
			}
		}
	}
}
