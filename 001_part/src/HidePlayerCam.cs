using UnityEngine;
using System;

// On the player camera: when the camera comes too close to the player's head the player's renderers are
// hidden (show false) so the view is not blocked.
[Serializable]
public class HidePlayerCam : MonoBehaviour {
	[NonSerialized]
	public static HidePlayerCam com;
	public bool show = true;
	public float hideDistance = 1.25f;
	private Transform player;

	public virtual void Awake () {
		com = this;
	}

	public virtual void LateUpdate () {
		if (player == null) {
			if (GameObject.Find("Player") == null) return;
			player = GameObject.Find("Player").transform;
		}
		bool visible = Vector3.Distance(transform.position, player.position + new Vector3(0, 1.5f, 0)) >= hideDistance;
		if (visible != show) {
			show = visible;
			foreach (Component r in player.GetComponentsInChildren(typeof(Renderer))) ((Renderer)r).enabled = show;
		}
	}
}
