/*
 * Audio settings for an NPC: a source, a pitch and clip sets.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC_Audio
{
	public AudioSource battleAudio;
	public float pitch = 1f;
	public AudioClip[] hit = new AudioClip[0];
	public AudioClip[] die = new AudioClip[0];
}
