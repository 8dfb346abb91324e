using System;
using System.Collections.Generic;
using UnityEngine;

// On-screen notices (notes, objectives, items, money, level ups, achievements), queued and shown one after another.
// A notice without an icon takes its type's icon (typeIcons, in NOTIFICATION_TYPE order).
[Serializable]
public class NotificationUI : MonoBehaviour
{
	public static NotificationUI comp;

	public float duration = 3;
	public Texture2D[] typeIcons = new Texture2D[0];
	private List<Notice> queue = new List<Notice>();
	private float timer;

	public virtual void Awake()
	{
		comp = this;
	}

	public static void Add(NOTIFICATION_TYPE type, Texture2D icon, string text)
	{
		if (comp == null) return;
		Notice n = new Notice();
		n.icon = icon != null || (int)type >= comp.typeIcons.Length ? icon : comp.typeIcons[(int)type];
		n.text = text;
		comp.queue.Add(n);
	}

	public virtual void Update()
	{
		if (queue.Count == 0) return;
		timer += Time.deltaTime;
		if (timer >= duration)
		{
			timer = 0;
			queue.RemoveAt(0);
		}
	}

	public virtual void OnGUI()
	{
		if (queue.Count == 0) return;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = new Color(1, 1, 1, Mathf.Clamp01(duration - timer));
		if (queue[0].icon != null) GUI.DrawTexture(new Rect(600, 80, 64, 64), queue[0].icon);
		GUI.Label(new Rect(672, 80, 272, 64), queue[0].text);
		GUI.color = Color.white;
	}

	private class Notice
	{
		public Texture2D icon;
		public string text;
	}
}
