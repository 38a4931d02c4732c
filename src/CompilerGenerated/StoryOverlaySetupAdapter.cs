/*
 * Turns a StoryOverlaySetup into an OverlaySetupCallback; Invoke casts the overlay with as, so one
 * that is not a PuzzleStoryOverlay arrives as null, and returns the setup's result.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class StoryOverlaySetupAdapter {
		public StoryOverlaySetup Target;

		public StoryOverlaySetupAdapter(StoryOverlaySetup from) {
			Target = from;
		}

		public object Invoke(OverlayBase overlay) {
			return Target(overlay as PuzzleStoryOverlay);
		}

		public static OverlaySetupCallback Adapt(StoryOverlaySetup from) {
			return new OverlaySetupCallback(new StoryOverlaySetupAdapter(from).Invoke);
		}
	}
}
