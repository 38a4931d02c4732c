using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// A button row that hands itself to its click handler.
/// </summary>
[Serializable]
public class OverlayLabeledButtonCell : OverlayButtonCell {
	public OverlayLabeledButtonCell ClickHandler(CellClickCallback callback) {
		base.ClickHandler(() => callback(this));
		return this;
	}
}
