using System;
using UnityEngine;

// The death screen: shown a moment after PlayerController.Die(); while it shows, input and movement stop.
// "Try Again" reloads the level at the same start position.
[Serializable]
public class GameOver : MonoBehaviour
{
	[NonSerialized]
	public static bool isShowing;
	[NonSerialized]
	public static bool playerCanReviveForAds;

	public float delay = 2;
	private float timer;

	public virtual void Start()
	{
		isShowing = false;
	}

	public virtual void OnDestroy()
	{
		isShowing = false;
	}

	public virtual void Update()
	{
		if (PlayerController.dead && !isShowing)
		{
			timer += Time.deltaTime;
			if (timer >= delay)
			{
				Debug.Log("GAME OVER: Showing");
				isShowing = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (!isShowing) return;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = Color.white;
		GUI.Label(new Rect(380, 240, 200, 40), "Game Over");
		if (GUI.Button(new Rect(380, 300, 200, 60), "Try Again"))
		{
			isShowing = false;
			Engine.LoadLevelWithPositionCode(Application.loadedLevelName, Engine.GetString("LOADLEVEL_PLAYERSTARTPOSITION"));
		}
	}
}
