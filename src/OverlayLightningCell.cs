/*
 * A button row with a Lightning child label showing a cost; its new LabelText and ClickHandler
 * return this type so a chain can go on to Lightning.
 */
using UnityEngine;
using System;

[Serializable]
public class OverlayLightningCell : OverlayButtonCell {
	public new OverlayLightningCell LabelText(string t) {
		base.LabelText(t);
		return this;
	}

	public new OverlayLightningCell ClickHandler(EventDelegate.Callback callback) {
		base.ClickHandler(callback);
		return this;
	}

	public OverlayLightningCell Lightning(int cost) {
		GetChild("Lightning").GetComponent<UILabel>().text = cost.ToString();
		return this;
	}
}
