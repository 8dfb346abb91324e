/*
 * When this body hits something on layer 9 or 21 while moving faster than 0.25 units per second,
 * it plays a random clip from clips at the body's position. If the engine option for rigidbody
 * corpses is off, Start removes the AudioSource and this component instead.
 */
using System;
using UnityEngine;

[Serializable]
public class RigidbodyAudioCollider : MonoBehaviour
{
	public AudioClip[] clips;
	public float pitch = 1f;
	public float volume = 1f;
	/// <summary>
	/// When set, the component and its AudioSource stay even with rigidbody corpses turned off.
	/// </summary>
	public bool dontDestroyThisBecauseOfEngineOptions;
	
	//------------------------------------------------------------------------------------
	// Start it up
	//------------------------------------------------------------------------------------
	public virtual void Start ()
	{
		// If rigidbody corpses are turned off in the engine options, then delete the audio source and this component
		if(Engine.options.rigidbodyCorpses == false && !dontDestroyThisBecauseOfEngineOptions){
			if(gameObject.audio)
				Destroy((AudioSource)gameObject.GetComponent(typeof(AudioSource)));
			Destroy(this);
		}
	}
	
	//------------------------------------------------------------------------------------
	// Collision detect
	//------------------------------------------------------------------------------------
	public virtual void OnCollisionEnter (Collision collision)
	{
		// Only react to collisions with layers 9 and 21
		if (collision.gameObject.layer == 9 || collision.gameObject.layer == 21)
		{
			if(rigidbody.velocity != null){
				
				// If the velocity is over 0.25f play, lets get a clip to play and play it!
				if (rigidbody.velocity.magnitude > 0.25f && clips.Length > 0)
				{
					// Random.Range with ints excludes the maximum, so with 3 clips it returns 0, 1
					// or 2; the clamp keeps the index in range.
					AudioClip clipToPlay = clips[Mathf.Clamp(UnityEngine.Random.Range(0, clips.Length), 0, clips.Length - 1)];
					AudioFX.Play(clipToPlay, volume, pitch, transform.position);
				}
			}
		}
	}
}
