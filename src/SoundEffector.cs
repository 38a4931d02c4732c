/*
 * Loads every AudioClip under Resources "sound/voices" into a name-keyed table on Awake, and plays
 * clips as one-shots on this object's AudioSource. Static calls go through the last-awakened
 * instance, a global mute flag gates playback, and some clip names also call
 * BgmEffector.SetVolume.
 */
using System;
using UnityEngine;
using FiveRocks;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SoundEffector : MonoBehaviour
{
	[NonSerialized]
	protected static SoundEffector instance;

	[NonSerialized]
	protected static bool is_mute;

	[NonSerialized]
	protected static Hash silent_times = new Hash {
		{"tbox_open", 3f},
		{"p_tap_turn_zero", 3f},
		{"god_slot_in", 3f},
		{"god_decline", 3f},
		{"g_skill_use", 1.8f},
	};

	#region Field
	protected Hash hash;

	#endregion

	public static bool isMute {
		get { return is_mute; }
		set { is_mute = value; }
	}

	#region Unity-MonoBehaviour Method
	public void Awake()
	{
		var self = this;
		// The static Play and IsPlaying calls need Awake to have run first.
		instance = this;

		self.init();
	}
	#endregion

	#region MonoBehaviour Method
	public void init()
	{
		hash = new Hash();

		var clip = Resources.LoadAll("sound/voices", typeof(AudioClip));
		for (int i = 0, em = clip.Length; i < em; ++i) {
			// A later clip with the same name replaces an earlier one.
			hash[clip[i].name] = clip[i];
		}
	}

	public static void Play(string name)
	{
		if (!is_mute) {
			if (silent_times.ContainsKey(name)) {
				// For "g_skill_use", this passes 0.5 and 1.8 to SetVolume.
				float silent_t = RuntimeServices.UnboxSingle( silent_times[name] );
				BgmEffector.SetVolume(0.5f, silent_t);
			}
			instance.play(name);
		}
	}

	/// <summary>
	/// Unlike Play(name), this overload never calls BgmEffector.
	/// </summary>
	public static void Play(string name, float volumeScale)
	{
		if (!is_mute) {
			instance.play(name, volumeScale);
		}
	}

	public void play(string name)
	{
		audio.PlayOneShot((AudioClip)RuntimeServices.Coerce(hash[name], typeof(AudioClip)));
	}

	public void play(string name, float volumeScale)
	{
		audio.PlayOneShot((AudioClip)RuntimeServices.Coerce(hash[name], typeof(AudioClip)), volumeScale);
	}


	public static bool IsPlaying()
	{
		return instance.is_playing();
	}

	public bool is_playing()
	{
		return audio.isPlaying;
	}
	#endregion
}
