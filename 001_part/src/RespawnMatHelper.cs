using UnityEngine;

// Final opacity of a respawn fade-in for this renderer, per shader level.
[System.Serializable]
public class RespawnMatHelper : MonoBehaviour {
	public float maxOpacityLow = 1;
	public float maxOpacityStandard = 1;
	public float maxOpacityHigh = 1;
}
