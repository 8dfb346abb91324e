using UnityEngine;
using System;

// An object IsoCamScene moves to the hidden layer while the iso camera is on.
[Serializable]
public class IsoSetup {
	public GameObject obj;
	public Renderer theRenderer;
	public int originalLayer;
}

// An object IsoCamScene moves to the ignore-raycast layer (optionally with its children) while the iso camera is on.
[Serializable]
public class IsoSetupZoom {
	public GameObject obj;
	public int originalLayer;
	public bool recursive;
}
