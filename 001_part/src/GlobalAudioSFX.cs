/*
 * Plays short sound effects through one shared AudioSource. Start copies the Inspector's hit
 * clips, volumes and pitches into static fields and stores this GameObject's AudioSource in
 * SFXaudio. Other code can then call the static HitPlay, playSound and LoadAndPlaySound without
 * holding a reference to the instance. Start must run before any of those calls, or SFXaudio is
 * still null; HitPlay checks for that, while the other two use it directly. Every call reuses the
 * same source, so a new clip replaces whatever was playing, and LateUpdate stops the source while
 * the game is paused.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class GlobalAudioSFX : MonoBehaviour
{
	/// <summary>
	/// When false, Start clears audioHit1 to audioHit3 after copying them into the statics. Only
	/// the instance fields are cleared; the statics still hold the clips.
	/// </summary>
	public bool dontFreeUpRAM = false;
	
	/// <summary>
	/// Set in Start from this GameObject's AudioSource and shared by every static play method, so
	/// only one effect sounds at a time.
	/// </summary>
	[NonSerialized]
	public static AudioSource SFXaudio;
	/// <summary>
	/// Last roll made by HitPlay, 1 to 3, choosing which of three clips plays. It is overwritten by
	/// each call.
	/// </summary>
	[NonSerialized]
	public static int theSFXRandomizer;	
	
	
	//------------------------------------------------------------------------------------------
	// VARIABLES EXPOSED TO THE OUTSIDE
	//------------------------------------------------------------------------------------------
	public float hitPlayVolume = 1;
	/// <summary>
	/// Volume, pitch and the three clips for DEFAULT and PUNCH hits. They are read only once, in
	/// Start, so changing them later does not reach HitPlay.
	/// </summary>
	public float hitPlayPitch = 1;
	public AudioClip audioHit1;
	public AudioClip audioHit2;
	public AudioClip audioHit3;
	
	
	public float bladeHitVolume = 1;
	public float bladeHitPitch = 1;
	public AudioClip bladeHit1;
	public AudioClip bladeHit2;
	public AudioClip bladeHit3;
	
	public float bulletHitVolume = 1;
	public float bulletHitPitch = 1;
	public AudioClip bulletHit1;
	public AudioClip bulletHit2;
	public AudioClip bulletHit3;
	
	
	//------------------------------------------------------------------------------------------
	// VARIABLES SHARED STATICALLY
	//------------------------------------------------------------------------------------------
	[NonSerialized]
	public static float staticHitPlayVolume;
	/// <summary>
	/// These statics mirror the Inspector fields above. Until Start runs they hold C# defaults: 0
	/// for volume and pitch, null for clips.
	/// </summary>
	[NonSerialized]
	public static float staticHitPlayPitch;
	
	[NonSerialized]
	public static AudioClip staticAudioHit1;
	[NonSerialized]
	public static AudioClip staticAudioHit2;
	[NonSerialized]
	public static AudioClip staticAudioHit3;
	
	
	[NonSerialized]
	public static float staticBladePlayVolume;
	[NonSerialized]
	public static float staticBladePlayPitch;	
	
	[NonSerialized]
	public static AudioClip staticAudioBladeHit1;
	[NonSerialized]
	public static AudioClip staticAudioBladeHit2;
	[NonSerialized]
	public static AudioClip staticAudioBladeHit3;
	
	[NonSerialized]
	public static float staticBulletPlayVolume;
	[NonSerialized]
	public static float staticBulletPlayPitch;	
	
	[NonSerialized]
	public static AudioClip staticAudioBulletHit1;
	[NonSerialized]
	public static AudioClip staticAudioBulletHit2;
	[NonSerialized]
	public static AudioClip staticAudioBulletHit3;
	
	/// <summary>
	/// RequireComponent keeps an AudioSource on this GameObject, so the lookup below finds one.
	/// </summary>
	public virtual void Start ()
	{
		//------------------------------------------------------------------------------------------
		// Setting SFX
		//------------------------------------------------------------------------------------------
		SFXaudio = (AudioSource)GetComponent(typeof(AudioSource));
		
		staticHitPlayVolume = hitPlayVolume;
		staticHitPlayPitch = hitPlayPitch;
		
		staticAudioHit1 = audioHit1;
		staticAudioHit2 = audioHit2;
		staticAudioHit3 = audioHit3;
		
		
		
		staticBladePlayVolume = bladeHitVolume;
		staticBladePlayPitch = bladeHitPitch;		
		
		staticAudioBladeHit1 = bladeHit1;
		staticAudioBladeHit2 = bladeHit2;
		staticAudioBladeHit3 = bladeHit3;
		
		staticBulletPlayVolume = bulletHitVolume;
		staticBulletPlayPitch = bulletHitPitch;		
		
		staticAudioBulletHit1 = bulletHit1;
		staticAudioBulletHit2 = bulletHit2;
		staticAudioBulletHit3 = bulletHit3;		

		// The statics already reference these clips, so clearing the instance fields does not
		// silence punch hits.
		if(dontFreeUpRAM == false){
			audioHit1=null;
			audioHit2=null;
			audioHit3=null;
		}
	}
	
	
	
	/// <summary>
	/// Runs every frame after Update. While Engine.pauseGame is set, any effect playing on the
	/// shared source is stopped, including one started during the pause.
	/// </summary>
	public virtual void LateUpdate ()
	{
		if(Engine.pauseGame && SFXaudio!=null && SFXaudio.isPlaying)
			SFXaudio.Stop();
	}
	
	
	
	/// <summary>
	/// With overrideAudio true, the shared source always restarts with the new hit. With false, it
	/// plays only when the source is idle, so a hit arriving mid-sound is dropped. Styles other
	/// than DEFAULT, PUNCH, BLADE and BULLET play nothing.
	/// </summary>
	public static void HitPlay (HIT_STYLE style, bool overrideAudio)
	{
		if (SFXaudio != null)
		{
			if (!overrideAudio && !SFXaudio.isPlaying || overrideAudio)
			{
				if (style == HIT_STYLE.DEFAULT || style == HIT_STYLE.PUNCH)
				{
					// Random.Range with a float maximum returns a float in [1, 3.4], and the cast
					// truncates it. So 1.0–1.99 gives 1, 2.0–2.99 gives 2 and 3.0–3.4 gives 3.
					// Clip 3 therefore plays about 0.4/2.4 of the time, roughly one hit in six,
					// against about five in twelve for each of the other two.
					theSFXRandomizer = (int)UnityEngine.Random.Range(1, 3.4f);
					if (theSFXRandomizer == 1)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioHit1;
							SFXaudio.volume = staticHitPlayVolume;
							SFXaudio.pitch = staticHitPlayPitch;
							SFXaudio.Play ();
						}
					} else if (theSFXRandomizer == 2)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioHit2;
							SFXaudio.volume = staticHitPlayVolume;
							SFXaudio.pitch = staticHitPlayPitch;
							SFXaudio.Play ();
						}
					} else
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioHit3;
							SFXaudio.volume = staticHitPlayVolume;
							SFXaudio.pitch = staticHitPlayPitch;
							SFXaudio.Play ();
						}
					}
				} else if (style == HIT_STYLE.BLADE)
				{
					theSFXRandomizer = (int)UnityEngine.Random.Range(1, 3.4f);
					// Logs the rolled index on every blade hit.
					Debug.Log ("Play Blade: " + theSFXRandomizer);
					if (theSFXRandomizer == 1)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBladeHit1;
							SFXaudio.volume = staticBladePlayVolume;
							SFXaudio.pitch = staticBladePlayPitch;
							SFXaudio.Play ();
						}
					} else if (theSFXRandomizer == 2)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBladeHit2;
							SFXaudio.volume = staticBladePlayVolume;
							SFXaudio.pitch = staticBladePlayPitch;
							SFXaudio.Play ();
						}
					} else
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBladeHit3;
							SFXaudio.volume = staticBladePlayVolume;
							SFXaudio.pitch = staticBladePlayPitch;
							SFXaudio.Play ();
						}
					}
				} else if (style == HIT_STYLE.BULLET)
				{
					// Same uneven roll as the punch branch, so the third bullet clip is the
					// rarest.
					theSFXRandomizer = (int)UnityEngine.Random.Range(1, 3.4f);
					if (theSFXRandomizer == 1)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBulletHit1;
							SFXaudio.volume = staticBulletPlayVolume;
							SFXaudio.pitch = staticBulletPlayPitch;
							SFXaudio.Play ();
						}
					} else if (theSFXRandomizer == 2)
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBulletHit2;
							SFXaudio.volume = staticBulletPlayVolume;
							SFXaudio.pitch = staticBulletPlayPitch;
							SFXaudio.Play ();
						}
					} else
					{
						if (SFXaudio != null)
						{
							SFXaudio.clip = staticAudioBulletHit3;
							SFXaudio.volume = staticBulletPlayVolume;
							SFXaudio.pitch = staticBulletPlayPitch;
							SFXaudio.Play ();
						}
					}					
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Plays any clip at pitch 1 on the shared source, cutting off the current effect. A null clip
	/// is ignored.
	/// </summary>
	public static void playSound(AudioClip theSound, float theVolume){
		if(theSound!=null){
			SFXaudio.clip = theSound;
			SFXaudio.volume = theVolume;
			SFXaudio.pitch = 1;
			SFXaudio.Play();
		}
	}
	//	Play a sound with custom settings
	public static void LoadAndPlaySound(string theSound, float theVolume, float thePitch){
	    // Resources.Load looks the clip up by path under a Resources folder on every call. The
	    // cast result is assigned and played straight away with the given volume and pitch.
	    SFXaudio.clip = (AudioClip)Resources.Load(theSound);
		SFXaudio.volume = theVolume;
		SFXaudio.pitch = thePitch;
		SFXaudio.Play();
	}
}
