/*
 * Crossfades background music between two AudioSources, trackA and trackB. A new clip goes on the
 * "in" track and fades up, then the old "out" track fades down and stops, and the two roles swap
 * so the next change uses the other source. Awake publishes the instance as the static com. The
 * static fading flag is true while a change is in progress, and other scripts poll it before
 * starting their own. Target volume is maxMusicLevel times userMusicMultiplier, the latter saved
 * in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;

/*
 	Call Soundtrack.com.Play (clip) to play a new song with a 1 second crossfade
 	Call Soundtrack.com.Play (clip, crossfadeDuration) to play a new song with custom length crossfade
*/

[Serializable]
public class Soundtrack : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if more than one Soundtrack wakes, the last one wins.
	/// </summary>
	[NonSerialized]
	public static Soundtrack com;
	
	/// <summary>
	/// True from the start of PlayNewClip until its tracks are swapped.
	/// </summary>
	[NonSerialized]
	public static bool fading;
	
	//------------------------------------------------------------------------------------
	// Primary Audio Source for the SoundTrack Manager, drag the main background loop in here from the Audio>SFXVN Relief prefab
	//------------------------------------------------------------------------------------
	public AudioSource trackA;
	public AudioSource trackB;	
	
	
	
	//------------------------------------------------------------------------------------
	// Variables for storing which track is current / new / fading and variables for crossfade duration
	//------------------------------------------------------------------------------------
	private AudioSource currentInTrack;
	private AudioSource currentOutTrack;
	
	private float fadeInDuration = 1;
	private float fadeOutDuration = 1;
	
	
	
	//------------------------------------------------------------------------------------
	// Variables for modifying the max music level of the soundtrack (after menu / settings adjustment)
	//------------------------------------------------------------------------------------
	public float maxMusicLevel = 0.7f;
	public float userMusicMultiplier = 1;
	public bool turnMusicOffWhileDeveloping;
	public bool turnOffAllAudioWhileDeveloping;
	
	static Soundtrack ()
	{
	}
	
	
	
	
	
	/// <summary>
	/// Outside the editor the developer switches are forced off, so builds always play music.
	/// </summary>
	public virtual void Awake ()
	{
		//------------------------------------------------------------------------------------
		// Set the value of 'com' so we have global access
		//------------------------------------------------------------------------------------
		if (!Application.isEditor)
		{
			turnMusicOffWhileDeveloping = false;
			turnOffAllAudioWhileDeveloping = false;
		}

		com = this;
		fading = false;
		
		// A saved multiplier overrides the Inspector value.
		if (PlayerPrefs.HasKey ("USER_MAX_VOLUME"))
			userMusicMultiplier = PlayerPrefs.GetFloat ("USER_MAX_VOLUME");
		
		//------------------------------------------------------------------------------------
		// Setup the tracks so that track A is the current track and set their volumes
		//------------------------------------------------------------------------------------
		if (trackA != null && trackB != null)
		{
			currentInTrack = trackA;
			currentOutTrack = trackB;
				
			fadeInDuration = 1;
			fadeOutDuration = 1;
			
			// Both tracks start near silent so the first FadeIn begins from almost zero.
			currentInTrack.volume = 0.00001f;
			currentOutTrack.volume = 0.00001f;
		} else
		{
			Debug.Log ("SOUNDTRACK - Tracks haven't been setup correctly");			
		}
		

	
	}	

	//------------------------------------------------------------------------------------
	// Set the volume of the track manually based on Options changes
	//------------------------------------------------------------------------------------
	public virtual void UpdateMusicVolume (float newMaxVolume)
	{

		if (PlayerPrefs.HasKey ("USER_MAX_VOLUME"))
		{
			PlayerPrefs.DeleteKey ("USER_MAX_VOLUME");
		}
		
		PlayerPrefs.SetFloat ("USER_MAX_VOLUME", newMaxVolume);
		userMusicMultiplier = newMaxVolume;
		
		if (currentOutTrack != null)
		{
			if (currentOutTrack.clip != null)
			{
				if (currentOutTrack.isPlaying)
				{
					// Because of the swap, the audible track is currentOutTrack, so its volume
					// jumps straight to the new target without a fade.
					currentOutTrack.volume = maxMusicLevel * userMusicMultiplier;
				}
			}
		}
	}
	
	//------------------------------------------------------------------------------------
	// Play - Crossfade to the given clip with a 1 second fade
	//------------------------------------------------------------------------------------
	public virtual void Play (AudioClip clip)
	{
		if (com != null)
		{
			// The coroutine is started on the instance this is called on but uses com's tracks.
			// With the developer switch on, the call does nothing.
			if(!com.turnMusicOffWhileDeveloping)
				StartCoroutine_Auto (com.PlayNewClip (clip, 1));
		}
	}
	
	//------------------------------------------------------------------------------------
	// Play - Crossfade to the given clip
	// As above except specify fade time
	//------------------------------------------------------------------------------------
	public virtual void Play (AudioClip clip, float fade)
	{
		if (com != null)
		{
			if(!com.turnMusicOffWhileDeveloping)
				StartCoroutine_Auto (com.PlayNewClip (clip, fade));
		}
	}

	
	//------------------------------------------------------------------------------------
	// PlayNewClip
	// Check the next clip and set it up
	//------------------------------------------------------------------------------------
	public virtual System.Collections.IEnumerator PlayNewClip (AudioClip clip, float fade)
	{
		if (clip != null)
		{
			fading = true;
			
			// Setup the new in clip
			currentInTrack.volume = 0.00001f;
			currentInTrack.clip = clip;
			currentInTrack.Play ();			

			// Sync tracks
			if (currentOutTrack.clip != null && (currentOutTrack.clip.length <= currentInTrack.clip.length))
			{
				print ("SOUNTRACK: Syncing In / Out tracks for crossfade. ");
				// Syncing happens only when the old clip is no longer than the new one, so the
				// copied time fits. For example, an old 120 s clip at 45 s and a new 180 s clip
				// makes the new one start at 45 s.
				currentInTrack.time = currentOutTrack.time;
			}			
			
			// Fade in new clip
			fadeInDuration = Mathf.Clamp (fade, 1, 60);
			// fade is clamped to 1..60 seconds, so 0.5 becomes 1 and 90 becomes 60. Any FadeIn
			// started earlier by name is stopped first, so two fades do not push the same track.
			StopCoroutine ("FadeIn");
			// The fade-out starts only after the fade-in finishes, so a change lasts about twice
			// the fade time.
			yield return StartCoroutine ("FadeIn", currentInTrack);

			// Fade out previous clip if one exists
			if (currentOutTrack.clip != null)
			{
				fadeOutDuration = Mathf.Clamp (fade, 1, 60);
				StopCoroutine ("FadeOut");
				yield return StartCoroutine ("FadeOut", currentOutTrack);
			}
			
			// Swap tracks, ready for next swap
			SwapTracks ();

			fading = false;
		}	
	}

	//------------------------------------------------------------------------------------
	// SwapTracks
	// Essentailly the equivilant of Out = In;
	//------------------------------------------------------------------------------------
	public virtual void SwapTracks ()
	{
		// Flips the roles whatever the current state; with only A and B, checking A is enough.
		if (currentInTrack == trackA)
		{
			currentInTrack = trackB;
			currentOutTrack = trackA;
		} else
		{
			currentInTrack = trackA;
			currentOutTrack = trackB;
		}
	}
	
	//------------------------------------------------------------------------------------
	// Fade the 'IN' track
	//------------------------------------------------------------------------------------
	public virtual System.Collections.IEnumerator FadeIn (AudioSource track)
	{
		// Each frame adds target / duration × deltaTime, so from near zero the track reaches the
		// target in about fadeInDuration seconds. For example, target 0.7 and duration 2 give 0.35
		// per second. The final assignment snaps to the exact target, even when the clip is null.
		while (track.clip != null && track.volume < maxMusicLevel * userMusicMultiplier)
		{
			track.volume += Time.deltaTime * (maxMusicLevel * userMusicMultiplier) / fadeInDuration;
			yield return null;
		}

		track.volume = maxMusicLevel * userMusicMultiplier;
	}
	
	
	//------------------------------------------------------------------------------------
	// Fade the 'OUT' track to volume 0.1f and then no further, stop it then
	//------------------------------------------------------------------------------------
	public virtual System.Collections.IEnumerator FadeOut (AudioSource track)
	{
		// Uses the same per-second rate as FadeIn but stops at 0.1. From 0.7 with duration 2 this
		// takes about 1.7 s, then Stop silences the rest.
		while (track.clip != null && track.volume > 0.1f)
		{
			track.volume -= Time.deltaTime * (maxMusicLevel * userMusicMultiplier) / fadeOutDuration;
			yield return null;
		}

		track.Stop ();
	}
	
	//------------------------------------------------------------------------------------
	// Stop the flipping music!
	//------------------------------------------------------------------------------------
	public virtual void StopAllMusic ()
	{
		// Both tracks fade with whatever fadeOutDuration the last crossfade left, or 1 if none has
		// run.
		if (com.trackA != null)
			StartCoroutine_Auto (FadeOut (com.trackA));

		if (com.trackB != null)
			StartCoroutine_Auto (FadeOut (com.trackB));
	}
}
