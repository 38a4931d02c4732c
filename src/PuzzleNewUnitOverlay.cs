using UnityEngine;
using System;

/// <summary>
/// Greets a god just deployed or unlocked.
/// </summary>
[Serializable]
public class PuzzleNewUnitOverlay : PuzzleUnitOverlay {
	public override void Prepare() {
		base.Prepare();
		title.GetComponent<UILabel>().text = I18NModule._("NEW GOD");
	}

	public override void show_children(bool animated) {
		show_close(animated, baseDelay + 0.5f);
	}

	public override void hide_children(bool animated) {
		hide_close(animated, 0.05f);
	}
}
