/*
 * Exercises scene props by building their GameObjects in code, stepping the Driver's frame or time
 * clock, and checking positions, audio, flags and spawned clones. The props are an alarm, doors, a
 * barrier, sliding doors, a driven vehicle, animated vehicles and a waypoint walker. Objects are
 * usually created inactive, wired, then activated, so their components start with fields already
 * set. Prefab registers objects under "Tests/" for components to clone, and Count then finds the
 * clones by their "(Clone)" names.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
	internal static AudioClip Clip(string name, float seconds)
	{
		// The clip is mono at 1000 samples per second, so 2 seconds gives 2000 samples; fractions
		// below a millisecond are cut off by the int cast.
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	internal static AudioSource Source(GameObject go, AudioClip clip, float volume)
	{
		AudioSource a = (AudioSource)go.AddComponent(typeof(AudioSource));
		a.clip = clip;
		a.volume = volume;
		return a;
	}

	internal static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		// A zero local position puts the child exactly on its parent.
		g.transform.localPosition = Vector3.zero;
		return g;
	}

	static GameObject Prefab(string name)
	{
		GameObject g = new GameObject(name);
		Driver.Register("Tests/" + name, g);
		return g;
	}

	static int Count(string name)
	{
		// Matches names exactly, so callers pass the "(Clone)" suffix that instantiated copies
		// carry.
		return Array.FindAll(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == name).Length;
	}

	[Fact]
	public void J60_AlarmOnPulsesFlaresFadesInTheSirenCountsDownAndTurnsOff()
	{
		Driver.Reset();
		// The found-key flag is set before the alarm starts. On the first frame it is expected to
		// be removed and AllowPlayerToUseAlarms to be set.
		Engine.SetInt("PlayerFoundAlarmKey", 1);
		GameObject go = new GameObject("Alarm System");
		go.SetActive(false);
		// The siren starts at volume 0 so its fade-in to 1 within 1.5 seconds can be seen.
		AudioSource siren = Source(go, Clip("Siren", 2), 0);
		siren.loop = true;
		AlarmSystem alarm = (AlarmSystem)go.AddComponent(typeof(AlarmSystem));
		LensFlare flare = (LensFlare)Child(new GameObject("Alarm Light"), "Flare").AddComponent(typeof(LensFlare));
		alarm.alarmFlares = new[] { flare };
		alarm.createTheseObjectsWhenAlarmIsEnabled = new[] { Prefab("Alarm Raised") };
		alarm.createTheseObjectsWhenAlarmCountdownFinishes = new[] { Prefab("Alarm Over") };
		go.SetActive(true);
		Driver.RunFrames(1);
		Assert.False(Engine.HasKey("PlayerFoundAlarmKey"));
		Assert.Equal(1, Engine.GetInt("AllowPlayerToUseAlarms"));
		go.SendMessage("SetAlarmOn");
		Driver.RunSeconds(1.5f);
		Assert.True(siren.isPlaying && siren.volume >= .999f);
		Assert.True(flare.gameObject.activeSelf && flare.enabled && flare.brightness > 1 && flare.brightness <= 2.5f);
		// The countdown label reads mm:ss while the alarm is on.
		Assert.Equal("00:58", alarm.countdownLabel);
		Assert.Equal(1, Count("Alarm Raised(Clone)"));
		// Sixty-one more seconds run the countdown out: the label is empty, the siren and flare
		// are off, and the finishing prefab has spawned once.
		Driver.RunSeconds(61);
		Assert.False(alarm.on);
		Assert.Equal("", alarm.countdownLabel);
		Assert.False(siren.isPlaying || flare.enabled);
		Assert.Equal(1, Count("Alarm Over(Clone)"));
	}

	[Fact]
	public void J61_DoorRisesAndFallsBarrierDropsAndGoesSlidingDoorsOpenForWhoEnters()
	{
		Driver.Reset();
		// DialogUI.ended is static; it starts true so the first-trigger dialog shows as a change
		// to false.
		DialogUI.ended = true;
		GameObject door = new GameObject("Door");
		GameObject panel = new GameObject("Door Switch");
		panel.SetActive(false);
		// The switch's audio source has no clip; DoorControl is expected to put openClip or
		// closeClip on it.
		Source(panel, null, 1);
		DoorControl dc = (DoorControl)panel.AddComponent(typeof(DoorControl));
		dc.door1 = door;
		dc.openClip = Clip("Open", 1);
		dc.closeClip = Clip("Close", 1);
		dc.createGameObjectOnFirstTrigger = Prefab("Door Opened");
		dc.playDialogOnFirstTrigger = (DialogController)new GameObject("Door Dialog").AddComponent(typeof(DialogController));
		// A single ten-second line keeps the dialog running through the 3 seconds checked.
		dc.playDialogOnFirstTrigger.lines = new[] { new DialogLine { duration = 10 } };
		panel.SetActive(true);
		Driver.RunFrames(1);
		panel.SendMessage("ToggleDoor");
		Driver.RunSeconds(3);
		// The first toggle raises the door to y 3, and the second brings it back to 0.
		Assert.Equal(3, door.transform.position.y, 2);
		Assert.Equal("Open", panel.audio.clip.name);
		Assert.False(DialogUI.ended);
		panel.SendMessage("ToggleDoor");
		Driver.RunSeconds(3);
		Assert.Equal(0, door.transform.position.y, 2);
		Assert.Equal("Close", panel.audio.clip.name);
		// The first-trigger prefab spawns once, even though the door was toggled twice.
		Assert.Equal(1, Count("Door Opened(Clone)"));

		GameObject barrier = new GameObject("Barrier");
		barrier.transform.position = new Vector3(0, 4, 0);
		((BarrierControl)barrier.AddComponent(typeof(BarrierControl))).speed = 4;
		barrier.SendMessage("CloseBarrier");
		Assert.Contains("BARRIER CONTROL - Toggle Door Triggered!", Driver.log);
		Driver.RunSeconds(0.5f);
		// Starting at y 4 with speed 4, half a second is expected to leave the barrier between 1.8
		// and 2, and one more second to destroy it.
		Assert.InRange(barrier.transform.position.y, 1.8f, 2f);
		Driver.RunSeconds(1);
		// Unity's overloaded == makes a destroyed object equal null, which Assert.Null would not
		// detect.
		Assert.True(barrier == null);

		GameObject left = new GameObject("Left Door"), right = new GameObject("Right Door");
		right.transform.position = new Vector3(1, 0, 0);
		GameObject zone = new GameObject("Sliding Doors");
		zone.SetActive(false);
		((BoxCollider)zone.AddComponent(typeof(BoxCollider))).isTrigger = true;
		SlidingDoors slide = (SlidingDoors)zone.AddComponent(typeof(SlidingDoors));
		slide.door1 = left;
		slide.door2 = right;
		zone.SetActive(true);
		GameObject walker = new GameObject("Walker");
		// The walker starts outside the trigger and then steps into it. A rigidbody with gravity
		// off lets Unity raise trigger events without the walker falling.
		walker.transform.position = new Vector3(0, 0, 10);
		walker.AddComponent(typeof(BoxCollider));
		((Rigidbody)walker.AddComponent(typeof(Rigidbody))).useGravity = false;
		Driver.RunFrames(1);
		walker.transform.position = Vector3.zero;
		Driver.RunSeconds(3);
		// Opening moves the left door from 0 to -2 and the right from 1 to 3. Leaving closes both
		// back to where they started.
		Assert.Equal(-2, left.transform.position.x, 2);
		Assert.Equal(3, right.transform.position.x, 2);
		walker.transform.position = new Vector3(0, 0, 10);
		Driver.RunSeconds(3);
		Assert.Equal(0, left.transform.position.x, 2);
		Assert.Equal(1, right.transform.position.x, 2);
	}

	[Fact]
	public void J62_VehicleDrivesToItsPointRunsOverAnActorAndStopsNearThePlayer()
	{
		Driver.Reset();
		GameObject player = new GameObject("Player");
		// The player stands at z 25, with the drop-off at z 20 and a stop proximity of 5.
		player.transform.position = new Vector3(0, 0.5f, 25);
		GameObject car = new GameObject("Truck");
		car.transform.position = new Vector3(0, 0.5f, 0);
		car.SetActive(false);
		Rigidbody body = (Rigidbody)car.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		car.AddComponent(typeof(BoxCollider));
		AudioSource engine = Source(car, Clip("Engine", 2), 0.25f);
		engine.loop = true;
		VehicleController vc = (VehicleController)car.AddComponent(typeof(VehicleController));
		PB_VehicleSetup s = vc.setup;
		s.body = body;
		s.rotHelper = Child(car, "Rotation Helper").transform;
		WheelCollider[] w = new WheelCollider[4];
		for (int i = 0; i < 4; i++) w[i] = (WheelCollider)Child(car, "Wheel " + i).AddComponent(typeof(WheelCollider));
		s.flWheel = w[0]; s.frWheel = w[1]; s.blWheel = w[2]; s.brWheel = w[3];
		Transform tyre = Child(car, "Tyre").transform;
		s.wheels = new[] { tyre };
		s.hitAudio = Source(Child(car, "Crunch"), Clip("Crunch", 1), 1);
		s.stopWhenPlayerIsWithinProximity = 5;
		vc.movement.moveTo = new GameObject("Drop Off").transform;
		vc.movement.moveTo.position = new Vector3(0, 0.5f, 20);
		car.SetActive(true);
		engine.Play();
		// The right-rear torque starts at 4 and the others at 0. After one frame the rear wheels
		// are expected at 0.1 and 4.02.
		w[3].motorTorque = 4;
		Driver.RunFrames(1);
		Assert.Equal(0.1f, w[2].motorTorque, 3);
		Assert.Equal(4.02f, w[3].motorTorque, 3);	// the right rear wheel eases from its own torque
		ActorsTests.World();
		// The raider stands at z 10 on the route with attacking off. Being run over is expected to
		// kill it, log the hit and play the crunch.
		AI_ActorController raider = ActorsTests.Actor("Raider", new Vector3(0, 0, 10), ALLIANCE.ENEMY);
		raider.attacking.canAttack = false;
		Driver.RunSeconds(2);
		Assert.Contains("Vehicle Hit: Raider", Driver.log);
		Assert.Equal(AIMODE.DEAD, raider.mode);
		Assert.True(s.hitAudio.isPlaying);
		Assert.True(engine.volume > 0.25f);
		Assert.NotEqual(Quaternion.identity, tyre.localRotation);
		Driver.RunSeconds(3);
		// By now the truck is expected to have cleared moveTo, braked both rear wheels and stopped
		// 5 to 9 units from the player.
		Assert.Null(vc.movement.moveTo);
		Assert.True(w[2].brakeTorque > 0 && w[3].brakeTorque > 0);
		Assert.True(body.velocity.magnitude < 0.01f);
		Assert.InRange(Vector3.Distance(car.transform.position, player.transform.position), 5, 9);
		// A target 30 ahead, with the player 4 in front and so inside the 5-unit proximity, is
		// expected to hold the body kinematic until the player leaves.
		vc.movement.moveTo = new GameObject("Far Point").transform;
		vc.movement.moveTo.position = car.transform.position + new Vector3(0, 0, 30);
		player.transform.position = car.transform.position + new Vector3(0, 0, 4);	// steps in front of it
		Driver.RunSeconds(1);
		Assert.True(body.isKinematic);
		float z = car.transform.position.z;
		player.transform.position = new Vector3(-40, 0.5f, 0);	// walks off
		Driver.RunSeconds(0.5f);
		Assert.False(body.isKinematic);
		Assert.True(car.transform.position.z > z + 1);
		// A target 20 to the right is expected to turn the truck rightward while it stays upright.
		vc.movement.moveTo.position = car.transform.position + new Vector3(20, 0, 0);	// off to its right
		Driver.RunSeconds(1);
		Assert.True(car.transform.forward.x > 0.3f, "forward " + car.transform.forward);
		Assert.Equal(1, car.transform.up.y, 2);
		// Dropped to y -150, the truck is expected to destroy itself within two frames.
		car.transform.position = new Vector3(0, -150, 0);
		Driver.RunFrames(2);
		Assert.True(car == null);
	}

	[Fact]
	public void J63_StartedVehiclesAnimateAndSpin()
	{
		Driver.Reset();
		// The dialog is still running, so the truck's road block is expected to stay shown until
		// DialogUI.ended turns true, while the bus hides its sign at once.
		DialogUI.ended = false;
		GameObject truck = new GameObject("Truck");
		truck.SetActive(false);
		Animation anim = (Animation)truck.AddComponent(typeof(Animation));
		anim.clip = new AnimationClip { name = "Drive", length = 10 };
		// Registering the clip under "Drive" lets anim["Drive"] and IsPlaying("Drive") find it.
		anim.AddClip(anim.clip, "Drive");
		AudioSource motor = Source(truck, Clip("Motor", 5), 1);
		VehicleWheelAnimation va = (VehicleWheelAnimation)truck.AddComponent(typeof(VehicleWheelAnimation));
		va.anim = anim;
		va.animSpeed = 2;
		va.frontWheels = Child(truck, "Front Wheels").transform;
		GameObject roadBlock = new GameObject("Road Block");
		va.hideTheseGameObjects = new[] { roadBlock };
		truck.SetActive(true);
		VehicleAnimationSetup vs = (VehicleAnimationSetup)new GameObject("Bus").AddComponent(typeof(VehicleAnimationSetup));
		vs.backWheels = Child(vs.gameObject, "Back Wheels").transform;
		GameObject sign = new GameObject("Sign");
		vs.hideTheseGameObjects = new[] { sign };
		Driver.RunFrames(1);
		// AnimationStarted goes to both vehicles, and each is expected to spin its wheel
		// transform.
		truck.SendMessage("AnimationStarted");
		vs.SendMessage("AnimationStarted");
		Driver.RunSeconds(1);
		Assert.True(anim.IsPlaying("Drive") && motor.isPlaying);
		Assert.Equal(2, anim["Drive"].speed);
		Assert.NotEqual(Quaternion.identity, va.frontWheels.localRotation);
		Assert.NotEqual(Quaternion.identity, vs.backWheels.localRotation);
		Assert.False(sign.activeSelf);
		Assert.True(roadBlock.activeSelf);
		DialogUI.ended = true;
		Driver.RunFrames(1);
		Assert.False(roadBlock.activeSelf);
	}

	[Fact]
	public void J64_WalkerFollowsItsWaypointsOnMoveMutedInDialogAndStopsAtTheLast()
	{
		Driver.Reset();
		DialogUI.ended = false;
		// Builds the Engine/Core Systems/Actors/WayPoints chain that the walker's path is expected
		// to be moved under at start.
		GameObject wayPoints = Child(Child(Child(new GameObject("Engine"), "Core Systems"), "Actors"), "WayPoints");
		GameObject guard = new GameObject("Guard");
		guard.SetActive(false);
		AudioSource steps = Source(guard, Clip("Steps", 5), 0.333f);
		steps.loop = true;
		WaypointMovement wm = (WaypointMovement)guard.AddComponent(typeof(WaypointMovement));
		GameObject path = Child(guard, "Path");
		Transform a = Child(path, "A").transform, b = Child(path, "B").transform;
		a.position = new Vector3(0, 0, 4);
		b.position = new Vector3(4, 0, 4);
		wm.waypoints = new[] { a, b };
		// With move false the guard waits for a Move message, which also activates the torch.
		wm.move = false;
		wm.loopAtEnd = false;
		GameObject torch = new GameObject("Torch");
		torch.SetActive(false);
		wm.activateTheseGameObjectsOnMoveFunction = new[] { torch };
		guard.SetActive(true);
		steps.Play();
		Driver.RunFrames(1);
		Assert.NotNull(guard.transform.Find("Rotation Helper"));
		Assert.Same(wayPoints.transform, path.transform.parent);
		guard.SendMessage("Move");
		Assert.True(torch.activeSelf);
		// Half a second toward A at z 4 is expected to reach z 1, with the steps muted while the
		// dialog runs.
		Driver.RunSeconds(0.5f);
		Assert.Equal(1, guard.transform.position.z, 2);
		Assert.True(steps.volume < 0.01f);
		DialogUI.ended = true;
		Driver.RunSeconds(0.5f);
		// Once the dialog ends, the steps are expected back at their original 0.333 volume.
		Assert.Equal(0.333f, steps.volume, 3);
		// With loopAtEnd off, four more seconds end the walk near B, facing +x along A to B, with
		// move cleared.
		Driver.RunSeconds(4);
		Assert.False(wm.move);
		Assert.True(Vector3.Distance(guard.transform.position, b.position) < 1);
		Assert.True(guard.transform.forward.x > 0.9f);
	}
}
