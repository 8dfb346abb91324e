/*
 * Plays the clips in order on the attached AudioSource, starting the next one only once the
 * current one has finished, checked on a repeating timer. The volume fades down while a dialog,
 * mini-dialog audio or a tutorial popup is active, and back up to maxVolume otherwise.
 */
using System.Collections;
using UnityEngine;

public class AudioAnnouncements : MonoBehaviour {

	public AudioClip[] clips;
	public int currentClip;
	
	public float updateFrequency = 1.0f;
	public bool loopWhenDone = true;
	public bool destroyWhenDone;
	
	public float maxVolume = 1;
	
	public void Start(){
		if(audio != null)
			InvokeRepeating("DoAudioAnnouncements", 0.1f, updateFrequency);
		StartCoroutine(FadeIn());
		
	}
	
	public void FixedUpdate () {
		if(!DialogUI.ended || MiniDialogUI.playingAudio == true || TutorialPopup.current != null){
			audio.volume = Mathf.MoveTowards(audio.volume, 0, Time.deltaTime);
		}
		else
			audio.volume = Mathf.MoveTowards(audio.volume, maxVolume, Time.deltaTime);
	}
	
	public IEnumerator FadeIn(){
		if(audio != null){
			audio.volume = 0;
			yield return null;
			while(audio.volume < maxVolume && DialogUI.ended){
		
				audio.volume = audio.volume + (Time.deltaTime * 0.5f);
				yield return null;			
			}
			
			audio.volume = maxVolume;
		}
	}
	
	
	public void DoAudioAnnouncements () {
		if(audio != null && clips.Length>0 && audio.isPlaying == false){
			if(currentClip < clips.Length && clips[currentClip] != null){
					audio.clip = clips[currentClip];
					audio.Play();
			}
			
			currentClip += 1;
			
			// With three clips, after clip 2 plays currentClip becomes 3. It wraps to 0 if
			// looping; otherwise the object is destroyed, or the index keeps growing and nothing
			// more plays.
			if(currentClip > clips.Length-1){
				if(loopWhenDone==true)
					currentClip=0;
				else if(destroyWhenDone == true)
					Destroy(gameObject);
			
			}
		}
	}
}
