/*
 * Keeps one scene-wide focus target in static fields so other scripts can read whether, and with
 * what, the player can interact. Start caches the tagged objects once, so objects tagged or
 * spawned later are only seen after another UpdateObjectsNow call. Update picks the target and
 * handles button presses, and OnGUI draws the clickable prompt for the same target.
 */
using System;
using UnityEngine;

// The interaction manager: each frame it offers the nearest enabled Interactable (objects tagged "Interact") within its
// activeDistance of the player and not behind a "BlockInteractionLineCast" collider, shows its prompt, and calls its
// Interact() when the Interact button or the touch ability button goes down, or the prompt is clicked.
[Serializable]
public class Interaction : MonoBehaviour
{
	public static Interaction com;
	/// <summary>
	/// Snapshot of tagged objects; entries destroyed later become null and are skipped in Update.
	/// </summary>
	public static GameObject[] objects = new GameObject[0];
	public static bool mouseOver;
	public static bool canInteract;
	public static Interactable current;

	public Rect promptRect = new Rect(330, 520, 300, 72);	// 960x640 GUI space
	private Transform player;
	/// <summary>
	/// Previous frame's button state, so holding the button fires Interact only on the press frame.
	/// </summary>
	private bool wasHeld;

	public virtual void Awake()
	{
		com = this;
		current = null;
	}

	public virtual void Start()
	{
		UpdateObjectsNow();
	}

	public virtual void UpdateObjectsNow()
	{
		objects = GameObject.FindGameObjectsWithTag("Interact");
	}

	public virtual void Update()
	{
		if (player == null)
		{
			player = Actors.player;
			// Retried every frame until a player is found; without one, nothing can be selected.
			if (player == null && GameObject.FindWithTag("Player") != null) player = GameObject.FindWithTag("Player").transform;
		}
		Interactable found = null;
		if (player != null && DialogUI.ended && !MainUI.paused && !MissionThreadUI.showing && !PlayerController.dead)
		{
			// The strict comparison below keeps the earlier array entry when two objects are
			// equally distant.
			float best = Mathf.Infinity;
			foreach (GameObject o in objects)
			{
				if (o == null || !o.activeInHierarchy) continue;
				Interactable i = (Interactable)o.GetComponent(typeof(Interactable));
				float d = Vector3.Distance(player.position, o.transform.position);
				if (i != null && i.enabled && d <= i.activeDistance && d < best && InSight(o.transform))
				{
					best = d;
					found = i;
				}
			}
		}
		if (found != current)
		{
			// Restores the icon on the object losing focus and hides it on the new one.
			if (current != null && current.hideGameIcon != null) current.hideGameIcon.SetActive(true);
			if (found != null && found.hideGameIcon != null) found.hideGameIcon.SetActive(false);
		}
		current = found;
		canInteract = current != null;
		// Converts the mouse to the 960x640 GUI space with y flipped, e.g. (960,540) on a
		// 1920x1080 screen gives (480,320).
		Vector2 m = new Vector2(Input.mousePosition.x * 960f / Screen.width, (Screen.height - Input.mousePosition.y) * 640f / Screen.height);
		mouseOver = canInteract && promptRect.Contains(m);
		bool held = cInput.GetButton("Interact") || TouchButtons.ability;
		if (held && !wasHeld && canInteract) current.Interact();
		wasHeld = held;
	}

	public virtual bool InSight(Transform target)
	{
		// Casts from one unit above the player's position; any tagged hit along the line blocks,
		// whatever its order among the hits.
		Vector3 from = player.position + Vector3.up;
		foreach (RaycastHit hit in Physics.RaycastAll(from, target.position - from, Vector3.Distance(from, target.position)))
		{
			if (hit.transform.tag == "BlockInteractionLineCast") return false;
		}
		return true;
	}

	public virtual void OnGUI()
	{
		if (current == null) return;
		// Scales the 960x640 layout to the screen so promptRect matches the mouse test in Update.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = Color.white;
		if (GUI.Button(promptRect, current.nameOfObject + "\n" + current.typeOfInteraction)) current.Interact();
	}
}
