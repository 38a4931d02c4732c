// Stand-in for UnityEngine.AudioSource (the sound device, which does not run here): prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool mute;
		public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			if (mute || clip == null) return;
			Console.WriteLine("sound " + clip.name);
			played.Add(clip);
		}
	}
}
