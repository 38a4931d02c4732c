/*
 * Called with the UnitCell that was clicked, and returns nothing.
 */
namespace CompilerGenerated {
	public delegate void UnitCellClickCallback(UnitCell cell);
}
