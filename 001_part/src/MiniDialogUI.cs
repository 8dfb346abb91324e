/*
 * Update drives the whole flow. With no dialog running, it scans the cached list and starts the
 * first eligible one. With one running, it counts down the current line and moves on until Finish.
 * The dialogs array comes from Recache, which runs at Start and from Cache, ForceEndEarly and
 * RechacheAfterOneFrame.
 */
using System;
using System.Collections;
using UnityEngine;

// Plays the ambient MiniDialogs (objects tagged "MiniDialog"): when the player comes within a dialog's range (or it ignores
// range) and no main dialog runs, each thread line shows its title and text for its duration with its audio, while its actor
// talks. At the end the dialog's objects are made, it is marked justPlayed (replayed only after the player has left its
// range) and destroyed when it plays once.
[Serializable]
public class MiniDialogUI : MonoBehaviour
{
	public static MiniDialogUI com;
	public static bool playingAudio;

	[NonSerialized]
	public MiniDialog currentDialog;
	[NonSerialized]
	public AI_ActorController actorToTalk;
	[NonSerialized]
	public UnityEngine.Object npcToTalk;
	[NonSerialized]
	public Transform lookAt;
	public float alpha;
	public MiniDialog[] dialogs = new MiniDialog[0];
	private string title = string.Empty;
	private string text = string.Empty;
	private Transform player;

	public virtual void Awake()
	{
		com = this;
		playingAudio = false;
	}

	public virtual void Start()
	{
		Recache();
	}

	public static void Cache(MiniDialog d)
	{
		if (com != null) com.Recache();
	}

	public static void ForceEndEarly(MiniDialog d)
	{
		if (com == null) return;
		// The interrupted dialog is marked as played, so the next scan does not restart it while
		// the player stays in range.
		if (com.currentDialog != null) com.currentDialog.justPlayed = true;
		com.End();
		com.Recache();
		com.Play(d);
	}

	public virtual IEnumerator RechacheAfterOneFrame()
	{
		yield return null;
		Recache();
	}

	public virtual void Recache()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("MiniDialog");
		dialogs = new MiniDialog[gos.Length];
		for (int i = 0; i < gos.Length; i++) dialogs[i] = (MiniDialog)gos[i].GetComponent(typeof(MiniDialog));
	}

	public virtual void Update()
	{
		// The player is looked up by tag every frame until one is found.
		if (player == null && GameObject.FindWithTag("Player") != null) player = GameObject.FindWithTag("Player").transform;
		if (currentDialog == null)
		{
			// A null currentDialog that still has talkers, a look target or audio set is cleaned
			// up through End.
			if (actorToTalk != null || npcToTalk != null || lookAt != null || playingAudio) End();
			if (DialogUI.ended)
			{
				foreach (MiniDialog d in dialogs)
				{
					if (d == null || !d.enabled || d.thread.Length == 0) continue;
					// Leaving a dialog's range clears justPlayed so it can play again; dialogs
					// with ignoreRangeAndPlay never reset this way. Each frame, only the first
					// eligible dialog in array order plays.
					if (!d.ignoreRangeAndPlay && (player == null || Vector3.Distance(player.position, d.transform.position) > d.range)) d.justPlayed = false;
					else if (!d.justPlayed)
					{
						Play(d);
						break;
					}
				}
			}
		}
		else
		{
			MiniDialogThread t = currentDialog.thread[currentDialog.currentScreen];
			// timeout counts down in place. With a duration of 3, a line stays about 180 frames at
			// 60 fps, and then it is reset so a replay starts full. A null line is skipped on the
			// next frame.
			if (t == null || (t.timeout -= Time.deltaTime) <= 0)
			{
				if (t != null) t.timeout = t.duration;
				currentDialog.currentScreen++;
				if (currentDialog.currentScreen < currentDialog.thread.Length) Show();
				else Finish();
			}
		}
		playingAudio = currentDialog != null && audio != null && audio.isPlaying;
		// Fades at 4 per second, so a fade in or out takes 0.25 s.
		alpha = Mathf.MoveTowards(alpha, currentDialog != null ? 1 : 0, Time.deltaTime * 4);
	}

	public virtual void Play(MiniDialog d)
	{
		currentDialog = d;
		d.currentScreen = 0;
		Show();
	}

	public virtual void Show()
	{
		MiniDialogThread t = currentDialog.thread[currentDialog.currentScreen];
		if (t == null) return;
		t.timeout = t.duration;
		title = t.title;
		text = t.text;
		actorToTalk = t.actorTalkingAI;
		npcToTalk = t.actorTalking;
		lookAt = t.lookAt;
		// The clip is loaded from Resources by the line's path. With no clip or no AudioSource,
		// the line shows without sound.
		AudioClip clip = Resources.Load(t.audiopath, typeof(AudioClip)) as AudioClip;
		if (audio != null && clip != null)
		{
			audio.clip = clip;
			audio.Play();
			playingAudio = true;
		}
	}

	public virtual void Finish()
	{
		// Kept before End, because End sets currentDialog to null.
		MiniDialog d = currentDialog;
		End();
		d.currentScreen = 0;
		d.justPlayed = true;
		foreach (GameObject go in d.createObjectsAtEnd)
		{
			if (go != null) Instantiate(go);
		}
		if (d.playOnceAndDestroy) Destroy(d.gameObject);
	}

	public virtual void End()
	{
		if (audio != null) audio.Stop();
		currentDialog = null;
		actorToTalk = null;
		npcToTalk = null;
		lookAt = null;
		playingAudio = false;
	}

	public virtual void OnGUI()
	{
		if (alpha <= 0) return;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 960f, Screen.height / 640f, 1));
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.Label(new Rect(20, 470, 620, 24), title);
		GUI.Label(new Rect(20, 494, 620, 120), text);
		GUI.color = Color.white;
	}
}
