/*
 * Keeps four music AudioSources (idle, battle, dialog, custom) and, every frame, picks one as
 * currentMusic from the enemy count and two flags. It fades every other source down and stops it,
 * then starts the chosen one and fades it up to musicVolume. Awake fills any source without a clip
 * from its Resources path and scales musicVolume by the saved music setting. Update does nothing
 * until one second of game time has passed. Other code switches to the custom track through the
 * static ToggleCustomMusic, which finds this component by its GameObject name.
 */
using System;
using UnityEngine;

/*
 	Small IDleSoundtrack Manager, Play combat and peaceful soundtracks. Can fade between songs.
*/
 
[Serializable]
public class OldSoundTrack : MonoBehaviour
{		
	/// <summary>
	/// SetFlags reassigns this every frame, so setting it from outside has no lasting effect.
	/// </summary>
	public AudioSource currentMusic;
	private string _;
	
	//------------------------------------------------------------------------------------
	// Track listings
	//------------------------------------------------------------------------------------
	public AudioSource idleMusic;
	public AudioSource battleMusic;
	public AudioSource dialogMusic;
	public AudioSource customMusic;

	//------------------------------------------------------------------------------------
	// Track clips (path)
	//------------------------------------------------------------------------------------	
	public string idleMusicPath = "Audio/Music/<filename>";
	public string battleMusicPath = "Audio/Music/<filename>";
	public string dialogMusicPath = "Audio/Music/<filename>";
	public string customMusicPath = "Audio/Music/<filename>";

	//------------------------------------------------------------------------------------
	// Faders, offsets and other variables
	//------------------------------------------------------------------------------------	
	private float fader;
	/// <summary>
	/// A fading-out track is stopped once its volume falls to one frame's step plus this margin.
	/// </summary>
	private float faderOffset = 0.1f;
	/// <summary>
	/// Target volume for the chosen track, scaled once in Awake by the saved setting.
	/// </summary>
	public float musicVolume = 0.6f;
	/// <summary>
	/// Seconds a full 0-to-1 volume change would take; each frame moves volume by Time.deltaTime /
	/// fadeTime.
	/// </summary>
	public float fadeTime = 3;
	public bool forceCustomMusic;
	private bool inBattle;
	private bool inDialog;
	public bool debugLegacyMode;
	private bool iPhoneLegacyMode;
	public bool destroyInIDE;

	//------------------------------------------------------------------------------------
	// Awake (setup settings if not found)
	//------------------------------------------------------------------------------------
	public virtual void Awake ()
	{
		// The saved value multiplies the Inspector default, e.g. 0.6 × 0.5 gives 0.3. It is read
		// only here, so later changes to the setting apply after the object is recreated.
		if(PlayerPrefs.HasKey("SETTINGS_MUSIC"))
			musicVolume *= PlayerPrefs.GetFloat("SETTINGS_MUSIC");
		
		// A clip set in the Inspector wins; the path is loaded only when the source is empty.
		if(idleMusic.clip==null)
			idleMusic.clip = (AudioClip)Resources.Load(idleMusicPath);
		
		if(battleMusic.clip==null)
			battleMusic.clip = (AudioClip)Resources.Load(battleMusicPath);
		
		if(dialogMusic.clip==null)
			dialogMusic.clip = (AudioClip)Resources.Load(dialogMusicPath);

		if(customMusic.clip==null)
			customMusic.clip = (AudioClip)Resources.Load(customMusicPath);		
		
		// With destroyInIDE on, the manager removes itself when running in the editor, so no music
		// plays there.
		if (destroyInIDE && Application.isEditor)
			Destroy (gameObject);

	}

	//------------------------------------------------------------------------------------
	// Start (set variables)
	//------------------------------------------------------------------------------------	
	public virtual void Start ()
	{
		_ = string.Empty;
	}

