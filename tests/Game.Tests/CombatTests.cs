/*
 * Tests for damage, gore, pooling and actor movement. They run in a scene with Engine, Actors and
 * XP objects and use enemies assembled by Actor the way their prefab sets them up. Asset builds
 * objects while inactive and registers them with Driver under a Tests/ path, so spawning code can
 * clone them. Pool adds SpawnPool children under Global Pools for blood and limbs to return to.
 * Each test advances time in seconds and then checks health, active state, kinematic state or pool
 * contents. Tests that change static Engine.options values set them again before they end.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	static Transform Child(GameObject parent, string name, Vector3 local)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = local;
		return t;
	}

	static Renderer Mesh(GameObject parent, string name)
	{
		Renderer r = (Renderer)Child(parent, name, Vector3.zero).gameObject.AddComponent(typeof(MeshRenderer));
		r.sharedMaterial = new Material(Shader.Find("Diffuse"));
		return r;
	}

	// A prefab kept as an asset (out of the scene).
	static GameObject Asset(string name, params System.Type[] components)
	{
		GameObject g = new GameObject(name);
		// The object stays inactive while components are added, so none of them wakes before the
		// full set is attached.
		g.SetActive(false);
		foreach (System.Type t in components) g.AddComponent(t);
		Driver.Register("Tests/" + name, g);
		g.SetActive(true);
		return g;
	}

	/// <summary>
	/// Singleton objects that the player, enemies and damage code look up in the scene.
	/// </summary>
	static void World()
	{
		new GameObject("Engine").AddComponent(typeof(Engine));
		new GameObject("Actors").AddComponent(typeof(Actors));
		new GameObject("XP").AddComponent(typeof(XP));
	}

	// An enemy as its prefab sets it up: body, model with animations, navigation, alliance, damager.
	static AI_ActorController Actor(string name, Vector3 at, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false lets a test set gore and bone fields before the actor's components wake.
		go.SetActive(active);
		go.transform.position = at;
		go.AddComponent(typeof(Rigidbody));
		((CapsuleCollider)go.AddComponent(typeof(CapsuleCollider))).center = new Vector3(0, 1, 0);
		go.AddComponent(typeof(ActorCharacterController));
		((Alliance)go.AddComponent(typeof(Alliance))).alliance = ALLIANCE.ENEMY;
		go.AddComponent(typeof(Damager));
		GameObject model = Child(go, "Model", Vector3.zero).gameObject;
		model.AddComponent(typeof(Animation));
		AI_ActorController aic = (AI_ActorController)go.AddComponent(typeof(AI_ActorController));
		aic.actorName = name;
		aic.animations.waitForSpawn = false;
		aic.attacking.allianceA = ALLIANCE.ENEMY;
		aic.references.rotHelper = Child(go, "Rot Helper", Vector3.zero);
		aic.references.hitSource = Child(go, "Hit Source", Vector3.zero);
		aic.references.meshRenderer = Mesh(model, "Body");
		aic.criticalDamage.headTransform = Child(go, "Head", new Vector3(0, 1.8f, 0));
		aic.criticalDamage.leftLimbTransform = Child(go, "Left Arm", new Vector3(-0.4f, 1.4f, 0));
		aic.criticalDamage.rightLimbTransform = Child(go, "Right Arm", new Vector3(0.4f, 1.4f, 0));
		aic.weapon.launchPoint = Child(go, "Launch Point", new Vector3(0, 1, 0.5f));
		NavigationAI nai = (NavigationAI)go.AddComponent(typeof(NavigationAI));
		nai.aic = aic;
		nai.investigateState.helper = new GameObject(name + " Investigate").transform;
		nai.avoidState.helper = new GameObject(name + " Avoid").transform;
		nai.nav.rotationHelper = Child(go, "Nav Helper", Vector3.zero);
		return aic;
	}

	[Fact]
	public void J44_PlayerTakesDamageAfterArmourToughnessAndAdrenalineThenDies()
	{
		Driver.Reset();
		World();
		WorldInventory db = (WorldInventory)new GameObject("World Inventory").AddComponent(typeof(WorldInventory));
		// Ammo and melee entries are filled with empty records before the player's inventory
		// starts.
		db.ammo = new WorldInventoryClass[17];
		for (int i = 0; i < 17; i++) db.ammo[i] = new WorldInventoryClass();
		db.meleeWeapons = new[] { new WorldInventoryClass() };
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		p.AddComponent(typeof(CapsuleCollider));
		p.AddComponent(typeof(PlayerInventory));
		PlayerController pc = (PlayerController)p.AddComponent(typeof(PlayerController));
		pc.crc = (CameraRelativeControl)p.AddComponent(typeof(CameraRelativeControl));
		pc.crc.enabled = false;
		pc.crc.rolling = false; // as the control's Start leaves it
		((Behaviour)p.GetComponent(typeof(PlayerAnimations))).enabled = false;
		pc.melee = (WeaponController)Child(p, "Pipe", Vector3.zero).gameObject.AddComponent(typeof(WeaponController));
		Damager d = (Damager)p.AddComponent(typeof(Damager));
		pc.stats.regeneration = 0;
		pc.skills.toughness = 2;
		pc.diePrefabs = new[] { Asset("Death FX").transform };
		Transform raider = new GameObject("Raider").transform;
		// Half a second lets every component start before the first hit.
		Driver.RunSeconds(0.5f);
		d.Hit(26, raider, false, 0, 0, false, false, HIT_STYLE.BLADE, false, raider, false, 0);
		d.Hit(26, raider, false, 0, 0, false, false, HIT_STYLE.BLADE, false, raider, false, 0); // within the hit cooldown
		Assert.Equal(80, pc.stats.health); // 26 - (armour 5 + toughness 2 * 0.5)
		// With adrenaline active, the same 26-point hit takes health from 80 only to 70.
		Adrenaline.Setup();
		Adrenaline.Activate();
		Driver.RunSeconds(0.6f);
		d.Hit(26, raider, false, 0, 0, false, false, HIT_STYLE.BLADE, false, raider, false, 0);
		Assert.Equal(70, pc.stats.health);
		Assert.False(PlayerController.dead);
		Driver.RunSeconds(3);
		// 500 damage is far more than the 70 left, and health is expected to stop at 0 rather than
		// go negative.
		d.Hit(500, raider, false, 0, 0, false, false, HIT_STYLE.BLUNT, false, raider, false, 0);
		Assert.Equal(0, pc.stats.health);
		Assert.True(PlayerController.dead);
		Assert.Contains("PlayerController.dead = true", Driver.log);
		// The death effect is a clone of the registered asset, so Unity names it with the (Clone)
		// suffix.
		Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Death FX(Clone)").transform.position);
	}

	// A pool as the scene keeps it, under "Global Pools".
	static void Pool(string name)
	{
		// An existing Global Pools object is reused, so every pool in a test shares one parent.
		GameObject pools = GameObject.Find("Global Pools") ?? new GameObject("Global Pools");
		Child(pools, name, Vector3.zero).gameObject.AddComponent(typeof(PathologicalGames.SpawnPool));
	}

	[Fact]
	public void J47_CriticalHitGoreFadesBackIntoThePoolsAndTheRagdollSettles()
	{
		Driver.Reset();
		World();
		Pool("BloodPool");
		Pool("LimbsPool");
		// Limbs expire after one second here. The option is set to 60 at the end of the test.
		Engine.options.limbDuration = 1;
		BoxCollider floor = (BoxCollider)new GameObject("Floor").AddComponent(typeof(BoxCollider));
		// The box is centred half a unit down, so the floor's top surface is at y 0.
		floor.center = new Vector3(0, -0.5f, 0);
		floor.size = new Vector3(50, 1, 50);
		GameObject decal = Asset("Blood Decal", typeof(Projector), typeof(BloodProjectorAnimator));
		((BloodProjectorAnimator)decal.GetComponent(typeof(BloodProjectorAnimator))).transitionOutSpeed = 1;
		GameObject arm = Asset("Arm", typeof(Rigidbody), typeof(BoxCollider));
		((BoxCollider)arm.GetComponent(typeof(BoxCollider))).size = new Vector3(0.2f, 0.2f, 0.6f);
		Mesh(arm, "Arm Mesh");
		arm.AddComponent(typeof(DetachableLimbs));
		GameObject gore = Asset("Gore");
		GoreParts parts = (GoreParts)gore.AddComponent(typeof(GoreParts));
		parts.renderers = new[] { Mesh(gore, "Gore Mesh") };
		parts.secondsToShow = 2;
		// Built inactive so the gore, limb and bone fields are in place before it wakes at
		// SetActive below.
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6), false);
		enemy.transform.rotation = Quaternion.Euler(0, 90, 0);
		AICriticalDamage cd = enemy.criticalDamage;
		cd.headPrefab = cd.leftLimbPrefab = cd.rightLimbPrefab = gore.transform;
		cd.useDetachablePrefabs = true;
		cd.rightArmDetachable = cd.leftArmDetachable = cd.headDetachable = arm.transform;
		cd.useRigidbodyCorpses = true;
		Renderer floorBlood = Mesh(enemy.gameObject, "Floor Blood");
		// Hidden at first. The death is expected to reveal it.
		floorBlood.enabled = false;
		cd.floorBlood = cd.floorBlood2 = floorBlood.transform;
		enemy.references.boneRoot = Child(enemy.gameObject, "Bone Root", Vector3.zero);
		Transform spine = Child(enemy.references.boneRoot.gameObject, "Spine", new Vector3(0, 1, 0));
		spine.gameObject.AddComponent(typeof(Rigidbody));
		spine.gameObject.AddComponent(typeof(BoxCollider));
		enemy.references.leftLimb = enemy.references.rightLimb = enemy.references.head = Child(enemy.gameObject, "Limb Bone", Vector3.zero);
		Damager d = (Damager)enemy.GetComponent(typeof(Damager));
		d.hitPrefab.thePrefab = new[] { decal.transform };
		enemy.gameObject.SetActive(true);
		// Recorded at wake, so the test can later check that the ragdolled spine has barely
		// turned.
		Quaternion spineAtAwake = spine.rotation;
		Driver.RunSeconds(0.5f);
		// A 100-point hit with these flags is expected to kill the enemy and take the critical
		// gore path.
		d.Hit(100, null, true, 0, 0, true, true, HIT_STYLE.BLADE, false, enemy.transform, false, 0);
		// The spawned clones are found by type. Only one of each exists at this point.
		BloodProjectorAnimator blood = (BloodProjectorAnimator)Object.FindObjectOfType(typeof(BloodProjectorAnimator));
		DetachableLimbs limb = (DetachableLimbs)Object.FindObjectOfType(typeof(DetachableLimbs));
		GoreParts torn = (GoreParts)Object.FindObjectOfType(typeof(GoreParts));
		Driver.RunSeconds(1.5f);
		// Partway through the fade, the torn part's alpha sits strictly between 0 and 1.
		Assert.InRange(torn.renderers[0].material.color.a, 0.01f, 0.99f);
		Driver.RunSeconds(1.5f);
		// Three seconds is past secondsToShow 2, so the gore has gone back to its pool inactive.
		Assert.False(torn.gameObject.activeSelf);
		Assert.True(floorBlood.enabled);
		Assert.True(limb.rigidbody.isKinematic);
		Assert.InRange(((Renderer)limb.GetComponentInChildren(typeof(Renderer))).material.color.a, 0.01f, 0.99f);
		// The spine is still a live ragdoll but stays within a degree of its waking rotation.
		Assert.False(spine.rigidbody.isKinematic);
		Assert.True(Quaternion.Angle(spineAtAwake, spine.rigidbody.rotation) < 1);
		Driver.RunSeconds(3);
		// After six seconds the limb has gone, and the spine is frozen with its collider off.
		Assert.False(limb.gameObject.activeSelf);
		Assert.True(spine.rigidbody.isKinematic);
		Assert.False(spine.collider.enabled);
		Assert.True(blood.gameObject.activeSelf);
		Driver.RunSeconds(3);
		// The decal outlasts the limb and has faded out by nine seconds.
		Assert.False(blood.gameObject.activeSelf);
		Assert.True(blood.projector.farClipPlane > 225);
		Engine.options.limbDuration = 60;
	}

	[Fact]
	public void J47_WithoutGoreTheHitDecalGoesStraightBackAndNoLimbIsTorn()
	{
		Driver.Reset();
		World();
		Pool("BloodPool");
		Pool("LimbsPool");
		AI_ActorController enemy = Actor("Raider", new Vector3(0, 0, 6));
		enemy.criticalDamage.useDetachablePrefabs = true;
		// The detachable limb is still set, so an empty limb pool shows that turning gore off is
		// what stops the tearing.
		enemy.criticalDamage.rightArmDetachable = enemy.criticalDamage.leftArmDetachable = enemy.criticalDamage.headDetachable = Asset("Arm", typeof(Rigidbody), typeof(DetachableLimbs)).transform;
		Damager d = (Damager)enemy.GetComponent(typeof(Damager));
		d.hitPrefab.thePrefab = new[] { Asset("Blood Decal", typeof(Projector), typeof(BloodProjectorAnimator)).transform };
		Driver.RunSeconds(0.5f);
		Engine.options.useGore = false;
		// finally puts the static gore option back even if Hit throws.
		try { d.Hit(100, null, true, 0, 0, true, true, HIT_STYLE.BLADE, false, enemy.transform, false, 0); }
		finally { Engine.options.useGore = true; }
		Assert.Equal(AIMODE.DEAD, enemy.mode);
		Transform bloodPool = GameObject.Find("Global Pools/BloodPool").transform;
		// The hit spawned exactly one decal, and it has already been deactivated in its pool.
		Assert.Equal(1, bloodPool.childCount);
		Assert.False(bloodPool.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("Global Pools/LimbsPool").transform.childCount);
	}

	[Fact]
	public void J54_ActorRigidbodyWalksAtItsSpeedAndStopsDead()
	{
		Driver.Reset();
		World();
		AI_ActorController guard = Actor("Guard", Vector3.zero);
		Rigidbody body = guard.rigidbody;
		Driver.RunFrames(3);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
		Assert.InRange(body.mass, 2, 3);
		// An audio alarm straight ahead along +z should send the guard walking toward it.
		Actors.Alarm(new Vector3(0, 0, 10), ALARM_TYPE.AUDIO);
		Driver.RunSeconds(2);
		// Forward velocity matches the navigation speed to one decimal place.
		Assert.Equal(guard.references.nai.movement.speed, body.velocity.z, 1);
		Driver.RunSeconds(8);
		// Eight more seconds is long enough for the guard to settle idle with no velocity left.
		Assert.Equal(NAV_AI_STATE.IDLE, guard.references.nai.state);
		Assert.Equal(Vector3.zero, body.velocity);
	}
}
