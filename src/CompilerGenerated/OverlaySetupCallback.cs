/*
 * Sets up a new overlay before Prepare; OverlayLayer ignores the returned object.
 */
namespace CompilerGenerated {
	public delegate object OverlaySetupCallback(OverlayBase overlay);
}
