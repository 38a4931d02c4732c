using UnityEngine;
using System;

[Serializable]
public class OverlayLabeledCell : OverlayCell {
	// The background colour (0xRRGGBB); the highlight indicator takes it.
	public uint color = 0xffffff;

	public UILabel label {
		get { return GetChild("Label").GetComponent<UILabel>(); }
	}
}
