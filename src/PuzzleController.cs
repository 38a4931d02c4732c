using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PuzzleController : MonoBehaviour {
	/// <summary>
	/// Hands each queued event to the menu as a message named after its "name" (Header.MonsterNew,
	/// MonsterHeal, ...). Events wait in the queue while there is no menu.
	/// </summary>
	public void Update() {
		GameObject menu = GameObject.Find("Menu");
		if (menu == null) return;
		Hash e;
		while ((e = PuzzleEvent.Shift()) != null) {
			menu.BroadcastMessage(e["name"] as string, e, SendMessageOptions.DontRequireReceiver);
		}
	}
}
