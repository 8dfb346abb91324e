/*
 * A one-shot trigger run from its Start coroutine. It can replace, stop or play the environment
 * audio source, then waits an optional delay. It then waits for any running Soundtrack crossfade
 * to end, hands clipToPlay to Soundtrack.com and destroys its own GameObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PlayNewSoundtrack : MonoBehaviour
{	
	//------------------------------------------------------------------------------------
	// Published variables
	//------------------------------------------------------------------------------------
	public AudioClip clipToPlay;
	public float fadeDuration = 1;
	
	public int initialDelayInSeconds;

	private bool ignoreMusicInEditor;
	public float maxMusicLevel = 0.7f;	
	
	private AudioSource envAudio;
	public AudioClip replaceEnvironmentAudio;
	
	public float environmentAudioVolume = 1;
	public bool stopEnvironmentAudio;
	public bool playEnvironmentAudio;

	//------------------------------------------------------------------------------------
	// Set up environment audio, wait, then hand the new clip to the soundtrack manager
	//------------------------------------------------------------------------------------
	public virtual System.Collections.IEnumerator Start ()
	{
		bool stillFading = true;
		// Setup
		if (GameObject.Find ("Audio/Environment") != null && GameObject.Find ("Audio/Environment").audio != null)
		{
			// A Find with a slash looks for a child named Environment under a root object named
			// Audio.
			envAudio = GameObject.Find ("Audio/Environment").audio;
			
			if (replaceEnvironmentAudio != null)
			{
				envAudio.clip = replaceEnvironmentAudio;
				envAudio.volume = environmentAudioVolume;
				envAudio.Play ();
			}

			// These run after any replacement, so with both flags set the source ends up playing.
			if (stopEnvironmentAudio)
				envAudio.Stop ();

			if (playEnvironmentAudio)
				envAudio.Play ();
		}
		
		// Wait for a delay if there is one set
		if (initialDelayInSeconds > 0)
			yield return new WaitForSeconds(initialDelayInSeconds);
		
		if (Soundtrack.com != null)
		{
			// If we aren't in editor or if we are in editor and ignoreMusicInEditor is off, THEN, start the music change
			if (!Application.isEditor || (Application.isEditor && !ignoreMusicInEditor))
			{
				// stillFading is always true, so this waits frame by frame until Soundtrack clears
				// its fading flag.
				while(Soundtrack.fading == stillFading)
					yield return null;
				
				Soundtrack.com.maxMusicLevel = maxMusicLevel;
				// The crossfade coroutine runs on the Soundtrack object, so destroying this
				// GameObject below does not stop it.
				Soundtrack.com.Play (clipToPlay, fadeDuration);
			}
		}
		
		yield return null;
		
		// Destory this manager and the prefab it is attached to
		Destroy (gameObject);
	}

}
