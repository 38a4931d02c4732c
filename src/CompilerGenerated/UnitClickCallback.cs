/*
 * Takes a slot index and its Unit, as Menu's unitInfoClickHandler lambda does.
 */
namespace CompilerGenerated {
	public delegate void UnitClickCallback(int index, Unit unit);
}
