/*
 * Tints a widget-backed button while it is held. Awake caches the widget's colour as the resting
 * colour. Each press tweens the object toward a brightened copy of that colour, and each release
 * tweens it back.
 */
using UnityEngine;

[System.Serializable]
public class ColorButton : Button {
	public int activeBrightness = 34;
	public bool colorChangeEnabled = true;
	
	protected UIWidget widget;
	protected Color widget_color;

	public virtual void Awake() {
		widget = gameObject.GetComponent<UIWidget>();
		// This must run before any press, because normal_color returns the cached widget_color.
		AdjustWidgetColor();
	}
	// タッチ処理
	public virtual void OnPress(bool isPressed) {
		if (colorChangeEnabled) {
			if (isPressed) {
				// A press tweens in 0.1 s and a release tweens back in 0.2 s, both with
				// ease-out-expo; TweenC keeps the widget's current alpha.
				MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenC(this.gameObject,0.1f,active_color()));
			}else {
				MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenC(this.gameObject,0.2f,normal_color()));
			}
		}
	}
	public virtual Color normal_color() {
		return widget_color;
	}
	
	public virtual Color active_color() {
		// With the default 34, each channel gains 34/255 ≈ 0.133, so a resting r of 0.5 becomes
		// about 0.633 while pressed.
		return MenuMonoBehaviour.Brightness(normal_color(),activeBrightness);
	}
	
	/// <summary>
	/// Call this again after the widget colour changes elsewhere, so that release returns to the
	/// new colour.
	/// </summary>
	public void AdjustWidgetColor() {
		widget_color = widget.color;
	}
}
