/*
 * A button row whose Switch sprite shows on or off; its new setters return this type so Flag can
 * follow in a chain.
 */
using UnityEngine;
using System;

[Serializable]
public class OverlaySwitchCell : OverlayButtonCell {
	public new OverlaySwitchCell LabelText(string t) {
		base.LabelText(t);
		return this;
	}

	public new OverlaySwitchCell ClickHandler(EventDelegate.Callback callback) {
		base.ClickHandler(callback);
		return this;
	}

	public OverlaySwitchCell Flag(bool on) {
		GetSprite("Switch").spriteName = on ? "switch_on" : "switch_off";
		return this;
	}
}
