/*
 * Presents the unit list overlay when this menu object is clicked.
 */
using UnityEngine;

[System.Serializable]
public class Gods : MenuMonoBehaviour {
	public void OnClick() {
		MenuMonoBehaviour.PresentOverlay<UnitListOverlay>();
	}
}
