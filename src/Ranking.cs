/*
 * Calls the inherited PresentRanking when this widget is clicked.
 */
using UnityEngine;

[System.Serializable]
public class Ranking : MenuMonoBehaviour {
	public void OnClick() {
		PresentRanking();
	}
}
