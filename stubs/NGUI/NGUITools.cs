// Stand-in for NGUI's NGUITools helpers (NGUI 3).
using UnityEngine;

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}

	/// <summary>
	/// UIPanel depths are never shifted here, so this never returns 1 as NGUI does for an object
	/// with a panel.
	/// </summary>
	public static int AdjustDepth(GameObject go, int adjustment) {
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets) w.depth += adjustment;
		return widgets.Length > 0 ? 2 : 0;
	}
}
