/*
 * Gets the confirm dialog and whether its positive button was chosen.
 */
namespace CompilerGenerated {
	public delegate void ConfirmCallback(ConfirmOverlay overlay, bool positive);
}
