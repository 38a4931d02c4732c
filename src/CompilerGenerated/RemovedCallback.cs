/*
 * Takes a PuzzleUnitDetailOverlay, matching the removeHandler lambda that Menu sets.
 */
namespace CompilerGenerated {
	public delegate void RemovedCallback(PuzzleUnitDetailOverlay overlay);
}
