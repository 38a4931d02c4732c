/*
 * A labelled row whose LabelText sets the label and returns the row.
 */
using UnityEngine;
using System;

[Serializable]
public class OverlayLabelCell : OverlayLabeledCell {
	public OverlayLabelCell LabelText(string t) {
		label.text = t;
		return this;
	}
}
