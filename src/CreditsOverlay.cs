/*
 * Lists the credits between a header and a close footer; every line except the first title line
 * goes through I18NModule._ for translation.
 */
using UnityEngine;
using System;

[Serializable]
public class CreditsOverlay : OverlayBase {
	public override void Prepare() {
		header(make_label(I18NModule._("Credits")));
		add(make_text("MUJO"));
		add(make_text(I18NModule._("Game design, art, music and code:\nthe MUJO team")));
		add(make_text(I18NModule._("Made with Unity, NGUI and Boo.")));
		add(make_text(I18NModule._("Thank you for playing!")));
		footer(make_close());
	}
}
