using UnityEngine;
using System;

/// <summary>
/// A tappable row; its view carries a ColorButton, which plays the sound and calls the handler.
/// </summary>
[Serializable]
public class OverlayButtonCell : OverlayLabeledCell {
	public OverlayButtonCell LabelText(string t) {
		label.text = t;
		return this;
	}

	public OverlayButtonCell Color(uint rgb) {
		color = rgb;
		GetComponent<UIWidget>().color = RGB(rgb);
		ColorButton button = GetComponent<ColorButton>();
		if (button != null) {
			button.AdjustWidgetColor();
		}
		return this;
	}

	public OverlayButtonCell LabelColor(uint rgb) {
		label.color = RGB(rgb);
		return this;
	}

	public OverlayButtonCell SE(string name) {
		AsButton(gameObject).soundEffectName = name;
		return this;
	}

	public OverlayButtonCell ClickHandler(EventDelegate.Callback callback) {
		AsButton(gameObject).clickHandler = () => callback();
		return this;
	}
}
