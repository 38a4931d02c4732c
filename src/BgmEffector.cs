using UnityEngine;

// The music player on the BgmEffector object (with an AudioSource).
public class BgmEffector : MonoBehaviour {
	protected static BgmEffector instance;
	protected static bool is_mute;

	public static bool isMute {
		get { return is_mute; }
		set {
			is_mute = value;
			if (source != null) source.mute = value;
		}
	}

	static AudioSource source {
		get { return instance != null ? instance.audio : null; }
	}

	public void Awake() {
		instance = this;
		if (audio != null) audio.mute = is_mute;
	}

	// Sets the music volume, and back to 1 after duration seconds.
	public static void SetVolume(float volume, float duration) {
		if (source == null) return;
		source.volume = volume;
		instance.CancelInvoke();
		instance.Invoke("restore_volume", duration);
	}

	public void restore_volume() {
		audio.volume = 1f;
	}
}
