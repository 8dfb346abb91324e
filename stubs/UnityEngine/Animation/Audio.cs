// Stand-in for the Unity engine: AudioClip (a length, no samples), AudioSource (plays a clip for its length in real time,
// silently) and AudioListener.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0f;
		/// <summary>
		/// The stream flag is ignored; in Unity it makes a streamed clip, but no clip in this stub
		/// holds sample data.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> all = new List<AudioSource>();
		bool playing;
		float oneShot;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying => playing || oneShot > 0f;

		[ModuleInitializer]
		internal static void Init()
		{
			EngineEvents.AfterUpdate += () => { foreach (var a in all.ToArray()) a.Tick(Driver.step); };
			EngineEvents.Reset += all.Clear;
		}
		internal override void OnAddedInternal() => all.Add(this);
		internal override void OnDestroyInternal() => all.Remove(this);

		public void Play() { time = 0f; playing = clip != null; }
		public void PlayOneShot(AudioClip clip) { if (clip != null) oneShot = Math.Max(oneShot, clip.length); }
		/// <summary>
		/// volumeScale is ignored here, while Unity scales the one-shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);
		public void Stop() { playing = false; time = 0f; oneShot = 0f; }

		// Sound runs in real time at its pitch; a disabled or inactive source stops.
		void Tick(float dt)
		{
			if (!isPlaying) return;
			if (!enabled || destroyed || !gameObject.activeCached || clip == null && playing) { Stop(); return; }
			float d = dt * Math.Abs(pitch);
			oneShot -= d;
			if (!playing) return;
			time += d;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length; else { playing = false; time = 0f; }
		}
	}
}
