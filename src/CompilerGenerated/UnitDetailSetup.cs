/*
 * Sets up a PuzzleUnitDetailOverlay; Menu uses one for index, unit and master.
 */
namespace CompilerGenerated {
	public delegate object UnitDetailSetup(PuzzleUnitDetailOverlay overlay);
}
