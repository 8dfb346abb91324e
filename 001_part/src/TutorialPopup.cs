using System;
using UnityEngine;

// A tutorial popup: shows its title and text with one or two buttons (POPUP_OPTIONS); a button makes its objects and
// closes the popup, as does Stop (sent by level scripts). current is the open popup.
[Serializable]
public class TutorialPopup : MonoBehaviour
{
	public static TutorialPopup current;

	public string title = "Tutorial";
	public string text = string.Empty;
	public POPUP_OPTIONS options = POPUP_OPTIONS.OneButton;
	public string button1 = "OK";
	public string button2 = "Cancel";
	public GameObject[] createOnButton1 = new GameObject[0];
	public GameObject[] createOnButton2 = new GameObject[0];

	public virtual void Start()
	{
		current = this;
		if (audio != null) audio.Play();
	}

	public virtual void OnDestroy()
	{
		if (current == this) current = null;
	}

	public virtual void Stop()
	{
		Destroy(gameObject);
	}

	public virtual void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = Color.white;
		GUI.Box(new Rect(230, 160, 500, 260), title + "\n\n" + text);
		if (GUI.Button(new Rect(options == POPUP_OPTIONS.TwoButtons ? 250 : 400, 350, 160, 50), button1)) Press(createOnButton1);
		if (options == POPUP_OPTIONS.TwoButtons && GUI.Button(new Rect(550, 350, 160, 50), button2)) Press(createOnButton2);
	}

	public virtual void Press(GameObject[] create)
	{
		foreach (GameObject go in create)
		{
			if (go != null) Instantiate(go);
		}
		Stop();
	}
}
