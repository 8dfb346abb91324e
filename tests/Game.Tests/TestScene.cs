using System;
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

	internal static bool Drawn(string part)
	{
		return Driver.guiTexts.Exists(t => t != null && t.Contains(part));
	}
}
