/*
 * Tests the interaction, pickup, experience and mission scripts by building small scenes with the
 * Driver and TestScene helpers (Player, Prefab, Drawn) and stepping frames. Interactable gives an
 * object a list of InteractLogic entries. SetInt and Send build entries that write a profile int
 * or send a message to a named object. PressInteract presses E and lets two frames pass so the
 * Interaction component can act. Many scripts are triggered by SendMessage with their function
 * names, and outcomes are read through Engine keys, PlayerPrefs, log lines and drawn GUI text.
 * NextDrawIsTheLast seeds Unity's Random so tests can check that random picks can reach the last
 * index.
 */
using System;
using UnityEngine;
using Xunit;
using static TestScene;

public class InteractionTests
{
	/// <summary>
	/// Places a named Interactable at a position and keeps its logic entries in the given order.
	/// J65 shows that interacting runs the first entry whose conditions pass.
	/// </summary>
	static Interactable Interactable(string name, Vector3 at, params InteractLogic[] logic)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		Interactable i = (Interactable)go.AddComponent(typeof(Interactable));
		i.nameOfObject = name;
		i.interactLogic = logic;
		return i;
	}

	/// <summary>
	/// Builds an entry whose only action is setting a profile int. Its send fields are left empty.
	/// </summary>
	static InteractLogic SetInt(string key, int value)
	{
		InteractLogic l = new InteractLogic();
		l.sendMessageTo = l.sendMessageFunctionName = string.Empty;	// as the inspector leaves them
		l.playerPrefsAction = INTERACT_PLAYERPREFS_ACTION.SetInt;
		l.playerPrefsKey = key;
		l.playerPrefsIntArg = value;
		return l;
	}

	/// <summary>
	/// Starts from a SetInt entry and switches its PlayerPrefs action to None, so the entry only
	/// sends the function to the named object.
	/// </summary>
	static InteractLogic Send(string to, string function)
	{
		InteractLogic l = SetInt("UNUSED", 0);
		l.playerPrefsAction = INTERACT_PLAYERPREFS_ACTION.None;
		l.sendMessageTo = to;
		l.sendMessageFunctionName = function;
		return l;
	}


	// The item database with the 17 ammo types the inventory indexes (12 fuel, 16 salvage), and the player's inventory.
	static void Inventory(GameObject player)
	{
		WorldInventory db = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		// Every slot gets an empty entry, so a lookup by any ammo index finds an object rather
		// than null.
		db.ammo = new WorldInventoryClass[17];
		for (int i = 0; i < 17; i++) db.ammo[i] = new WorldInventoryClass();
		player.AddComponent(typeof(PlayerInventory));
	}


	/// <summary>
	/// Presses E, then runs two frames so the key is seen and its results are applied before the
	/// caller asserts.
	/// </summary>
	static void PressInteract()
	{
		Driver.PressKey(KeyCode.E);
		Driver.RunFrames(2);
	}

	[Fact]
	public void J65_WalkingUpAndPressingInteractRunsTheFirstPassingLogic()
	{
		Driver.Reset();
		GameObject player = Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		InteractLogic locked = SetInt("DOOR", 1);
		// Only the first entry gets a condition, on HAS_KEY. That key is never set, so the entry
		// fails, the second entry (DOOR = 2) runs, and the third is never reached.
		locked.conditions[0] = new InteractLogicStatements();
		locked.conditions[0].ppKey = "HAS_KEY";
		Interactable door = Interactable("Door", new Vector3(10, 0, 0), locked, SetInt("DOOR", 2), SetInt("DOOR", 3));
		// From 10 units away the door is out of reach, so pressing interact writes nothing.
		Driver.RunFrames(2);
		PressInteract();
		Assert.False(Engine.HasKey("DOOR"));
		// At x = 7 the door becomes current, and the prompt shows its name above Talk.
		player.transform.position = new Vector3(7, 0, 0);
		Driver.RunFrames(1);
		Assert.Same(door, Interaction.current);
		Assert.Contains("Door\nTalk", Driver.guiTexts);
		PressInteract();
		Assert.Equal(2, Engine.GetInt("DOOR"));
		Assert.Contains("INTERACT: Condition activated: \"Conditional Event\"", Driver.log);
	}

	[Fact]
	public void J65_ClickingThePromptInteractsAndTheNearestIsOffered()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		// Far is 3 units away and Near is 2, so Near is the one offered.
		Interactable far = Interactable("Far", new Vector3(3, 0, 0), SetInt("USED", 1));
		Interactable near = Interactable("Near", new Vector3(0, 0, 2), SetInt("USED", 2));
		Driver.RunFrames(2);
		Assert.Same(near, Interaction.current);
		Rect r = Interaction.com.promptRect;
		// Clicks 5 units inside the prompt's top-left corner, scaled by Screen.width / 960 and
		// Screen.height / 640. For example, r.x = 100 on a 1920-wide screen gives (100 + 5) * 2 =
		// 210.
		Driver.Click(new Vector2((r.x + 5) * Screen.width / 960f, (r.y + 5) * Screen.height / 640f));
		Driver.RunFrames(1);
		// USED holds 2, the near object's value, so the click interacted with Near.
		Assert.Equal(2, Engine.GetInt("USED"));
	}

	[Fact]
	public void J65_AWallTaggedBlockInteractionLineCastHidesTheItem()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Interactable("Crate", new Vector3(3, 1, 0), SetInt("USED", 1));
		GameObject wall = new GameObject("Wall");
		// The wall has the blocking tag and a collider. It sits midway along x between the origin
		// and the crate, at the crate's height of 1.
		wall.tag = "BlockInteractionLineCast";
		wall.transform.position = new Vector3(1.5f, 1, 0);
		wall.AddComponent(typeof(BoxCollider));
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		// Once the wall is destroyed, the crate is found again within two frames.
		UnityEngine.Object.Destroy(wall);
		Driver.RunFrames(2);
		Assert.NotNull(Interaction.current);
	}

	// Seeds the engine's Random so that its next Range(0, count) draw is the last index.
	static void NextDrawIsTheLast(int count)
	{
		// Tries seeds 1, 2, 3 and so on until Range(0, count) returns count - 1. It then re-seeds
		// with that seed so the next draw by the code under test repeats it. This holds only if
		// nothing else draws from Random first.
		int seed = 0;
		do UnityEngine.Random.InitState(++seed); while (UnityEngine.Random.Range(0, count) != count - 1);
		UnityEngine.Random.InitState(seed);
	}

	[Fact]
	public void J65_RandomStartDialogCanBeTheLast()
	{
		// an int Random.Range(0, Length - 1) would never pick the last dialog
		Driver.Reset();
		InteractLogic talk = SetInt("UNUSED", 0);
		// Two dialogs, left null; only the chosen index is checked.
		talk.randomDialogPlay = new DialogController[2];
		Interactable("Villager", Vector3.zero, talk);
		// The seed makes the next draw 1, and one frame is enough for the entry to pick that
		// dialog.
		NextDrawIsTheLast(2);
		Driver.RunFrames(1);
		Assert.Equal(1, talk.currentRandomDialog);
	}

	[Fact]
	public void J66_UpdateInteractionObjectsNowFindsObjectsMadeAfterStart()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		// Interaction has already set up before Late exists, so Late is not offered even at 1 unit
		// away until UpdateInteractionObjectsNow runs.
		Driver.RunFrames(2);
		Interactable late = Interactable("Late", new Vector3(1, 0, 0), SetInt("USED", 1));
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		new GameObject("Refresh").AddComponent(typeof(UpdateInteractionObjectsNow));
		Driver.RunFrames(3);
		Assert.Same(late, Interaction.current);
	}

	[Fact]
	public void J76_GarageKeyRevealedAndOffered()
	{
		Driver.Reset();
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		Interactable key = Interactable("Garage Key", new Vector3(1, 0, 0), SetInt("GARAGE_KEY", 1));
		// The key starts inactive, so nothing is offered until ActivateGarageKey shows it.
		key.gameObject.SetActive(false);
		GarageCodeTrigger trigger = (GarageCodeTrigger)new GameObject("SCRIPTS").AddComponent(typeof(GarageCodeTrigger));
		trigger.garageKey = key.gameObject;
		Driver.RunFrames(2);
		Assert.Null(Interaction.current);
		// One frame after the message, the key is in range and can be used.
		trigger.SendMessage("ActivateGarageKey");
		Driver.RunFrames(1);
		PressInteract();
		Assert.Equal(1, Engine.GetInt("GARAGE_KEY"));
	}

	[Fact]
	public void J67_SearchingACrateGivesItsLootAndAShowsNotice()
	{
		Driver.Reset();
		GameObject player = Player(Vector3.zero);
		Inventory(player);
		new GameObject("Notifications").AddComponent(typeof(NotificationUI));
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		InteractLogic search = SetInt("CRATE_SEARCHED", 1);
		// destroyGameObject removes the crate after its logic runs.
		search.destroyGameObject = true;
		Interactable crate = Interactable("Crate", new Vector3(1, 0, 0), search);
		search.doLoot = (Loot)crate.gameObject.AddComponent(typeof(Loot));
		// Each Vector2 pairs an ammo index with an amount: index 16 gets 30, which
		// GetSalvageQuantity then reports.
		search.doLoot.ammoToAdd = new[] { new Vector2(16, 30) };
		Driver.RunFrames(2);
		PressInteract();
		Assert.Equal(30, PlayerInventory.GetSalvageQuantity());
		// The notice shows x30, the crate is gone, and canInteract reads false afterwards.
		Assert.True(Drawn("You have acquired:\nx30"));
		Assert.Null(GameObject.Find("Crate"));
		Assert.False(Interaction.canInteract);
	}

	[Fact]
	public void J68_WalkingOverPickupsCollectsThem()
	{
		Driver.Reset();
		new GameObject("Engine").AddComponent(typeof(Engine));
		// The player starts 50 units out, so neither pickup is in reach at first. Actors.player is
		// pointed at the player by hand.
		Engine.SetInt("Difficulty", 1);
		GameObject player = Player(new Vector3(50, 0, 0));
		Actors.player = player.transform;
		SalvageRunAchievements run = (SalvageRunAchievements)new GameObject("*PBAchievement").AddComponent(typeof(SalvageRunAchievements));
		// The biosample stays at the origin, so moving the player to x = 1 brings it in reach.
		PickupBiosamples sample = (PickupBiosamples)new GameObject("Biosample").AddComponent(typeof(PickupBiosamples));
		sample.linkToPlayerPrefKey = "PRISTINE_DRBANKS_BIOSAMPLE_B2";
		GameObject rations = new GameObject("Rations");
		rations.transform.position = new Vector3(10, 0, 0);
		rations.AddComponent(typeof(MeshRenderer));
		rations.AddComponent(typeof(PickupEmergencyRations));
		Driver.RunSeconds(0.5f);
		Assert.False(Engine.HasKey("PRISTINE_DRBANKS_BIOSAMPLE_B2"));
		player.transform.position = new Vector3(1, 0, 0);
		Driver.RunSeconds(0.5f);
		// The pickup writes its linked key as 1 and destroys its own object.
		Assert.Equal(1, Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B2"));
		Assert.Contains("PICKUP BIOSAMPLE: Player Picked Up Item", Driver.log);
		Assert.Null(GameObject.Find("Biosample"));
		// Moving onto the rations at x = 10 adds one to the run's ration count and removes them.
		player.transform.position = new Vector3(10, 0, 0);
		Driver.RunSeconds(0.5f);
		Assert.Equal(1, run.totalRationsFound);
		Assert.Null(GameObject.Find("Rations"));
	}

	[Fact]
	public void J71_GainingExperienceLevelsThePlayerUp()
	{
		Driver.Reset();
		GameObject player = Player(Vector3.zero);
		PlayerController pc = (PlayerController)player.AddComponent(typeof(PlayerController));
		XP xp = (XP)new GameObject("XP").AddComponent(typeof(XP));
		xp.levelUpPrefab = Prefab("Level Up");
		Driver.RunFrames(2);
		// Before any gain, max health is 100.
		Assert.Equal(100, pc.stats.maxHealth);
		// The test expects Gain(1200) to bring level 2, 201 current XP and a 2000 maximum. Max
		// health goes from 100 to 110, and health is refilled to 110.
		XP.Gain(1200);
		Assert.Equal(2, Engine.GetFloat("XP_LEVEL"));
		Assert.Equal(201, Engine.GetFloat("XP_CURRENT"));
		Assert.Equal(2000, Engine.GetFloat("XP_MAX"));
		Assert.Equal(110, pc.stats.maxHealth);
		Assert.Equal(110, pc.stats.health);
		// The level-up effect is created as a child of the player.
		Assert.Same(player.transform, GameObject.Find("Level Up(Clone)").transform.parent);
	}

	[Fact]
	public void J74_TakingTheSerumFromTheBoxGivesItsObjectiveAndBuyingCostsSalvage()
	{
		Driver.Reset();
		GameObject player = Player(Vector3.zero);
		Inventory(player);
		new GameObject("Notifications").AddComponent(typeof(NotificationUI));
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		// The objective prefab carries an ObjectivesUI with one objective. TheBoxCodeTrigger
		// creates it when the box's logic sends TakeTheSerumFromTheBox to SCRIPTS.
		GameObject objective = Prefab("Take The Serum Objective", typeof(ObjectivesUI));
		Objective take = new Objective();
		take.text = "Take the serum";
		((ObjectivesUI)objective.GetComponent(typeof(ObjectivesUI))).objectives = new[] { take };
		TheBoxCodeTrigger box = (TheBoxCodeTrigger)new GameObject("SCRIPTS").AddComponent(typeof(TheBoxCodeTrigger));
		box.takeTheSerumObjective = objective;
		Interactable("The Box", new Vector3(2, 0, 0), Send("SCRIPTS", "TakeTheSerumFromTheBox"));
		Driver.RunFrames(3);
		// After setup the player holds 100 salvage.
		Assert.Equal(100, PlayerInventory.GetSalvageQuantity());
		PressInteract();
		Assert.True(Drawn("- Take the serum"));
		// BuyHealthSerum takes the salvage from 100 down to 0 and draws a notice of the cost.
		box.SendMessage("BuyHealthSerum");
		Driver.RunFrames(1);
		Assert.Equal(0, PlayerInventory.GetSalvageQuantity());
		Assert.True(Drawn("Salvage x 100"));
	}

	// A door that its DoorControl raises by 3 when open, closed at first.
	static GameObject Door(string name)
	{
		GameObject door = new GameObject(name);
		((DoorControl)door.AddComponent(typeof(DoorControl))).door1 = door;
		// One frame lets DoorControl start before a test toggles or locks the door.
		Driver.RunFrames(1);
		return door;
	}

	[Fact]
	public void J78_PrisonBattleSpawnsRaidersUntilItIsOver()
	{
		Driver.Reset();
		PrisonSecondFloor floor = (PrisonSecondFloor)new GameObject("SCRIPTS").AddComponent(typeof(PrisonSecondFloor));
		floor.raiderToSpawn = Prefab("Raider");
		GameObject point = new GameObject("Spawn Point");
		point.transform.position = new Vector3(4, 0, 4);
		floor.raiderSpawnPoints = new[] { point.transform };
		Alliance guard = (Alliance)new GameObject("Guard").AddComponent(typeof(Alliance));
		floor.raiderAlliancesToSwitchWhenBattleBegins = new[] { guard };
		floor.createTheseObjectsWhenBattleIsOver = new[] { Prefab("Battle Over Dialog") };
		floor.doorToLock = Door("Cell Door");
		// The door is opened first, so later it can be seen locked back down near y = 0.
		floor.doorToLock.SendMessage("ToggleDoor");
		Driver.RunSeconds(2);
		// BeginBattle switches the listed alliances right away, with no frame needed.
		floor.SendMessage("BeginBattle");
		Assert.Equal(ALLIANCE.RAIDERS, guard.alliance);
		// The first raider appears between 4.9 and 5.1 seconds after the battle begins, at the
		// only spawn point.
		Driver.RunSeconds(4.9f);
		Assert.Null(GameObject.Find("Raider(Clone)"));
		Driver.RunSeconds(0.2f);
		Assert.Equal(new Vector3(4, 0, 4), GameObject.Find("Raider(Clone)").transform.position);
		// The battle has closed the door again.
		Assert.InRange(floor.doorToLock.transform.position.y, 0, 0.01f);
		// BattleOver removes the spawned raiders and creates the listed objects within one frame.
		floor.SendMessage("BattleOver");
		Driver.RunFrames(1);
		Assert.Null(GameObject.Find("Raider(Clone)"));
		Assert.NotNull(GameObject.Find("Battle Over Dialog(Clone)"));
	}

	[Fact]
	public void J79_SavingBothPrisonersEarnsTheSecondAchievement()
	{
		Driver.Reset();
		new GameObject("Notifications").AddComponent(typeof(NotificationUI));
		// The prefab carries the level's achievement code, and an instance is made so that
		// PBAchievement runs in the scene.
		GameObject code = Prefab("*PBAchievement", typeof(PBAchievement));
		((PBAchievement)code.GetComponent(typeof(PBAchievement))).levelAchievementCode = "ZONES_PRISTINE_MANCO_THE_PRISON";
		UnityEngine.Object.Instantiate(code);
		ThePrisonGroundFloor ground = (ThePrisonGroundFloor)new GameObject("SCRIPTS").AddComponent(typeof(ThePrisonGroundFloor));
		Engine.SetInt("LOOT_004_THE_PRISON_COURTYARD_TURRETS", 3);
		Driver.RunFrames(1);
		// The prisoner outcome alone does not award ACHIEVEMENT2.
		ground.SendMessage("EvaluatePrisonerOutcome");
		Assert.False(Engine.HasKey("ZONES_PRISTINE_MANCO_THE_PRISON_ACHIEVEMENT2"));
		// After EvaluateMeanJeanOutcome the outcome key is 2, ACHIEVEMENT2 is 1, and the
		// achievement notice is drawn.
		ground.SendMessage("EvaluateMeanJeanOutcome");
		Driver.RunFrames(1);
		Assert.Equal(2, Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME"));
		Assert.Equal(1, Engine.GetInt("ZONES_PRISTINE_MANCO_THE_PRISON_ACHIEVEMENT2"));
		Assert.True(Drawn("You have earned an achievement!"));
	}

	[Fact]
	public void J80_FoundCageKeyOpensTheCage()
	{
		Driver.Reset();
		new GameObject("Dialog UI").AddComponent(typeof(DialogUI));
		StealthPatrol_FreeHostage hostage = (StealthPatrol_FreeHostage)new GameObject("SCRIPTS").AddComponent(typeof(StealthPatrol_FreeHostage));
		hostage.createTheseGameObjectsWhenHandlingCage = new[] { Prefab("Cage Is Locked") };
		hostage.createTheseObjectsWhenCageIsOpened = new[] { Prefab("Cage Opened") };
		hostage.cageDoorController = Door("Cage Door");
		// Before FoundCageKey, handling the cage only creates the locked prefab.
		hostage.SendMessage("HandleCage");
		Assert.NotNull(GameObject.Find("Cage Is Locked(Clone)"));
		hostage.SendMessage("FoundCageKey");
		// Once the key is found, the opened prefab appears and dialog token Local Variable 5
		// becomes 1.
		hostage.SendMessage("HandleCage");
		Assert.NotNull(GameObject.Find("Cage Opened(Clone)"));
		Assert.Equal(1, DialogUI.GetTokenAsFloat("Local Variable 5"));
		// Two seconds let the cage door rise to between 2.9 and 3.
		Driver.RunSeconds(2);
		Assert.InRange(hostage.cageDoorController.transform.position.y, 2.9f, 3);
	}

	[Fact]
	public void J81_FindingEveryPatrolItemClearsTheObjectiveAndReportsSuccess()
	{
		Driver.Reset();
		new GameObject("Dialog UI").AddComponent(typeof(DialogUI));
		Player(Vector3.zero);
		new GameObject("Interaction").AddComponent(typeof(Interaction));
		GameObject success = Prefab("Patrol Success", typeof(PatrolSuccessHandler));
		((PatrolSuccessHandler)success.GetComponent(typeof(PatrolSuccessHandler))).successMiniDialog1 = Prefab("Well Done");
		LocatePatrolCounter counter = (LocatePatrolCounter)new GameObject("PATROL").AddComponent(typeof(LocatePatrolCounter));
		counter.itemsRequired = 2;
		counter.createGameObjectsWhenAllItemsFound = new[] { success };
		// Two items at z = 1 and z = 11. Each sends FoundItem to PATROL and then destroys itself.
		for (int i = 0; i < 2; i++)
		{
			InteractLogic take = Send("PATROL", "FoundItem");
			take.destroyGameObject = true;
			Interactable("Item " + i, new Vector3(0, 0, 1 + 10 * i), take);
		}
		ObjectivesUI ui = (ObjectivesUI)new GameObject("Objectives").AddComponent(typeof(ObjectivesUI));
		Objective find = new Objective();
		find.text = "Find the supplies";
		// The objective counter listens to PATROL and completes at 2.
		find.counter.callbackObjectName = "PATROL";
		find.counter.setCompleteAt = 2;
		ui.objectives = new[] { find };
		Driver.RunFrames(2);
		PressInteract();
		// After the first item the objective shows its count as 1 / 2.
		Assert.True(Drawn("- Find the supplies (1 / 2)"));
		// At z = 10 the player is 1 unit from the second item.
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 10);
		Driver.RunFrames(1);
		PressInteract();
		// 1.1 seconds after the last item, the objective list is empty, the success dialog exists,
		// and Local Variable 1 is 1.
		Driver.RunSeconds(1.1f);
		Assert.Empty(ObjectivesUI.com.objectives);
		Assert.NotNull(GameObject.Find("Well Done(Clone)"));
		Assert.Equal(1, DialogUI.GetTokenAsFloat("Local Variable 1"));
	}

	[Fact]
	public void J81_RandomDeletionCanTakeTheLastItem()
	{
		// an int Random.Range(0, length - 1) would never delete the last item
		Driver.Reset();
		LocatePatrolCounter counter = (LocatePatrolCounter)new GameObject("PATROL").AddComponent(typeof(LocatePatrolCounter));
		GameObject last = new GameObject("Last");
		// Two items are cut down to one. With the next draw set to index 1, the Last object is the
		// one destroyed.
		counter.itemList = new[] { new GameObject("First"), last };
		counter.listShouldBeReducedDownTo = 1;
		NextDrawIsTheLast(2);
		Driver.RunFrames(2);
		// Unity's overloaded == is used because a destroyed object compares equal to null while
		// the C# reference remains.
		Assert.True(last == null);
	}

	[Fact]
	public void J82_RandomPatrolMissionReplacesTheOldOneAndNeverRepeats()
	{
		Driver.Reset();
		GameObject old = new GameObject("Old Patrol");
		// A mission already in the scene with this tag gets replaced.
		old.tag = "PatrolMission";
		// Register maps each load path to an object that the loader then instantiates.
		Driver.Register("Patrols/A", new GameObject("Patrol A"));
		Driver.Register("Patrols/B", new GameObject("Patrol B"));
		// The last mission was index 0 and repeats are off, so only B (index 1) can be chosen.
		PlayerPrefs.SetInt("LAST_PATROL_MISSION", 0);
		LoadRandomPatrolMission load = (LoadRandomPatrolMission)new GameObject("Load Patrol").AddComponent(typeof(LoadRandomPatrolMission));
		load.neverPlayTheSamePatrolMissionTwiceInARow = true;
		load.patrolMissions = new StreamedPatrolMission[2];
		load.patrolMissions[0] = new StreamedPatrolMission();
		load.patrolMissions[0].loadPath = "Patrols/A";
		load.patrolMissions[1] = new StreamedPatrolMission();
		load.patrolMissions[1].loadPath = "Patrols/B";
		Driver.RunFrames(4);
		Assert.Null(GameObject.Find("Old Patrol"));
		Assert.NotNull(GameObject.Find("Patrol B(Clone)"));
		// The chosen index is recorded, and the loader removes itself.
		Assert.Equal(1, PlayerPrefs.GetInt("LAST_PATROL_MISSION"));
		Assert.Null(GameObject.Find("Load Patrol"));
	}

	[Fact]
	public void J82_ResourceObjectIncrementsThroughTheList()
	{
		Driver.Reset();
		Driver.Register("Patrols/A", new GameObject("Patrol A"));
		Driver.Register("Patrols/B", new GameObject("Patrol B"));
		// Incrementing from the last index 1 wraps past the end to index 0, which loads Patrol A.
		PlayerPrefs.SetInt("LAST_PATROL_MISSION", 1);
		LoadRandomResourceObject load = (LoadRandomResourceObject)new GameObject("Load Resource").AddComponent(typeof(LoadRandomResourceObject));
		load.neverPlayTheSamePatrolMissionTwiceInARow = true;
		load.incrementRatherThanRandomize = true;
		load.patrolMissions = new StreamedPatrolMission[2];
		load.patrolMissions[0] = new StreamedPatrolMission();
		load.patrolMissions[0].loadPath = "Patrols/A";
		load.patrolMissions[1] = new StreamedPatrolMission();
		load.patrolMissions[1].loadPath = "Patrols/B";
		Driver.RunFrames(4);
		Assert.NotNull(GameObject.Find("Patrol A(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("LAST_PATROL_MISSION"));
	}

	[Fact]
	public void J84_EndingMontagePicksTheBoxSceneAndEndsInTheCredits()
	{
		Driver.Reset();
		new GameObject("Engine").AddComponent(typeof(Engine));
		FirstCampaignEndingMontage m = (FirstCampaignEndingMontage)new GameObject("Engine - EndingMontage").AddComponent(typeof(FirstCampaignEndingMontage));
		m.savedCivilian01 = Prefab("Saved Civilian");
		m.letCivilianDie01 = Prefab("Civilian Died");
		// With the survivor key set to 1, TheBox creates the saved-civilian prefab and not the
		// other one.
		Engine.SetInt("ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_SAVED", 1);
		Driver.RunFrames(1);
		m.SendMessage("TheBox");
		Assert.NotNull(GameObject.Find("Saved Civilian(Clone)"));
		Assert.Null(GameObject.Find("Civilian Died(Clone)"));
		// Within three frames, EndCutscene stores CreditsToHQ as the level to load.
		m.SendMessage("EndCutscene");
		Driver.RunFrames(3);
		Assert.Equal("CreditsToHQ", Engine.GetString("LOADLEVEL"));
	}

	[Fact]
	public void J85_TimedObjectsAppearOnlyWhileTheirActorLives()
	{
		Driver.Reset();
		TimedGameObjectsWhileActorIsAlive timed = (TimedGameObjectsWhileActorIsAlive)new GameObject("SCRIPTS").AddComponent(typeof(TimedGameObjectsWhileActorIsAlive));
		TimedGameObjects free = new TimedGameObjects();
		// Both entries fire when the timer reaches 2. Free has an empty actor name, so it needs no
		// living actor.
		free.createWhenTimerReaches = 2;
		free.aicNameMustBeAlive = string.Empty;
		free.gameObjectToCreate = Prefab("Reinforcements");
		TimedGameObjects tied = new TimedGameObjects();
		tied.createWhenTimerReaches = 2;
		// Tied needs a living actor named Medic, which this scene never creates, so it never
		// appears.
		tied.aicNameMustBeAlive = "Medic";
		tied.gameObjectToCreate = Prefab("Medic Shout");
		timed.timedGameObjects = new[] { free, tied };
		// The timer runs only after StartTimer; three seconds before it, nothing is created.
		Driver.RunSeconds(3);
		Assert.Null(GameObject.Find("Reinforcements(Clone)"));
		timed.SendMessage("StartTimer");
		Driver.RunSeconds(3.1f);
		Assert.NotNull(GameObject.Find("Reinforcements(Clone)"));
		Assert.Null(GameObject.Find("Medic Shout(Clone)"));
	}

	[Fact]
	public void J86_MessagePrefabsRelayToTheScripts()
	{
		Driver.Reset();
		ThePrisonFirstFloor floor = (ThePrisonFirstFloor)new GameObject("SCRIPTS").AddComponent(typeof(ThePrisonFirstFloor));
		floor.medicAlliance = (Alliance)new GameObject("Medic").AddComponent(typeof(Alliance));
		// This relay creates the dialog and sends MedicFightsPlayer to the scripts object about 2
		// seconds later, which turns the medic hostile.
		CreateSendMessageAfterXSecs later = (CreateSendMessageAfterXSecs)new GameObject("Later").AddComponent(typeof(CreateSendMessageAfterXSecs));
		later.createTheDialog = Prefab("Medic Dialog");
		later.sendMessageToScripts = "MedicFightsPlayer";
		FirstCampaignEndingMontage m = (FirstCampaignEndingMontage)new GameObject("Engine - EndingMontage").AddComponent(typeof(FirstCampaignEndingMontage));
		// This relay calls LoadLevel with Pristine on the montage object, which writes the
		// unprefixed LOADLEVEL key, then destroys itself within three frames.
		SendMessagePrefab relay = (SendMessagePrefab)new GameObject("Relay").AddComponent(typeof(SendMessagePrefab));
		relay.sendMessageTo = "Engine - EndingMontage";
		relay.functionName = "LoadLevel";
		relay.useStringArg = true;
		relay.stringArgument = "Pristine";
		Driver.RunFrames(3);
		Assert.Equal("Pristine", PlayerPrefs.GetString("LOADLEVEL"));
		Assert.Null(GameObject.Find("Relay"));
		Driver.RunSeconds(2.1f);
		Assert.NotNull(GameObject.Find("Medic Dialog(Clone)"));
		Assert.Equal(ALLIANCE.ENEMY, floor.medicAlliance.alliance);
	}
}
