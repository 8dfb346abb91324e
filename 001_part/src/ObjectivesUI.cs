using System;
using UnityEngine;

// A counted objective's counter: at start the scene object named callbackObjectName is sent RequestCounterCallback(index),
// and its script hands over valueCallback, which is polled; the objective completes when the value reaches setCompleteAt.
[Serializable]
public class ObjectiveCounter
{
	public string callbackObjectName = string.Empty;
	public int setCompleteAt = 1;
	[NonSerialized]
	public Func<int> valueCallback;
	[NonSerialized]
	public int value;
}

[Serializable]
public class Objective
{
	public string text = "Objective";
	public string pointArrowAt = string.Empty;	// name of the scene object the player's arrow turns to
	public ObjectiveCounter counter = new ObjectiveCounter();
	[NonSerialized]
	public bool completed;
	[NonSerialized]
	public Transform target;
}

// The current objectives, shown under the pause button. Level scripts instantiate objective prefabs: the newest replaces
// the previous list and shows the "new objective" banner.
[Serializable]
public class ObjectivesUI : MonoBehaviour
{
	public static ObjectivesUI com;

	public Objective[] objectives = new Objective[0];
	[NonSerialized]
	public Transform showPlayerArrow;

	public virtual void Awake()
	{
		if (com != null && com != this) Destroy(com);
		com = this;
	}

	public virtual void Start()
	{
		for (int i = 0; i < objectives.Length; i++)
		{
			Objective o = objectives[i];
			if (o.pointArrowAt != string.Empty && GameObject.Find(o.pointArrowAt) != null) o.target = GameObject.Find(o.pointArrowAt).transform;
			if (o.counter.callbackObjectName != string.Empty && GameObject.Find(o.counter.callbackObjectName) != null)
				GameObject.Find(o.counter.callbackObjectName).SendMessage("RequestCounterCallback", i, SendMessageOptions.DontRequireReceiver);
		}
		if (objectives.Length > 0) ((NewObjectivePopup)gameObject.AddComponent(typeof(NewObjectivePopup))).text = objectives[0].text;
	}

	public static void ClearObjectives()
	{
		if (com == null) return;
		com.objectives = new Objective[0];
		com.showPlayerArrow = null;
	}

	public virtual void Update()
	{
		showPlayerArrow = null;
		foreach (Objective o in objectives)
		{
			if (o.counter.valueCallback != null)
			{
				o.counter.value = o.counter.valueCallback();
				if (!o.completed && o.counter.value >= o.counter.setCompleteAt)
				{
					o.completed = true;
					Debug.Log("OBJECTIVES: Completed \"" + o.text + "\"");
					NotificationUI.Add(NOTIFICATION_TYPE.OBJECTIVE, null, "Objective complete:\n" + o.text);
				}
			}
			if (!o.completed && showPlayerArrow == null) showPlayerArrow = o.target;
		}
	}

	public virtual void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = Color.white;
		for (int i = 0; i < objectives.Length; i++)
		{
			Objective o = objectives[i];
			string line = (o.completed ? "[Complete] " : "- ") + o.text;
			if (o.counter.valueCallback != null) line += " (" + o.counter.value + " / " + o.counter.setCompleteAt + ")";
			GUI.Label(new Rect(16, 70 + i * 24, 420, 24), line);
		}
	}
}
