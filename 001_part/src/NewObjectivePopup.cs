/*
 * Keeps the static showing flag true from Start until the component is destroyed, while timer
 * counts down from duration.
 */
using System;
using UnityEngine;

// The "new objective" banner: shows the objective's text for its duration, then removes itself.
[Serializable]
public class NewObjectivePopup : MonoBehaviour
{
	public static bool showing;

	public string text = string.Empty;
	public float duration = 3;
	private float timer;

	public virtual void Start()
	{
		showing = true;
		timer = duration;
	}

	public virtual void Update()
	{
		timer -= Time.deltaTime;
		// Destroy(this) removes only this component, so the GameObject it was added to stays.
		if (timer <= 0) Destroy(this);
	}

	public virtual void OnDestroy()
	{
		showing = false;
	}

	public virtual void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		// Opacity is the time left clamped to 0..1, so with a duration of 3 the banner stays solid
		// for 2 s and then fades out.
		GUI.color = new Color(1, 1, 1, Mathf.Clamp01(timer));
		GUI.Box(new Rect(280, 120, 400, 80), "New Objective\n" + text);
		GUI.color = Color.white;
	}
}
