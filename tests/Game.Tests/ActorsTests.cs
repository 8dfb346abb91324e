using System;
using UnityEngine;
using Xunit;
using static TestScene;

public class ActorsTests
{
	/// <summary>
	/// Each call makes a new material, so no two renderers built here share one and fading one
	/// cannot change another.
	/// </summary>
	static Material Mat() { return new Material(Shader.Find("Diffuse")); }

	/// <summary>
	/// The child has no local rotation, so its world position is the parent's position plus the
	/// offset only while the parent itself is unrotated.
	/// </summary>
	static Transform Child(GameObject parent, string name, Vector3 local)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = local;
		t.localRotation = Quaternion.identity;
		return t;
	}

	/// <summary>
	/// The renderer sits on a fresh child at the parent's origin; the fade checks later read its
	/// material's alpha.
	/// </summary>
	static Renderer Mesh(GameObject parent, string name)
	{
		Renderer r = (Renderer)Child(parent, name, Vector3.zero).gameObject.AddComponent(typeof(MeshRenderer));
		r.sharedMaterial = Mat();
		return r;
	}

	// The scene's core: engine, the actor registry and the XP keeper.
	internal static void World()
	{
		// Every test calls this straight after Driver.Reset and before it builds any player or
		// actor.
		new GameObject("Engine").AddComponent(typeof(Engine));
		new GameObject("Actors").AddComponent(typeof(Actors));
		new GameObject("XP").AddComponent(typeof(XP));
	}

	// The player: inventory (17 ammo types, 16 salvage), a quiet controller taking damage, a Damager.
	static PlayerController Player(Vector3 at)
	{
		// All seventeen ammo slots get a fresh entry, so none is null.
		WorldInventory db = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		db.ammo = new WorldInventoryClass[17];
		for (int i = 0; i < 17; i++) db.ammo[i] = new WorldInventoryClass();
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		p.transform.position = at;
		p.AddComponent(typeof(PlayerInventory));
		PlayerController pc = (PlayerController)p.AddComponent(typeof(PlayerController));
		// Both controllers are disabled so their per-frame updates never run and the player stays
		// where he was placed.
		pc.enabled = false;
		pc.crc = (CameraRelativeControl)p.AddComponent(typeof(CameraRelativeControl));
		pc.crc.enabled = false;
		// The melee and shooting checks compare against this starting 100.
		pc.stats.health = pc.stats.maxHealth = 100;
		((Behaviour)p.GetComponent(typeof(PlayerAnimations))).enabled = false;
		// These are static, so each call repoints them at the new player and clears a dead flag an
		// earlier test in the same process may have set.
		PlayerController.pc = pc;
		PlayerController.dead = false;
		p.AddComponent(typeof(Damager));
		return pc;
	}

	// An actor as its prefab sets it up: body, model with animations, navigation, alliance, damager, respawner.
	internal static AI_ActorController Actor(string name, Vector3 at, ALLIANCE alliance, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Deactivated before anything is added, so Awake and OnEnable of every component below
		// wait for SetActive(true) and the caller can still swap components or set fields first,
		// as the walker and floor-blood tests do.
		if (!active) go.SetActive(false);
		go.transform.position = at;
		go.AddComponent(typeof(Rigidbody));
		((CapsuleCollider)go.AddComponent(typeof(CapsuleCollider))).center = new Vector3(0, 1, 0);
		go.AddComponent(typeof(ActorCharacterController));
		((Alliance)go.AddComponent(typeof(Alliance))).alliance = alliance;
		go.AddComponent(typeof(Damager));
		GameObject model = Child(go, "Model", Vector3.zero).gameObject;
		Animation anim = (Animation)model.AddComponent(typeof(Animation));
		foreach (string clip in new[] { "PointGunIdle", "PointGunWalk", "PointGunRun" }) anim.AddClip(new AnimationClip(), clip); // listed first, as on the prefabs
		model.AddComponent(typeof(AnimationEventCatcher));
		// The 'hit' clip carries a BackToIdle event at time 1, meant for the AnimationEventCatcher
		// added just before on the same object.
		anim.AddClip(Clip("hit", Event(1, "BackToIdle")), "hit");
		AI_ActorController aic = (AI_ActorController)go.AddComponent(typeof(AI_ActorController));
		aic.actorName = name;
		aic.animations.waitForSpawn = false;
		// With proximity 15 and weapon range 10 (set below), an enemy placed 8 from the player, as
		// in the shooting test, is inside both.
		aic.attacking.canAttack = true;
		aic.attacking.proximity = 15;
		// allianceA matches the side given to the Alliance component above.
		aic.attacking.allianceA = alliance;
		aic.references.rotHelper = Child(go, "Rot Helper", Vector3.zero);
		aic.references.hitSource = Child(go, "Hit Source", Vector3.zero);
		aic.references.meshRenderer = Mesh(model, "Body");
		aic.references.shadowRenderer = Mesh(go, "Shadow");
		aic.criticalDamage.leftLimbTorn = Mesh(model, "Torn L").gameObject;
		aic.criticalDamage.rightLimbTorn = Mesh(model, "Torn R").gameObject;
		aic.criticalDamage.headTorn = Mesh(model, "Torn H").gameObject;
		aic.criticalDamage.headTransform = Child(go, "Head", new Vector3(0, 1.8f, 0));
		aic.criticalDamage.leftLimbTransform = Child(go, "Left Arm", new Vector3(-0.4f, 1.4f, 0));
		aic.criticalDamage.rightLimbTransform = Child(go, "Right Arm", new Vector3(0.4f, 1.4f, 0));
		// One Limb transform serves as the prefab for the head and both limbs.
		aic.criticalDamage.headPrefab = aic.criticalDamage.leftLimbPrefab = aic.criticalDamage.rightLimbPrefab = Limb();
		aic.weapon.launchPoint = Child(go, "Launch Point", new Vector3(0, 1, 0.5f));
		aic.weapon.range = 10;
		NavigationAI nai = (NavigationAI)go.AddComponent(typeof(NavigationAI));
		nai.aic = aic;
		// These helpers are scene roots, not children, so moving the actor does not carry them
		// along.
		nai.investigateState.helper = new GameObject(name + " Investigate").transform;
		nai.avoidState.helper = new GameObject(name + " Avoid").transform;
		nai.nav.rotationHelper = Child(go, "Nav Helper", Vector3.zero);
		AI_Respawner air = (AI_Respawner)go.AddComponent(typeof(AI_Respawner));
		// Corpse time 1 and fade time 1 are what the corpse tests count on: partial alpha about
		// 1.5 s after death and the actor gone by about 2.5 s.
		air.corpseTime = 1;
		air.fadeOutTime = 1;
		return aic;
	}

	// A severed limb prefab kept as an asset.
	static Transform Limb()
	{
		GameObject g = new GameObject("Limb");
		Driver.Register("Tests/Limb", g);
		return g.transform;
	}

	// A bullet prefab kept as an asset.
	static Transform BulletPrefab(float damage)
	{
		GameObject g = new GameObject("Bullet");
		// Kept inactive while the Bullet is added, given its damage and registered, so the
		// Bullet's Awake and OnEnable first run on SetActive(true) with the damage already set.
		g.SetActive(false);
		Bullet b = (Bullet)g.AddComponent(typeof(Bullet));
		b.damage = damage;
		Driver.Register("Tests/Bullet", g);
		g.SetActive(true);
		return g.transform;
	}

	static void Face(Component who, Vector3 point)
	{
		// The look point is moved to the mover's own height, so the turn is about the vertical
		// axis only and the object never tilts.
		who.transform.LookAt(new Vector3(point.x, who.transform.position.y, point.z));
	}

	[Fact]
	public void J49_EnemyNearPlayerDetectsChasesAndShootsHimThenDiesToHisFire()
	{
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		// Eight units in front of a player at the origin and turned toward him, inside the
		// proximity 15 and range 10 that Actor sets.
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 8), ALLIANCE.ENEMY);
		Face(enemy, Vector3.zero);
		// Each enemy bullet does 10, and the check below only needs the player's health to drop
		// under 100.
		enemy.weapon.projectilePrefab = BulletPrefab(10);
		Driver.RunSeconds(4);
		Assert.Equal(pc.transform, enemy.attacking.target);
		Assert.Equal(NAV_AI_STATE.CHASE, enemy.references.nai.state);
		Assert.True(Actors.playerDetected);
		Assert.True(pc.stats.health < 100);
		// A 60-damage bullet 1 above the player, turned as he is, so along +Z toward the enemy at
		// z 8; 60 is more than the 50 health the resistance and bullet tests show actors holding.
		Bullet shot = (Bullet)((Transform)UnityEngine.Object.Instantiate(BulletPrefab(60), pc.transform.position + Vector3.up, pc.transform.rotation)).GetComponent(typeof(Bullet));
		// The player as source is what lets playerKills reach 1 below.
		shot.source = pc.transform;
		Driver.RunSeconds(0.5f);
		Assert.Equal(AIMODE.DEAD, enemy.mode);
		Assert.Equal(1, Actors.playerKills);
	}

	[Fact]
	public void J49_MeleeEnemyStrikesWhenItsAttackClipReachesTheBlow()
	{
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		// 1.5 away, inside the melee range of 2 set below.
		AI_ActorController brute = Actor("Brute", new Vector3(0, 0, 1.5f), ALLIANCE.ENEMY);
		Face(brute, Vector3.zero);
		brute.attacking.meleeOnly = true;
		brute.weapon.range = 2;
		brute.animations.attacks = new[] { "Punch" };
		Animation anim = (Animation)brute.transform.Find("Model").GetComponent(typeof(Animation));
		// MeleeAttack fires at 0.5 of the punch and BackToIdle at 1.
		anim.AddClip(Clip("Punch", Event(0.5f, "MeleeAttack"), Event(1, "BackToIdle")), "Punch");
		AnimationState punch = anim["Punch"];
		// Steps frame by frame until the punch is at 0.45, just short of the blow; the 200-step
		// cap keeps the loop from running forever if the clip never advances.
		for (int i = 0; i < 200 && punch.time < 0.45f; i++) Driver.Step();
		Assert.Equal(100, pc.stats.health);
		// A further 0.1 s carries the punch past the MeleeAttack event at 0.5.
		Driver.RunSeconds(0.1f);
		Assert.True(pc.stats.health < 100, "health " + pc.stats.health);
		// Steps until the clip has stopped after its BackToIdle event, again capped at 200.
		for (int i = 0; i < 200 && punch.enabled; i++) Driver.Step();
		Assert.False(punch.enabled);
		Assert.Equal(-1, brute.animations.currentMeleeAttack);
	}

	[Fact]
	public void J49_EnemyFacingAwayOrCloakedPlayerIsNotDetected()
	{
		Driver.Reset();
		World();
		Player(Vector3.zero);
		AI_ActorController back = Actor("Back", new Vector3(0, 0, 8), ALLIANCE.ENEMY);
		// Turned toward z 20, directly away from the player at the origin.
		Face(back, new Vector3(0, 0, 20));
		Driver.RunSeconds(3);
		Assert.Null(back.attacking.target);
		Face(back, Vector3.zero);
		Actors.playerCloaked = true;
		back.attacking.scanCounter = 0;
		Driver.RunSeconds(1);
		// Cleared before the asserts, so a failing assert cannot leave later tests with a cloaked
		// player.
		Actors.playerCloaked = false;
		Assert.Null(back.attacking.target);
		Assert.False(Actors.playerDetected);
	}

	[Fact]
	public void J49_ActorWithoutNavigationTalksWhenTheDialogNamesIt()
	{
		Driver.Reset();
		World();
		AI_ActorController elder = Actor("Elder", Vector3.zero, ALLIANCE.NEUTRAL);
		// DestroyImmediate takes NavigationAI off at once, before any frame runs, so the talk runs
		// on an actor with no navigation.
		UnityEngine.Object.DestroyImmediate(elder.GetComponent(typeof(NavigationAI)));
		// DialogUI's fields are static and shared; the finally below puts them back even when
		// RunSeconds throws.
		DialogUI.ended = false;
		DialogUI.aiShouldTalk = elder;
		DialogUI.talkLookAt = new GameObject("Listener").transform;
		try { Driver.RunSeconds(1); }
		finally { DialogUI.ended = true; DialogUI.aiShouldTalk = null; DialogUI.talkLookAt = null; }
		Assert.True(elder.references.anim.IsPlaying(elder.animations.talk));
		Assert.DoesNotContain(Driver.log, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void J42_DamagerAppliesResistanceAndHitsTheActor()
	{
		Driver.Reset();
		World();
		AI_ActorController enemy = Actor("Tin", new Vector3(0, 0, 5), ALLIANCE.ENEMY);
		Damager d = (Damager)enemy.GetComponent(typeof(Damager));
		DamagerResistance r = new DamagerResistance();
		r.typeOfDamage = HIT_STYLE.BLADE;
		r.multiplier = 0.5f;
		d.resistance = new[] { r };
		Driver.RunSeconds(0.5f);
		// 20 blade damage times the 0.5 blade multiplier is 10, and 50 minus 10 gives the asserted
		// 40.
		d.Hit(20, null, false, 0, 0, false, true, HIT_STYLE.BLADE, false, enemy.transform, false, 0);
		Assert.Equal(40, enemy.stats.health);
	}

	[Fact]
	public void J43_PlayerBulletHitsEnemyAndLowersItsHealth()
	{
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		// None of the three may attack, so only the player's bullet changes anyone's health.
		enemy.attacking.canAttack = false;
		// Mate and ally each stand 2.5 from the enemy at x 0, inside the splash radius of 3 set
		// below; only the mate is on the enemy side.
		AI_ActorController mate = Actor("Mate", new Vector3(2.5f, 0, 6), ALLIANCE.ENEMY);
		AI_ActorController ally = Actor("Ally", new Vector3(-2.5f, 0, 6), ALLIANCE.FRIEND);
		mate.attacking.canAttack = ally.attacking.canAttack = false;
		Driver.RunSeconds(0.5f);
		// Starts at (0, 1, 1) facing +Z, straight at the enemy at z 6.
		Bullet b = (Bullet)((Transform)UnityEngine.Object.Instantiate(BulletPrefab(15), new Vector3(0, 1, 1), Quaternion.identity)).GetComponent(typeof(Bullet));
		b.source = pc.transform;
		b.splashDamageRadius = 3;
		Driver.RunSeconds(1);
		// 50 minus 15 leaves 35 for the enemy and for the splashed mate, while the ally keeps 50.
		Assert.Equal(35, enemy.stats.health);
		Assert.Equal(35, mate.stats.health);	// splashed
		Assert.Equal(50, ally.stats.health);
		// A bullet already destroyed compares equal to null through Unity's overloaded ==, so
		// either outcome passes.
		Assert.True(b == null || b.didHit);
	}

	[Fact]
	public void J50_KillByPlayerPaysCashXPAndCountsTheKill()
	{
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		enemy.attacking.canAttack = false;
		enemy.onKill.cashToGivePlayer = 20;
		Driver.RunSeconds(0.5f);
		// Cash and XP are sampled after the enemy has started, so the differences below count only
		// this kill.
		int cash = PlayerInventory.GetSalvageQuantity();
		float xp = XP.current;
		enemy.stats.invincible = true;	// a refused critical hit is no kill
		((Damager)enemy.GetComponent(typeof(Damager))).Hit(100, pc.transform, false, 0, 0, true, true, HIT_STYLE.BLADE, false, pc.transform, false, 0);
		Assert.Equal(0, Actors.playerKills);
		Assert.Equal(cash, PlayerInventory.GetSalvageQuantity());
		enemy.stats.invincible = false;
		((Damager)enemy.GetComponent(typeof(Damager))).Hit(100, pc.transform, false, 0, 0, false, true, HIT_STYLE.BLADE, false, pc.transform, false, 0);
		Assert.Equal(AIMODE.DEAD, enemy.mode);
		Assert.Equal(1, Actors.playerKills);
		// With 20 set as the payout, any gain from 10 to 20 is accepted.
		Assert.InRange(PlayerInventory.GetSalvageQuantity() - cash, 10, 20);
		Assert.True(XP.current > xp);
		cash = PlayerInventory.GetSalvageQuantity();
		// A direct InflictDamage, not through the Damager, on an actor that is already dead.
		enemy.InflictDamage(100, 0, 0, pc.transform, false, true, false, null, false, 0, HIT_STYLE.BLADE); // the corpse hit again
		Assert.Equal(1, Actors.playerKills);
		Assert.Equal(cash, PlayerInventory.GetSalvageQuantity());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]	// an actor without an ActorCharacterController
	public void J53_KilledEnemyBecomesCorpseFadesAndIsRemoved(bool characterController)
	{
		Driver.Reset();
		World();
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		// Removed before the first frame, so the death path below runs without that controller.
		if (!characterController) UnityEngine.Object.DestroyImmediate(enemy.GetComponent(typeof(ActorCharacterController)));
		Driver.RunFrames(2);
		enemy.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.BLADE);
		Driver.RunFrames(3);
		Assert.Equal("Corpse", enemy.gameObject.tag);
		Assert.False(enemy.enabled);
		Assert.True(enemy.rigidbody.isKinematic);
		Assert.DoesNotContain(Driver.log, l => l.StartsWith("Error:"));
		// About 1.5 s after death: past corpse time 1 and into the 1 s fade set by Actor, so alpha
		// is under 1 while the actor still exists.
		Driver.RunSeconds(1.5f);
		Assert.True(enemy.references.meshRenderer.material.color.a < 1);
		Driver.RunSeconds(1);
		// By about 2.5 s both corpse time and fade have run out; a destroyed actor compares equal
		// to null through Unity's overloaded ==.
		Assert.True(enemy == null);
	}

	[Fact]
	public void J53_FadingCorpseGivesTheFloorBloodItsOwnShader()
	{
		// the floor blood must not take the actor's transparent shader
		Driver.Reset();
		World();
		// Built inactive so both floor-blood renderers are assigned before the actor's Awake.
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY, false);
		enemy.criticalDamage.floorBlood = Mesh(enemy.gameObject, "Floor Blood").transform;
		enemy.criticalDamage.floorBlood2 = Mesh(enemy.gameObject, "Floor Blood 2").transform;
		enemy.gameObject.SetActive(true);
		Driver.RunFrames(2);
		enemy.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.BLADE);
		// 6.5 s is well past corpse time and fade, 1 s each, so any shader change has happened.
		Driver.RunSeconds(6.5f);
		Assert.Equal("Mobile/Transparent/Vertex Color", enemy.criticalDamage.floorBlood.renderer.material.shader.name);
		Assert.Equal("Mobile/Transparent/Vertex Color", enemy.criticalDamage.floorBlood2.renderer.material.shader.name);
	}

	[Fact]
	public void J50_CriticalKillsPushTheBodyFromRandomPoints()
	{
		// an int Random.Range would put the explosion point always at position - (0.5, 0.5, 0.5)
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		Vector3[] push = new Vector3[2];
		for (int i = 0; i < 2; i++)
		{
			AI_ActorController enemy = Actor("Raider " + i, new Vector3(4 * i, 0, 6), ALLIANCE.ENEMY);
			enemy.attacking.canAttack = false;
			enemy.criticalDamage.useDetachablePrefabs = true;
			// Detachable prefabs on, all three using the shared Limb transform.
			enemy.criticalDamage.rightArmDetachable = enemy.criticalDamage.leftArmDetachable = enemy.criticalDamage.headDetachable = Limb();
			Driver.RunFrames(2);
			// Velocity is read before and after the critical hit so only the kill's push is
			// measured, and only its direction is kept.
			Vector3 before = enemy.rigidbody.velocity;
			enemy.InflictDamage(100, 0, 0, pc.transform, true, true, false, null, false, 0, HIT_STYLE.BLADE);
			push[i] = (enemy.rigidbody.velocity - before).normalized;
		}
		// More than 1 degree between the two directions shows the pushes came from different
		// points.
		Assert.True(Vector3.Angle(push[0], push[1]) > 1);
	}

	[Fact]
	public void J48_ActorProfileAndDifficultyScaleTheActor()
	{
		Driver.Reset();
		World();
		ActorProfiles profiles = (ActorProfiles)new GameObject("Profiles").AddComponent(typeof(ActorProfiles));
		ActorProfile p = new ActorProfile();
		p.actorName = "Brute";
		p.health = p.maxHealth = 80;
		p.damage = 4;
		profiles.profiles = new[] { p };
		// Difficulty is stored before the actor is built.
		Engine.SetInt("Difficulty", 2);
		AI_ActorController brute = Actor("Brute", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		Driver.RunFrames(2);
		// Max health 80 and damage 4 both come out 2.5 times larger at difficulty 2: 200 and 10.
		Assert.Equal(200, brute.stats.maxHealth);
		Assert.Equal(10, brute.weapon.damage);
		Assert.Equal(15, brute.onKill.cashToGivePlayer);
	}

	[Fact]
	public void J51_AlarmSendsIdleActorToInvestigateAndItWalksThere()
	{
		Driver.Reset();
		World();
		AI_ActorController guard = Actor("Guard", Vector3.zero, ALLIANCE.ENEMY);
		AI_ActorController deaf = Actor("Deaf", new Vector3(2, 0, 0), ALLIANCE.ENEMY);
		deaf.behaviour.respondToAlarms = false;
		AI_ActorController walker = Actor("Walker", new Vector3(-2, 0, 0), ALLIANCE.ENEMY, false);	// a CharacterController, no ActorCharacterController
		UnityEngine.Object.DestroyImmediate(walker.GetComponent(typeof(ActorCharacterController)));
		// The Rigidbody goes too, leaving a CharacterController as the only mover before the
		// object is activated.
		UnityEngine.Object.DestroyImmediate(walker.rigidbody);
		walker.gameObject.AddComponent(typeof(CharacterController));
		walker.gameObject.SetActive(true);
		Driver.RunFrames(3);
		// The alarm is 10 units along +Z from the guard at the origin.
		Actors.Alarm(new Vector3(0, 0, 10), ALARM_TYPE.AUDIO);
		Assert.True(Actors.alarmed);
		Assert.Equal(NAV_AI_STATE.INVESTIGATE, guard.references.nai.state);
		// respondToAlarms off keeps the deaf actor idle.
		Assert.Equal(NAV_AI_STATE.IDLE, deaf.references.nai.state);
		Driver.RunSeconds(4);
		// Both listeners must have covered more than 3 of the 10 units in 4 s.
		Assert.True(guard.transform.position.z > 3);
		Assert.True(walker.transform.position.z > 3, "walker at " + walker.transform.position);
		// The deaf actor's x must still round to 2 at one decimal place.
		Assert.Equal(2, deaf.transform.position.x, 1);
	}

	[Fact]
	public void J51_AvoidingActorHeadsBackLeft()
	{
		// the world-space offset translated in self space would give a front-left point
		Driver.Reset();
		World();
		AI_ActorController walker = Actor("Walker", Vector3.zero, ALLIANCE.NEUTRAL);
		Driver.RunFrames(2);
		walker.transform.rotation = Quaternion.Euler(0, 90, 0);	// facing +X: back is -X, left is +Z
		// The state is forced by hand; one frame later the avoid helper must already be placed.
		walker.references.nai.state = NAV_AI_STATE.AVOIDANCE;
		Driver.RunFrames(1);
		// (-4, 0, 4) is 4 behind along -X and 4 to the left along +Z.
		Assert.True(Vector3.Distance(new Vector3(-4, 0, 4), walker.references.nai.avoidState.helper.position) < 0.01f);
	}

	[Fact]
	public void J55_AllianceStatusComesFromAlliancesAndIsRefreshed()
	{
		Driver.Reset();
		World();
		new GameObject("Alliances").AddComponent(typeof(Alliances));
		AI_ActorController raider = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.RAIDERS);
		raider.attacking.canAttack = false;
		Driver.RunFrames(2);
		Alliance a = (Alliance)raider.GetComponent(typeof(Alliance));
		Assert.Equal(ALLIANCE_STATUS.ENEMY, a.status);
		Assert.Contains(raider.transform, Actors.enemies);
		// A standing of 65 for RAIDERS must turn the status to FRIEND within two frames, moving
		// the actor from enemies to nonThreats.
		Alliances.SetAllianceStatus(ALLIANCE.RAIDERS, 65);
		Driver.RunFrames(2);
		Assert.Equal(ALLIANCE_STATUS.FRIEND, a.status);
		Assert.DoesNotContain(raider.transform, Actors.enemies);
		Assert.Contains(raider.transform, Actors.nonThreats);
		// Alliances.Raiders is static and shared with later tests, so it is set back to 0.
		Alliances.Raiders = 0;
	}

	// A pool named as the game names them ("EnemiesPool", "BloodPool", "AmmoPool").
	static PathologicalGames.SpawnPool Pool(string name)
	{
		return (PathologicalGames.SpawnPool)new GameObject(name).AddComponent(typeof(PathologicalGames.SpawnPool));
	}

	[Fact]
	public void J53_Spawner_KeepsMaxEnemiesAliveAndReusesFadedCorpsesFromThePool()
	{
		Driver.Reset();
		World();
		Pool("EnemiesPool");
		// Built inactive, registered as the prefab, then activated, as the bullet prefab is.
		AI_ActorController prefab = Actor("Zombie", Vector3.zero, ALLIANCE.ENEMY, false);
		Driver.Register("Tests/Zombie", prefab.gameObject);
		prefab.gameObject.SetActive(true);
		Spawner spawner = (Spawner)new GameObject("Spawner").AddComponent(typeof(Spawner));
		spawner.enemyPrefabs = new[] { prefab.transform };
		spawner.spawnPoints = new[] { new GameObject("Spawn Point").transform };
		// One enemy at a time, with a spawn due every 0.5 s.
		spawner.maxEnemies = 1;
		spawner.spawnEveryXSecs = 0.5f;
		Driver.RunSeconds(2);
		AI_ActorController first = (AI_ActorController)UnityEngine.Object.FindObjectOfType(typeof(AI_ActorController));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AI_ActorController)));
		first.InflictDamage(100, 0, 0, null, true, true, false, null, false, 0, HIT_STYLE.BLADE);
		// 3 s covers corpse time 1 and fade 1, so the first actor is back in the pool and
		// inactive.
		Driver.RunSeconds(3);
		Assert.False(first.gameObject.activeSelf);
		AI_ActorController second = (AI_ActorController)UnityEngine.Object.FindObjectOfType(typeof(AI_ActorController));
		Assert.NotEqual(first, second);
		second.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.BLADE);
		// Once the second dies the first is taken from the pool again, and the asserts check that
		// reuse undid every mark of its critical death.
		Driver.RunSeconds(1);
		Assert.True(first.gameObject.activeSelf && first.enabled);
		Assert.Equal(AIMODE.IDLE, first.mode);
		Assert.Equal(first.stats.maxHealth, first.stats.health);
		Assert.Equal("Actors", first.gameObject.tag);
		AICriticalDamage cd = first.criticalDamage;
		Assert.False(cd.rightLimbGone || cd.leftLimbGone || cd.headGone);
		Assert.False(cd.rightLimbTorn.activeSelf || cd.leftLimbTorn.activeSelf || cd.headTorn.activeSelf);
		first.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.BLADE);
		Driver.RunSeconds(1.5f);
		Assert.True(first.gameObject.activeSelf);
		Assert.Equal("Corpse", first.gameObject.tag);
		// 1.5 s after this death the fade is about halfway (corpse 1 s, fade 1 s), so 0.3 to 0.7
		// shows the fade started again from opaque.
		Assert.InRange(first.references.meshRenderer.material.color.a, 0.3f, 0.7f);
	}

	[Fact]
	public void J50_BurnedEnemyEffectFollowsTheBodyThenGoesBackToItsPool()
	{
		Driver.Reset();
		World();
		Pool("BloodPool");
		GameObject fx = new GameObject("Burned Alive");
		// Kept inactive while the ParticleSystem and DespawnShurikenEffects are set up, then
		// registered as the effect prefab.
		fx.SetActive(false);
		ParticleSystem ps = (ParticleSystem)fx.AddComponent(typeof(ParticleSystem));
		// Non-looping, duration 1, lifetime 0.5: by the stub's isPlaying, playing ends 1 + 0.5 =
		// 1.5 s after Play.
		ps.loop = false;
		ps.duration = 1;
		ps.startLifetime = 0.5f;
		fx.AddComponent(typeof(DespawnShurikenEffects));
		Driver.Register("Tests/Burned Alive", fx);
		fx.SetActive(true);
		((SFX)new GameObject("SFX").AddComponent(typeof(SFX))).burnedAlive = fx.transform;
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		// The bone root is 1 above the actor; the effect is expected to follow it.
		enemy.references.boneRoot = Child(enemy.gameObject, "Bone Root", new Vector3(0, 1, 0));
		Driver.RunFrames(2);
		enemy.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.FIRE);
		DespawnShurikenEffects burn = (DespawnShurikenEffects)UnityEngine.Object.FindObjectOfType(typeof(DespawnShurikenEffects));
		enemy.transform.position = new Vector3(3, 0, 6);
		Driver.RunFrames(2);
		// With the actor moved to (3, 0, 6), its bone root is at (3, 1, 6).
		Assert.Equal(new Vector3(3, 1, 6), burn.transform.position);
		Driver.RunSeconds(2);
		// After 2 s, past the 1.5 s of play, the effect is inactive yet not destroyed, that is,
		// despawned rather than removed.
		Assert.False(burn.gameObject.activeSelf);
		Assert.NotNull(burn);
	}

	[Fact]
	public void J52_CutsceneControllerMovesTheActorThenKillsIt()
	{
		Driver.Reset();
		World();
		AI_ActorController hostage = Actor("Hostage", Vector3.zero, ALLIANCE.NEUTRAL);
		Transform exit = new GameObject("Exit").transform;
		exit.position = new Vector3(0, 0, 8);
		AI_Cutscene_Controller cc = (AI_Cutscene_Controller)new GameObject("Hostage Cutscene").AddComponent(typeof(AI_Cutscene_Controller));
		cc.targetToFind = "Hostage";
		cc.options.forceEndIfThereIsNoDialogPlaying = false;
		AICC_SetPlayerPrefs key = new AICC_SetPlayerPrefs();
		key.key = "HOSTAGE_LED_OUT";
		key.value = 1;
		// Sets HOSTAGE_LED_OUT to 1 when the cutscene starts; Engine.GetInt reads it back at the
		// end.
		cc.options.setPlayerPrefsAtStart = new[] { key };
		AICC_Tasks move = new AICC_Tasks();
		move.findTargetToMoveTo = "Exit";
		// At speed 2 the 8 units to the exit take about 4 s of the 8 s run below.
		move.moveSpeed = 2;
		AICC_Tasks die = new AICC_Tasks();
		die.taskToUse = AICC_TASK_STATES.DIE;
		die.dieCritically = false;
		cc.tasks = new[] { move, die };
		// Empty arrays, so no task creates or activates any object.
		foreach (AICC_Tasks t in cc.tasks) t.createObjectsAtStart = t.activateObjectsAtStart = new GameObject[0];
		DialogUI.ended = false; // a talk the hostage was due to have is dropped when the cutscene takes it over
		DialogUI.aiShouldTalk = hostage;
		DialogUI.talkLookAt = exit;
		Driver.RunFrames(3);
		DialogUI.ended = true;
		DialogUI.talkLookAt = null;
		Driver.RunSeconds(8);
		Assert.Null(DialogUI.aiShouldTalk);
		Assert.Equal(1, Engine.GetInt("HOSTAGE_LED_OUT"));
		// Within 2.5 of the exit, then dead from the second task.
		Assert.True(Vector3.Distance(hostage.transform.position, exit.position) <= 2.5f);
		Assert.Equal(AIMODE.DEAD, hostage.mode);
	}

	[Fact]
	public void J52_ForceEndPutsTheActorAtTheLastTaskAndEndsTheCutscene()
	{
		Driver.Reset();
		World();
		AI_ActorController hostage = Actor("Hostage", Vector3.zero, ALLIANCE.NEUTRAL);
		new GameObject("Exit").transform.position = new Vector3(0, 0, 8);
		new GameObject("Gate").transform.position = new Vector3(8, 0, 8);
		AI_Cutscene_Controller cc = (AI_Cutscene_Controller)new GameObject("Hostage Cutscene").AddComponent(typeof(AI_Cutscene_Controller));
		cc.targetToFind = "Hostage";
		cc.options.forceEndIfThereIsNoDialogPlaying = false;
		AICC_Tasks toExit = new AICC_Tasks(), toGate = new AICC_Tasks();
		toExit.findTargetToMoveTo = "Exit";
		toGate.findTargetToMoveTo = "Gate";
		cc.tasks = new[] { toExit, toGate };
		foreach (AICC_Tasks t in cc.tasks) t.createObjectsAtStart = t.activateObjectsAtStart = new GameObject[0];
		Driver.RunSeconds(1);
		// Forcing the end must jump to the last task's target, Gate at (8, 0, 8), and remove the
		// cutscene object within two frames.
		cc.options.forceEndNow = true;
		Driver.RunFrames(2);
		Assert.True(Vector3.Distance(hostage.transform.position, new Vector3(8, 0, 8)) < 1, "at " + hostage.transform.position);
		Assert.Null(GameObject.Find("Hostage Cutscene"));
	}

	[Fact]
	public void J56_EnemiesTargetPlayerMakesAPeacefulActorGoForThePlayer()
	{
		Driver.Reset();
		World();
		PlayerController pc = Player(Vector3.zero);
		AI_ActorController guard = Actor("Guard", new Vector3(0, 0, 8), ALLIANCE.ENEMY);
		Face(guard, Vector3.zero);
		// The guard is told not to attack the player, and being an enemy does not lift that.
		guard.attacking.dontAttackPlayer = true;
		guard.attacking.disableDontAttackPlayerIfEnemy = false;
		EnemiesTargetPlayer etp = (EnemiesTargetPlayer)new GameObject("Target Player").AddComponent(typeof(EnemiesTargetPlayer));
		etp.enemies = new[] { guard };
		Driver.RunSeconds(1);
		Assert.Null(guard.attacking.target);
		// SendMessage calls TargetPlayerNow by name on the components of the EnemiesTargetPlayer
		// object.
		etp.SendMessage("TargetPlayerNow");
		Driver.RunSeconds(2.5f);
		Assert.Equal(pc.transform, guard.attacking.target);
		Assert.Equal(NAV_AI_STATE.CHASE, guard.references.nai.state);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]	// with no "AmmoPool" the turret makes new bullets
	public void J57_TurretShootsAnEnemyActorAndNotItself(bool ammoPool)
	{
		Driver.Reset();
		World();
		if (ammoPool) Pool("AmmoPool");
		GameObject turretGo = new GameObject("Turret");
		// The turret's own collider and Damager make it something its bullets could strike.
		turretGo.AddComponent(typeof(BoxCollider));
		turretGo.AddComponent(typeof(Damager));
		TurretAI turret = (TurretAI)turretGo.AddComponent(typeof(TurretAI));
		turret.weapon.projectilePrefab = BulletPrefab(10);
		turret.weapon.launchPoint = Child(turretGo, "Barrel", new Vector3(0, 1, 0.5f));
		turret.findTargetEveryXSecs = 1;
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		enemy.attacking.canAttack = false;
		Driver.RunSeconds(4);
		// No tag is set in the test, so 'Turret' must come from TurretAI itself.
		Assert.Equal("Turret", turretGo.tag);
		Assert.Equal(enemy.transform, turret.target);
		Assert.True(enemy.stats.health < 50);
		// Health is never set here either; 1000 is the value the test expects to survive, standing
		// for the 'not itself' of its name.
		Assert.Equal(1000, turret.health);
	}

	// An NPC as its prefab sets it up.
	static NPC Villager(string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		((CapsuleCollider)go.AddComponent(typeof(CapsuleCollider))).center = new Vector3(0, 1, 0);
		((Alliance)go.AddComponent(typeof(Alliance))).alliance = ALLIANCE.HOMELAND_VILLAGERS;
		go.AddComponent(typeof(Damager));
		// The NPC has collider, alliance and Damager but no Rigidbody or navigation, and its
		// Animation sits on the same object.
		NPC npc = (NPC)go.AddComponent(typeof(NPC));
		npc.anim = (Animation)go.AddComponent(typeof(Animation));
		return npc;
	}

	[Fact]
	public void J58_KilledNPCIsACorpseThatAnEnemyReportsByAlarm()
	{
		Driver.Reset();
		World();
		Player(new Vector3(20, 0, 0));
		NPC npc = Villager("Villager", new Vector3(0, 0, 4));
		// The guard stands 4 behind the villager and is turned toward it and the origin.
		AI_ActorController guard = Actor("Guard", new Vector3(0, 0, 8), ALLIANCE.ENEMY);
		Face(guard, Vector3.zero);
		guard.attacking.detectCorpses = true;
		AI_ActorController other = Actor("Other", new Vector3(4, 0, 12), ALLIANCE.ENEMY);
		Driver.RunSeconds(0.5f);
		Assert.Contains(npc.transform, Actors.nonThreats);
		// The Corpse tag must be set at once, with no frame run in between.
		npc.InflictDamage(100, false, false, null);
		Assert.Equal("Corpse", npc.gameObject.tag);
		Driver.RunSeconds(2.5f);
		Assert.Equal("Untagged", npc.gameObject.tag);
		// Other, at (4, 0, 12), is the actor expected to answer the guard's alarm.
		Assert.Equal(NAV_AI_STATE.INVESTIGATE, other.references.nai.state);
		Assert.True(Actors.alarmed);
	}

	[Fact]
	public void J59_SafeZonesSwitchOffFarNPCs()
	{
		Driver.Reset();
		World();
		Player(Vector3.zero);
		NPC near = Villager("Near", new Vector3(0, 0, 10));
		// 10 and 60 units from the player at the origin.
		NPC far = Villager("Far", new Vector3(0, 0, 60));
		new GameObject("Safe Zones").AddComponent(typeof(SafeZones));
		Driver.RunSeconds(2.5f);
		Assert.True(near.enabled);
		Assert.False(far.enabled);
	}

	[Fact]
	public void J46_StunnedActorWearsADazedMarkerUntilTheStunWearsOff()
	{
		Driver.Reset();
		World();
		GameObject marker = new GameObject("Dazed");
		marker.SetActive(false);
		marker.AddComponent(typeof(MeshRenderer));
		marker.AddComponent(typeof(DazedPrefab));
		Driver.Register("Tests/Dazed", marker);
		marker.SetActive(true);
		GameObject dz = new GameObject("Dazed Setup");
		// Inactive while dazedPrefab is assigned, so Dazed wakes with the marker already set.
		dz.SetActive(false);
		((Dazed)dz.AddComponent(typeof(Dazed))).dazedPrefab = marker.transform;
		dz.SetActive(true);
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), ALLIANCE.ENEMY);
		Driver.RunSeconds(0.5f);
		enemy.InflictDamage(5, 0, 0, null, false, true, false, null, true, 2, HIT_STYLE.BLUNT);
		Driver.RunSeconds(1);
		DazedPrefab d = (DazedPrefab)UnityEngine.Object.FindObjectOfType(typeof(DazedPrefab));
		Assert.True(enemy.behaviour.stunned);
		// The marker sits 2.1 above the actor at (0, 0, 6).
		Assert.Equal(new Vector3(0, 2.1f, 6), d.transform.position);
		// Two more seconds, about three since the hit.
		Driver.RunSeconds(2);
		Assert.False(enemy.behaviour.stunned);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(DazedPrefab)));
	}

	[Fact]
	public void J45_ArmedC4TriggeredByAnActorBlowsItUpAndAlertsOthers()
	{
		Driver.Reset();
		World();
		GameObject c4go = new GameObject("C4");
		c4go.SetActive(false);
		((BoxCollider)c4go.AddComponent(typeof(BoxCollider))).isTrigger = true;
		C4Controller c4 = (C4Controller)c4go.AddComponent(typeof(C4Controller));
		c4.placement3D = Child(c4go, "Placement", Vector3.zero).gameObject;
		c4.c43D = Child(c4go, "C4 Model", Vector3.zero).gameObject;
		c4.lineCastOriginPoint = c4go.transform;	// no explodePoint: it goes off where it lies
		c4.armedAtStart = true;
		c4go.SetActive(true);
		AI_ActorController walker = Actor("Walker", new Vector3(0, 0, 3), ALLIANCE.ENEMY);
		AI_ActorController listener = Actor("Listener", new Vector3(10, 0, 0), ALLIANCE.ENEMY);
		Driver.RunFrames(2);
		// Moved onto the C4 at the origin after two frames, while the charge is armed.
		walker.transform.position = Vector3.zero;
		Driver.RunSeconds(2.5f);
		Assert.Equal(AIMODE.DEAD, walker.mode);
		Assert.False(c4.armed);
		// The listener, 10 away, must be investigating after the blast.
		Assert.Equal(NAV_AI_STATE.INVESTIGATE, listener.references.nai.state);
	}

	[Fact]
	public void J63_RiderDeathLeavesTheBikeBehindWithACrash()
	{
		Driver.Reset();
		World();
		AI_ActorController rider = Actor("Biker", Vector3.zero, ALLIANCE.ENEMY);
		GameObject model = rider.transform.Find("Model").gameObject;
		ActorOnVehicleAnimationHelper h = (ActorOnVehicleAnimationHelper)model.AddComponent(typeof(ActorOnVehicleAnimationHelper));
		GameObject bike = new GameObject("Bike");
		Collider bikeCollider = (Collider)bike.AddComponent(typeof(BoxCollider));
		h.ai = rider;
		h.vehicleTransform = bike.transform;
		h.vehicleParentOffset = Child(model, "Seat", new Vector3(0, 0.5f, 0));
		h.vehicleColliders = new[] { bikeCollider };
		h.vehicleWheels = new[] { Child(bike, "Wheel", Vector3.zero) };
		h.audiosource = (AudioSource)model.AddComponent(typeof(AudioSource));
		// 44100 samples at 44100 Hz in one channel: one second of sound each.
		h.audioLoop = AudioClip.Create("Engine", 44100, 1, 44100, false);
		h.audioCrash = AudioClip.Create("Crash", 44100, 1, 44100, false);
		// Switched off and on so OnDisable and OnEnable run again now that every field is
		// assigned.
		h.enabled = false;
		h.enabled = true;
		// The wheel rotation check below relies on this forward speed.
		rider.rigidbody.velocity = new Vector3(0, 0, 3);
		Driver.RunSeconds(0.5f);
		Assert.Equal(h.vehicleParentOffset, bike.transform.parent);
		Assert.False(bikeCollider.enabled);
		Assert.NotEqual(Quaternion.identity, h.vehicleWheels[0].localRotation);
		// Killing the rider must unparent the bike, turn its collider back on and switch to the
		// crash clip.
		rider.InflictDamage(100, 0, 0, null, false, true, false, null, false, 0, HIT_STYLE.BLADE);
		Driver.RunSeconds(0.5f);
		Assert.Null(bike.transform.parent);
		Assert.True(bikeCollider.enabled);
		Assert.Equal(h.audioCrash, h.audiosource.clip);
	}
}
