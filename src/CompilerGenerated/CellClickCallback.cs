/*
 * Called with the clicked cell; OverlayLabeledButtonCell passes itself to it.
 */
namespace CompilerGenerated {
	public delegate void CellClickCallback(OverlayLabeledButtonCell cell);
}
