/*
 * Volume, pitch and three alternative clips for one kind of hit sound.
 */
using UnityEngine;

[System.Serializable]
public class AudioEffectSetup {
	public float volume = 1;
	public float pitch = 1;
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
}
