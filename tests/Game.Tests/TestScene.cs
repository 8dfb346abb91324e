using System;
using System.Collections.Generic;
using UnityEngine;

// Scene pieces that several test files build alike.
static class TestScene
{
	// A prefab: built inactive (no Awake), then kept as an asset.
	internal static GameObject Prefab(string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		foreach (Type t in components) g.AddComponent(t);
		Driver.Register("Tests/" + name, g);
		g.SetActive(true);
		return g;
	}

	// The live player, where the interaction manager and the actors look for him.
	internal static GameObject Player(Vector3 at)
	{
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		PlayerController.dead = false;
		p.transform.position = at;
		Actors.player = p.transform;
		return p;
	}

	// A clip of 1 s carrying its events, as the scene's animation data gives them.
	internal static AnimationClip Clip(string name, params AnimationEvent[] events)
	{
		AnimationClip clip = new AnimationClip { name = name };
		foreach (AnimationEvent e in events) clip.AddEvent(e);
		return clip;
	}

	internal static AnimationEvent Event(float time, string function, int parameter = 0)
	{
		return new AnimationEvent { time = time, functionName = function, intParameter = parameter };
	}

	// The levels loaded from now on.
	internal static List<string> Levels()
	{
		List<string> levels = new List<string>();
		Driver.levelLoaded = Program.LoadingLevel;
		Driver.levelLoaded += levels.Add;
		return levels;
	}

	internal static bool Drawn(string part)
	{
		return Driver.guiTexts.Exists(t => t != null && t.Contains(part));
	}
}
