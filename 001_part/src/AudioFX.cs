/*
 * Plays one-shot effects on ten AudioSources found by name in the scene, plus a separate boss
 * channel. It hands the ten channels out in a fixed rotation, so a new sound rarely cuts off one
 * that is still playing. Awake publishes the instance as com and Start fills the static channels,
 * so the static Play, BossPlay and HitPlay calls work only after both have run; every volume is
 * scaled by com.masterAudioVolume. HitPlay picks one of three clip variants from the hit-style
 * groups and adds a small random pitch offset. If any of the ten channels is missing, the object
 * destroys itself and Start does not set channelFree, so Play and HitPlay then do nothing.
 */
using UnityEngine;

//It handles a set of audio channels (AudioSource components of child gameObjects), takes the next one in turn and plays
//a sound on it. This way youll get a lot less cutoffs of short sounds with audio.Play().
//If the channels were not set up, it does not play the sound.
//Best used from a global AudioFX.Play(clip, volume, pitch, position); call
//DO NOT MOVE, rename or delete this script, or anything else with the word AudioFX o_O

public class AudioFX : MonoBehaviour {

 /// <summary>
 /// Set in Awake; the static play methods read masterAudioVolume from it.
 /// </summary>
 public static AudioFX com;
 public static AudioSource channel1;
 public static AudioSource channel2;
 public static AudioSource channel3;
 public static AudioSource channel4;
 public static AudioSource channel5;
 public static AudioSource channel6;
 public static AudioSource channel7;
 public static AudioSource channel8; 
 public static AudioSource channel9;
 public static AudioSource channel10;
 public static AudioSource channelBoss;
 /// <summary>
 /// Channel the next Play or HitPlay uses; NextAudioSource advances it after each use.
 /// </summary>
 private static AudioSource channelFree;
 /// <summary>
 /// Copy of debug for the static methods; forced false outside the editor.
 /// </summary>
 public static bool staticdebug;
 
 /// <summary>
 /// Multiplier on every volume given to Play, BossPlay and HitPlay, so 0.5 halves them all.
 /// </summary>
 public float masterAudioVolume = 1f;
 
 /// <summary>
 /// Last variant index (1 to 3) HitPlay chose; static, so it is shared by all calls.
 /// </summary>
 public static int theSFXRandomizer;
 public static float thePitchRandomizer;
 public bool debug;
 
 public AudioClip[] cachedClips;
 
 public AudioEffectGroups audioGroups;
 /// <summary>
 /// Filled from audioGroups in Start, so static HitPlay can reach the groups without an instance.
 /// </summary>
 public static AudioEffectGroups groups;
 
 //methods
 
 public void Awake(){
 	com = this;
 }
  
 public void Start () {
	groups = audioGroups;
	
		// Lookups use exact GameObject names across the scene; renamed or inactive objects leave
		// the channel null.
		channel1 =  FindChannel("AFX Channel 1");
		channel2 =  FindChannel("AFX Channel 2");
		channel3 =  FindChannel("AFX Channel 3");
		channel4 =  FindChannel("AFX Channel 4");
		channel5 =  FindChannel("AFX Channel 5");
		channel6 =  FindChannel("AFX Channel 6");
		channel7 =  FindChannel("AFX Channel 7");
		channel8 =  FindChannel("AFX Channel 8");
		channel9 =  FindChannel("AFX Channel 9");
		channel10 =  FindChannel("AFX Channel 10");
		
		// The boss channel is optional: the check below ignores it, and BossPlay just skips when
		// it is null.
		channelBoss =  FindChannel("AFX Channel Boss");
		
		
		if(!Application.isEditor)	
			debug = false;
		
		staticdebug = debug;
		
		// The rotation starts at channel1 only when all ten channels exist.
		if(channel1 == null || channel2 == null || channel3 == null || channel4 == null || channel5 == null || channel6 == null || channel7 == null || channel8 == null || channel9 == null || channel10 == null){
			print("AudioFX.js - Destroying AudioFX Object because one or more audio channels were not found.");
			Destroy(gameObject);		
		}
		else{
			channelFree = channel1;
		}
 }
 
