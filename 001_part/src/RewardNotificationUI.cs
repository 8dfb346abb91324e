/*
 * Add queues a title and description pair, Update drops the front one after duration seconds, and
 * OnGUI draws only the front one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The board announcing a completed global achievement; boards queue and show one after another.
[Serializable]
public class RewardNotificationUI : MonoBehaviour
{
	public static RewardNotificationUI com;

	public float duration = 5;
	private List<string[]> queue = new List<string[]>();
	private float timer;

	public virtual void Awake()
	{
		com = this;
	}

	public static void Add(string title, string description)
	{
		if (com == null) return;
		com.queue.Add(new string[] { title, description });
		// The sound plays here only when the queue goes from empty to one. Later boards get their
		// sound in Update when they reach the front.
		if (com.queue.Count == 1 && com.audio != null) com.audio.Play();
	}

	public virtual void Update()
	{
		if (queue.Count == 0) return;
		timer += Time.deltaTime;
		if (timer >= duration)
		{
			timer = 0;
			queue.RemoveAt(0);
			if (queue.Count > 0 && audio != null) audio.Play();
		}
	}

	public virtual void OnGUI()
	{
		if (queue.Count == 0) return;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		// Fades out over the last second, so with a duration of 5 a board stays solid for 4 s.
		GUI.color = new Color(1, 1, 1, Mathf.Clamp01(duration - timer));
		GUI.Box(new Rect(280, 40, 400, 100), "Achievement Completed\n" + queue[0][0] + "\n" + queue[0][1]);
		GUI.color = Color.white;
	}
}
