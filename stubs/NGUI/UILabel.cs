// Stand-in for NGUI's UILabel (NGUI 3): keeps the text; nothing is rendered.
using UnityEngine;

public class UILabel : UIWidget {
	public string text;

	// No font here: 20 units per character wide, one 30-unit line high.
	public Vector2 printedSize {
		get { return new Vector2(20 * (text == null ? 0 : text.Length), 30); }
	}
}
