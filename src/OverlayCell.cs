using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// One row of an overlay; cellHeight is in rows of OverlayBase.CELL_HEIGHT (128).
/// </summary>
[Serializable]
public class OverlayCell : MenuMonoBehaviour {
	public float cellHeight = 1;
	public VoidCallback dragHandler;
	public PressHandler pressHandler;

	public void OnDrag(Vector2 delta) {
		if (dragHandler != null) {
			dragHandler();
		}
	}

	public void OnPress(bool pressed) {
		if (pressHandler != null) {
			pressHandler(pressed);
		}
	}
}
