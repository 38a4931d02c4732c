/*
 * Show fades in the background and title after their virtual delays, then asks the subclass to
 * show its children; Hide reverses this and ends on the background fade. Cells are reparented
 * here, placed by slot and slid in from 1136 units below; hiding slides them that far back down.
 * hide_close acts only after show_close has stored close_button; before that hide gets null and
 * returns.
 */
using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// Full-screen overlay with a title, a background and cells placed at slots counted up from the
/// bottom edge; subclasses add their own builtins and children.
/// </summary>
[Serializable]
public class PuzzleOverlayBase : OverlayBase {
	protected GameObject title;
	protected GameObject background;
	protected OverlayButtonCell close_button;

	/// <summary>
	/// Subclasses that override Awake must call this, or title and background stay null.
	/// </summary>
	public virtual void Awake() {
		title = GetChild("Title");
		background = GetChild("Background");
	}

	public virtual string comment {
		get { return ""; }
	}

	public virtual float baseDelay {
		get { return 0; }
	}

	public virtual float titleDelay {
		get { return baseDelay; }
	}

	public virtual float backgroundDelay {
		get { return baseDelay; }
	}

	public virtual Vector3 random_force() {
		return Vector3.zero;
	}

	public virtual Vector3 destination() {
		return Vector3.zero;
	}

	/// <summary>
	/// Declared with new, so a call through an OverlayBase reference reaches the base Show instead;
	/// PuzzleOverlayLayer casts for that reason.
	/// </summary>
	public new void Show(bool animated) {
		show_builtins(animated);
		show_children(animated);
	}

	// The background fades out last and carries the callback.
	public new void Hide(bool animated, VoidCallback callback) {
		hide_children(animated);
		hide_builtins(animated);
		// The 0.2 s delay lets the 0.2 s title fade from hide_builtins finish before the
		// background starts its 0.3 s fade.
		AnimateAndThen(Delay(TweenA(background, 0.3f, 0), 0.2f), animated, callback);
	}

	public virtual void show_builtins(bool animated) {
		Animate(Delay(FromA(TweenA(background, 0.3f, 1), 0), backgroundDelay), animated);
		Animate(Delay(EaseOutSine(FromA(TweenA(title, 0.4f, 1), 0)), titleDelay), animated);
	}

	public virtual void hide_builtins(bool animated) {
		Animate(EaseOutSine(TweenA(title, 0.2f, 0)), animated);
	}

	public virtual void show_children(bool animated) {
	}

	public virtual void hide_children(bool animated) {
	}

	public void show(OverlayCell cell, float slot, bool animated, float delay) {
		GameObject go = cell.gameObject;
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		// Slot 0 is the bottom row of the screen (y -568 up to -440); each slot is one cell higher.
		float y = -568 + (slot + 0.5f) * CELL_HEIGHT;
		go.transform.localPosition = new Vector3(0, y, 0);
		AdjustDepth(go, 1000);
		Animate(Delay(EaseOutCubic(FromY(TweenY(go, 0.3f, y), y - 1136)), delay), animated);
	}

	public void hide(OverlayCell cell, bool animated, float delay) {
		if (cell == null) {
			return;
		}
		GameObject go = cell.gameObject;
		Button button = AsButton(go);
		if (button != null) {
			// Touch is turned off at once so a button sliding away cannot be tapped again.
			button.touchEnabled = false;
		}
		Animate(Delay(EaseInCubic(TweenY(go, 0.2f, go.transform.localPosition.y - 1136)), delay), animated);
	}

	public OverlayButtonCell show_button_at(float slot, bool animated, float delay) {
		OverlayButtonCell cell = make_button();
		show(cell, slot, animated, delay);
		return cell;
	}

	public void hide_button(OverlayButtonCell cell, bool animated, float delay) {
		hide(cell, animated, delay);
	}

	public OverlayButtonCell show_close(bool animated, float delay) {
		show(close_button = make_close(), 0, animated, delay);
		return close_button;
	}

	public void hide_close(bool animated, float delay) {
		hide(close_button, animated, delay);
	}
}
