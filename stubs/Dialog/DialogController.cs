// Stand-in for the dialog plug-in's DialogController: a dialog that starts when Play() is called or its status is set to
// START (once no other dialog runs), shows each line for its duration (or until a click when the Dialog UI's
// ignoreAllDialogDuration is set), sets who talks, then ends (status ENDED, DialogUI.ended true).
using System;
using System.Collections;
using UnityEngine;

public enum DCSTATUS { START, PLAYING, ENDED }

[Serializable]
public class DialogLine
{
	public string actor = "";
	public string text = "";
	public float duration = 3f;
	public Transform lookAt;
	public bool playerTalks;
	public AI_ActorController ai;
	public NPC npc;
}

[Serializable]
public class DialogController : MonoBehaviour
{
	public DCSTATUS status = DCSTATUS.ENDED;
	public DialogLine[] lines = new DialogLine[0];
	static DialogController running;

	public virtual void Play()
	{
		status = DCSTATUS.START;
	}

	public virtual void Update()
	{
		if (status == DCSTATUS.START && DialogUI.ended) StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		running = this;
		status = DCSTATUS.PLAYING;
		DialogUI.ended = false;
		DialogUI.status = DUISTATUS.PLAYING;
		foreach (DialogLine l in lines)
		{
			DialogUI.line = l.actor == "" ? l.text : l.actor + ": " + l.text;
			DialogUI.talkLookAt = l.lookAt;
			DialogUI.playerShouldTalk = l.playerTalks;
			DialogUI.aiShouldTalk = l.ai;
			DialogUI.npcShouldTalk = l.npc;
			if (DialogUI.dui != null && DialogUI.dui.options.ignoreAllDialogDuration)
				do yield return null; while (!Input.GetMouseButtonDown(0));
			else
				yield return new WaitForSeconds(l.duration);
		}
		End();
	}

	void End()
	{
		running = null;
		status = DCSTATUS.ENDED;
		DialogUI.Finish();
	}

	public virtual void OnDestroy()
	{
		if (ReferenceEquals(running, this)) End();
	}
}