	//------------------------------------------------------------------------------------
	// SetFlags (Battle or Idle?)
	//------------------------------------------------------------------------------------		
	public virtual void SetFlags ()
	{
		// If there are enemies in the scene, then we are in a battle. If we are in a battle, then the currentMusic is the battleMusic
		if (Actors.enemies.Length > 0)
		{
			inBattle = true;
		} else
		{
			inBattle = false;
		}
		inDialog = !DialogUI.ended;

		// Later assignments overwrite earlier ones, so priority runs custom, then dialog, then
		// battle, then idle. For example, forceCustomMusic wins even while enemies exist.
		if(!forceCustomMusic && !inBattle && !inDialog){
			currentMusic = idleMusic;
		}else if (inBattle)
			currentMusic = battleMusic;
		if(inDialog) currentMusic = dialogMusic;
		if(forceCustomMusic) currentMusic = customMusic;
	}

	//------------------------------------------------------------------------------------
	// Update - main expression block
	//------------------------------------------------------------------------------------	
	public virtual void Update ()
	{
		// Skips the first second of game time, so no track starts or fades before then.
		if (Time.time <= 1){
			return;
		}
	   
		SetFlags (  );
		
		// Per-frame volume step. With fadeTime 3 the volume moves one third per second, about
		// 0.0056 per frame at 60 fps, so dropping from 0.6 to the stop level takes about 1.5 s.
		fader = Time.deltaTime / fadeTime;

		if (currentMusic != idleMusic && idleMusic.volume > 0)
		{
			if (idleMusic.volume > fader + faderOffset)
			{
				idleMusic.volume = idleMusic.volume - fader;
			} else
			{
				// The stopped track is left at 0.0002 rather than 0. This block therefore still
				// runs each frame and keeps the track stopped at that level.
				idleMusic.volume = 0.0002f;
				idleMusic.Stop ();
			}
		}
		if (currentMusic != battleMusic && battleMusic.volume > 0)
		{
			if (battleMusic.volume > fader + faderOffset)
			{
				battleMusic.volume = battleMusic.volume - fader;
			} else
			{
				battleMusic.volume = 0.0002f;
				battleMusic.Stop ();
			}
		}
		if (currentMusic != dialogMusic && dialogMusic.volume > 0)
		{
			if (dialogMusic.volume > fader + faderOffset)
			{
				dialogMusic.volume = dialogMusic.volume - fader;
			} else
			{
				dialogMusic.volume = 0.0002f;
				dialogMusic.Stop ();
			}
		}
		if (currentMusic != customMusic && customMusic.volume > 0)
		{
			if (customMusic.volume > fader + faderOffset)
			{
				customMusic.volume = customMusic.volume - fader;
			} else
			{
				customMusic.volume = 0.0002f;
				customMusic.Stop ();
			}
		}
		
		

		
		// A newly chosen track starts near silent and is raised by the block below.
		if (currentMusic.isPlaying == false)
		{
			currentMusic.volume = 0.0002f;
			currentMusic.Play ();
		}
		
		
		
		
		// Raised by one step per frame until it reaches musicVolume; the last step can pass the
		// target by up to one fader.
		if (currentMusic.isPlaying && currentMusic.volume< musicVolume)
		{
			currentMusic.volume = currentMusic.volume + fader;
		}
	}

	//------------------------------------------------------------------------------------
	// ToggleCustomMusic (force custom music on or off)
	//------------------------------------------------------------------------------------		
	public static void ToggleCustomMusic (bool theToggle)
	{
		// Does nothing when no GameObject named SoundTrack Manager exists or it lacks this
		// component. The Find is repeated for each check.
		if (GameObject.Find ("SoundTrack Manager") != null && (OldSoundTrack)GameObject.Find ("SoundTrack Manager").GetComponent (typeof(OldSoundTrack)) != null)
		{
			OldSoundTrack soundManager = (OldSoundTrack)GameObject.Find ("SoundTrack Manager").GetComponent (typeof(OldSoundTrack));
			soundManager.forceCustomMusic = theToggle;
		}
	}
}
