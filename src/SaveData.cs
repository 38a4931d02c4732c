using System;
using Boo.Lang;
using UnityEngine;

// The persistent save, kept in PlayerPrefs.
public static class SaveData {
	public static Hash playerData {
		get { return Utils.Deserialize(PlayerPrefs.GetString("playerData")) as Hash ?? new Hash(); }
		set {
			PlayerPrefs.SetString("playerData", Utils.Serialize(value));
			PlayerPrefs.Save();
		}
	}

	public static int version {
		get { return PlayerPrefs.GetInt("version"); }
		set { PlayerPrefs.SetInt("version", value); }
	}

	// Index into ServerConnection.servers; 0 ("mint") unless set.
	public static int server_name_index {
		get { return PlayerPrefs.GetInt("server_name_index"); }
		set { PlayerPrefs.SetInt("server_name_index", value); }
	}

	// Made on first use and kept.
	public static string userLogin {
		get {
			if (!PlayerPrefs.HasKey("userLogin")) {
				PlayerPrefs.SetString("userLogin", Guid.NewGuid().ToString("N"));
				PlayerPrefs.Save();
			}
			return PlayerPrefs.GetString("userLogin");
		}
	}
}
