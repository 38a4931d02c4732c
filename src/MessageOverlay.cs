/*
 * Shows one message over an OK button; Message is chained after Present, before Prepare.
 */
using UnityEngine;
using System;

[Serializable]
public class MessageOverlay : OverlayBase {
	public string message;

	public MessageOverlay Message(string m) {
		message = m;
		return this;
	}

	public override void Prepare() {
		add(make_text(message));
		add(make_ok().ClickHandler(close_cell_click_handler));
	}
}
