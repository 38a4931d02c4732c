using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// A question with a positive button and Cancel; the handler gets the answer and closes the
/// dialog itself. Without a handler either button just closes it.
/// </summary>
[Serializable]
public class ConfirmOverlay : OverlayBase {
	public string message;
	public string positiveLabel;
	public bool positiveIsDanger;
	public ConfirmCallback confirmHandler;

	public ConfirmOverlay Message(string m) {
		message = m;
		return this;
	}

	public ConfirmOverlay PositiveLabelText(string t) {
		positiveLabel = t;
		return this;
	}

	public ConfirmOverlay PositiveIsDanger() {
		positiveIsDanger = true;
		return this;
	}

	public ConfirmOverlay ConfirmHandler(ConfirmCallback handler) {
		confirmHandler = handler;
		return this;
	}

	public override void Prepare() {
		add(make_text(message));
		OverlayButtonCell positive = make_positive().LabelText(positiveLabel != null ? positiveLabel : I18NModule._("OK"));
		if (positiveIsDanger) {
			positive.Color(0xd03030);
		}
		add(positive.ClickHandler(() => answer(true)));
		add(make_cancel().ClickHandler(() => answer(false)));
	}

	public void answer(bool positive) {
		if (confirmHandler != null) {
			confirmHandler(this, positive);
		} else {
			Close();
		}
	}
}
