using UnityEngine;
using CompilerGenerated;

/// <summary>
/// The game's start component: it sets up the server connection and the menu, then loads the
/// master, its texts and the player.
/// </summary>
[System.Serializable]
public class App : MonoBehaviour {
	public static string clientVersion {
		get { return "1.2.0"; }
	}

	public void Start() {
		new GameObject("ServerConnection").AddComponent<ServerConnection>();
		GameObject menu = (GameObject)Instantiate(Resources.Load("menu/prefab/Menu"));
		menu.name = "Menu";
		Player.InitPlatformStatus();
		MenuMonoBehaviour.API().GetMaster(new ai(master_loaded));
	}

	public void master_loaded(ServerConnection.StatusCode status) {
		if (status != ServerConnection.StatusCode.Ok) {
			MenuMonoBehaviour.APIDefaultErrorHandler(status);
			return;
		}
		load_texts(Player.currentLanguage);
	}

	// A language without texts falls back to English.
	public void load_texts(string lang) {
		MenuMonoBehaviour.API().GetMasterTexts(lang, (ServerConnection.StatusCode status) => {
			if (status == ServerConnection.StatusCode.Ok) {
				Player.Load();
			} else if (lang != "en") {
				load_texts("en");
			} else {
				MenuMonoBehaviour.APIDefaultErrorHandler(status);
			}
		});
	}
}
