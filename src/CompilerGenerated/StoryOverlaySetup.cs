/*
 * Sets up a PuzzleStoryOverlay; StoryOverlaySetupAdapter turns it into an OverlaySetupCallback.
 */
namespace CompilerGenerated {
	public delegate object StoryOverlaySetup(PuzzleStoryOverlay overlay);
}
