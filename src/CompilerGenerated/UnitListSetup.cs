/*
 * Sets up a UnitListOverlay and returns a float, which UnitListSetupAdapter boxes.
 */
namespace CompilerGenerated {
	public delegate float UnitListSetup(UnitListOverlay overlay);
}