 /// <summary>
 /// Returns the AudioSource on the named active scene object, or null when no such object exists or
 /// it has no AudioSource; EnemySpeech uses it too.
 /// </summary>
 public static AudioSource FindChannel(string channelName){
		GameObject channelObject = GameObject.Find(channelName);
		if(channelObject == null)
			return null;
		return (AudioSource)channelObject.GetComponent(typeof(AudioSource));
 }
 
 /// <summary>
 /// Steps 1, 2 … 10, then back to 1, whether or not the channel is still playing. The 11th sound in
 /// a row reuses channel1 and cuts it off only if its clip has not finished. If channelFree matches
 /// none of them, it is left unchanged.
 /// </summary>
 public static void NextAudioSource(){

		if(channelFree == channel1){
			channelFree = channel2;
		}
		else if(channelFree == channel2){
			channelFree = channel3;
		}
		else if(channelFree == channel3){
			channelFree = channel4;
		}			
		else if(channelFree == channel4){
			channelFree = channel5;
		}
		else if(channelFree == channel5){
			channelFree = channel6;				
		}
		else if(channelFree == channel6){
			channelFree = channel7;
		}
		else if(channelFree == channel7){
			channelFree = channel8;
		}
		else if(channelFree == channel8){
			channelFree = channel9;
		}
		else if(channelFree == channel9){
			channelFree = channel10;
		}
		else if(channelFree == channel10){
			channelFree = channel1;
		}
 
 }
 

 
 
