using UnityEngine;
using System;

[Serializable]
public class OverlayTextCell : OverlayLabeledCell {
	public OverlayTextCell Text(string t) {
		label.text = t;
		// Lines of 30 units, wrapped at 28 characters (20 units each), plus a margin, in rows of
		// 128; never less than one row.
		int lines = 0;
		foreach (string line in ("" + t).Split('\n')) {
			lines += 1 + line.Length / 28;
		}
		cellHeight = Mathf.Max(1, (lines * 30 + 40) / 128f);
		return this;
	}
}
