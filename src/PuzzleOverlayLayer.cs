/*
 * Presents overlays as puzzle overlays and hands show and hide to their own Show and Hide; those
 * are declared with new, so the cast is what reaches them.
 */
using UnityEngine;
using System;
using CompilerGenerated;

[Serializable]
public class PuzzleOverlayLayer : OverlayLayer {
	public new T Present<T>(bool animated) where T : PuzzleOverlayBase {
		return base.Present<T>(animated, null);
	}

	public new T Present<T>(bool animated, OverlaySetupCallback setup) where T : PuzzleOverlayBase {
		return base.Present<T>(animated, setup);
	}

	// Puzzle overlays show and hide with their own builtins and children.
	public override void show(OverlayBase o, bool animated) {
		((PuzzleOverlayBase)o).Show(animated);
	}

	public override void hide(OverlayBase o, bool animated, VoidCallback callback) {
		((PuzzleOverlayBase)o).Hide(animated, callback);
	}
}