 /// <summary>
 /// Moves the current channel to pos so the sound comes from there, then plays with volume scaled
 /// by masterAudioVolume and advances. A null clip plays nothing and leaves the rotation where it
 /// is.
 /// </summary>
 public static void Play(AudioClip theClip, float theVolume, float thePitch, Vector3 pos) {
 

  
 		if(channelFree != null){
			if(theClip != null){
				channelFree.transform.position = pos;
			 	channelFree.clip = theClip;
			 	channelFree.volume = theVolume*com.masterAudioVolume;
			 	channelFree.pitch = thePitch;
			 	channelFree.Play();
			 	NextAudioSource();
			}
		}
		
		else{
			if(staticdebug)
				print ("AudioFX.js couldnt play sound because no audio channels are free");		

				
		}
}   
 
 
 
 
 /// <summary>
 /// Always uses the single boss channel, so a new boss clip replaces one still playing; the
 /// rotation is not touched.
 /// </summary>
 public static void BossPlay(AudioClip theClip, float theVolume, float thePitch, Vector3 pos) {
 

  
 		if(channelBoss != null){
			if(theClip != null){
				channelBoss.transform.position = pos;
			 	channelBoss.clip = theClip;
			 	channelBoss.volume = theVolume*com.masterAudioVolume;
			 	channelBoss.pitch = thePitch;
			 	channelBoss.Play();
			}
		}
		
			else{
			if(staticdebug)
				print ("AudioFX.js couldnt play Boss clip because the 'Boss Channel' hasn't been setup.");			

		
		}
}   

 
 
 
/// <summary>
/// Plays clip1, clip2 or clip3 from the group matching style on the current channel, with the group
/// volume times masterAudioVolume and the group pitch plus a random offset.
/// </summary>
public static void HitPlay(HIT_STYLE style, Vector3 pos) {
 

  
 		if(channelFree != null){
			// Integer Random.Range excludes the max, so this is 1, 2 or 3 with equal odds; the
			// clamp keeps it there.
			theSFXRandomizer = Mathf.Clamp(Random.Range(1,4),1,3);
 			// Random.value is 0 to 1, so the offset runs from -0.1 to 0; for example 0.5 gives
 			// -0.05, so hits sound at or slightly below the group pitch.
 			thePitchRandomizer = (Random.value/10)-0.1f;
			

			// DEFAULT shares the punch sounds.
			if(style == HIT_STYLE.DEFAULT || style == HIT_STYLE.PUNCH){
			 	if(theSFXRandomizer == 1){
			 		channelFree.clip = groups.punch.clip1;
					channelFree.volume = groups.punch.volume*com.masterAudioVolume;
					channelFree.pitch = groups.punch.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}
			 	else if(theSFXRandomizer == 2){
					channelFree.clip = groups.punch.clip2;
					channelFree.volume = groups.punch.volume*com.masterAudioVolume;
					channelFree.pitch = groups.punch.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else{
					channelFree.clip = groups.punch.clip3;
					channelFree.volume = groups.punch.volume*com.masterAudioVolume;
					channelFree.pitch = groups.punch.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}					
			}
			
			else if(style == HIT_STYLE.BLUNT){
			 	if(theSFXRandomizer == 1){
			 		channelFree.clip = groups.blunt.clip1;
					channelFree.volume = groups.blunt.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blunt.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}
			 	else if(theSFXRandomizer == 2){
					channelFree.clip = groups.blunt.clip2;
					channelFree.volume = groups.blunt.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blunt.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else{
					channelFree.clip = groups.blunt.clip3;
					channelFree.volume = groups.blunt.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blunt.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}					
			}
			
			else if(style == HIT_STYLE.BLADE){
				// Blade rerolls with a float truncated to int: 1.0–2.0 gives 1, 2.0–3.0 gives 2,
				// 3.0–3.4 gives 3. The third clip therefore comes up about one time in six (0.4 of
				// 2.4).
				theSFXRandomizer = (int)Random.Range(1f,3.4f); 
				if(theSFXRandomizer == 1){
					channelFree.clip = groups.blade.clip1;
					channelFree.volume = groups.blade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else if(theSFXRandomizer == 2){
					channelFree.clip = groups.blade.clip2;
					channelFree.volume = groups.blade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else{
					channelFree.clip = groups.blade.clip3;
					channelFree.volume = groups.blade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.blade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
			}
			
			
			else if(style == HIT_STYLE.HEAVY_BLADE){
				// Same weighting as the blade branch.
				theSFXRandomizer = (int)Random.Range(1f,3.4f); 
				if(theSFXRandomizer == 1){
					channelFree.clip = groups.heavyBlade.clip1;
					channelFree.volume = groups.heavyBlade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.heavyBlade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else if(theSFXRandomizer == 2){
					channelFree.clip = groups.heavyBlade.clip2;
					channelFree.volume = groups.heavyBlade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.heavyBlade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else{
					channelFree.clip = groups.heavyBlade.clip3;
					channelFree.volume = groups.heavyBlade.volume*com.masterAudioVolume;
					channelFree.pitch = groups.heavyBlade.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
			}
			
			
			else if(style == HIT_STYLE.BULLET){
			 	if(theSFXRandomizer == 1){
			 		channelFree.clip = groups.bullet.clip1;
					channelFree.volume = groups.bullet.volume*com.masterAudioVolume;
					channelFree.pitch = groups.bullet.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}
			 	else if(theSFXRandomizer == 2){
					channelFree.clip = groups.bullet.clip2;
					channelFree.volume = groups.bullet.volume*com.masterAudioVolume;
					channelFree.pitch = groups.bullet.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
				}
				else{
					channelFree.clip = groups.bullet.clip3;
					channelFree.volume = groups.bullet.volume*com.masterAudioVolume;
					channelFree.pitch = groups.bullet.pitch + thePitchRandomizer;
					channelFree.transform.position = pos;
					channelFree.Play();
			 	}					
			}
			
			 	// Advances even when style matched no branch and nothing was played.
			 	NextAudioSource();
		}
}      
 
 
 
}
