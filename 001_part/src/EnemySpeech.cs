/*
 * Plays enemy voice lines loaded from Resources by name on three named AudioSources, choosing one
 * that is not currently playing so lines overlap instead of cutting off, plus an optional boss
 * channel. Start looks up the channels and sets the static isActive. FixedUpdate rescans for an
 * idle channel every fifteenth frame, and Play rescans right after each use. Taunt raises the
 * static isTaunting flag for a given time.
 */
using System.Collections;
using UnityEngine;

//It handles a set of audio channels (AudioSource components of child gameObjects), finds the next free one and plays
//a sound on it (by dynamically loading it from Resources by its name). This way youll get a lot less cutoffs of short sounds with audio.Play().
//If it cant find a free channel, it does not play the sound.

public class EnemySpeech : MonoBehaviour {

public static EnemySpeech com;
public static bool isActive;
public static AudioSource channel1;
public static AudioSource channel2;
public static AudioSource channel3;
public static AudioSource channelBoss;
private static AudioSource channelFree;
public static bool staticdebug; 
public bool debug;

private bool debugIsActive;
private AudioSource debugChannel1;
private AudioSource debugChannel2;
private AudioSource debugChannel3;
private AudioSource debugChannelBoss;
private AudioSource debugChannelFree;

public static bool isTaunting;

/// <summary>
/// Calls while a taunt is running are ignored rather than extending it.
/// </summary>
public void Taunt(float duration){
	if(!isTaunting){
		StopCoroutine("TauntCoroutine");
		StartCoroutine(TauntCoroutine(duration));
	}
	
	
}

public IEnumerator TauntCoroutine(float duration){
	isTaunting = true;
	yield return new WaitForSeconds(duration);
	isTaunting = false;


}

 public void Awake(){
 	com = this;
 }
 
 public void Start () {
		isTaunting = false;
 		
	 		channel1 =  AudioFX.FindChannel("ES Channel 1");		
			channel2 =  AudioFX.FindChannel("ES Channel 2");
			channel3 =  AudioFX.FindChannel("ES Channel 3");
			// The boss channel is optional; only the three regular channels decide whether the
			// component stays active.
			if(GameObject.Find("ES Channel Boss")!=null)
			channelBoss =  (AudioSource)GameObject.Find("ES Channel Boss").GetComponent(typeof(AudioSource));
		
		// Private copies of the statics are filled only in the editor.
		if(Application.isEditor){
			debugChannel1 = channel1;
			debugChannel2 = channel2;
			debugChannel3 = channel3;
			debugChannelBoss = channelBoss;
		}
		else
			debug = false;
			
		staticdebug = debug;
	

		isActive = true;
		if(channel1 == null || channel2 == null || channel3 == null){
			isActive = false;
			print("ENEMYSPEECH.js - Destroying EnemySpeech Object because one or more audio channels were not found.");
			Destroy(gameObject);		
		}
		
		if(Application.isEditor)
			debugIsActive = isActive;
 }
 
 public void FixedUpdate(){

	// Every 15th frame, picks the first idle channel in order 1, 2, 3, or null when all three are
	// busy. Until the first such frame channelFree is null, so Play skips lines right after Start.
	if(Time.frameCount % 15==0){
		
		if(channel1 != null &&channel1.isPlaying==false){
			channelFree = channel1;
		}
		else if(channel2 != null && channel2.isPlaying==false){
			channelFree = channel2;
		}
		else if(channel3 != null && channel3.isPlaying==false){
			channelFree = channel3;
		}
		else
			channelFree = null; 
			
			
		if(Application.isEditor)
			debugChannelFree = channelFree;    
	}
 }

 
 
 public static void Play(string theSound, float theVolume, float thePitch) {
 
		if(isActive){
 			if(channelFree != null){
				
				// The string is a Resources path; an unknown name gives null and nothing plays,
				// but the free channel is still rescanned.
				AudioClip theClip = (AudioClip)Resources.Load(theSound);
				
				if(theClip != null){
				 	channelFree.clip = theClip;
				 	channelFree.volume = theVolume;
				 	channelFree.pitch = thePitch;
				 	channelFree.Play();
				}
				
				// Rescans at once because the channel just started is now playing; otherwise the
				// next call would restart that same line until FixedUpdate scans again.
				if(!channel1.isPlaying){
					channelFree = channel1;
				}
				else if(!channel2.isPlaying){
					channelFree = channel2;
				}
				else if(!channel3.isPlaying)
					channelFree = channel3;
				else
					channelFree = null;   
			}
			
			else{
				if(staticdebug)
				print ("EnemySpeech.js couldnt play sound because no audio channels are free");	
			}
		}	
}   	 
 
 
 
 
 public static void BossPlay(string theSound, float theVolume, float thePitch) {
 		if(isActive){
  
 		if(channelBoss != null){
				
				AudioClip theClip = (AudioClip)Resources.Load(theSound);
				
				if(theClip != null){
				 	channelBoss.clip = theClip;
				 	channelBoss.volume = theVolume;
				 	channelBoss.pitch = thePitch;
				 	channelBoss.Play();
				}
	}

		else{
			if(staticdebug)
			print ("EnemySpeech.js couldnt play Boss clip because the 'Boss Channel' hasn't been setup.");			

		
		}
	}
}   	 
 
 
 

}
