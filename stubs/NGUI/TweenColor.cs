// Stand-in for NGUI's TweenColor (NGUI 3): tweens the colour of the widget on the same object.
using UnityEngine;

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			// Only a UIWidget here; NGUI's TweenColor also tints a Light or a renderer's material.
			return w != null ? w.color : Color.white;
		}
		set {
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) {
		value = Color.Lerp(from, to, factor);
	}

	public override void SetStartToCurrentValue() {
		from = value;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f) {
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
