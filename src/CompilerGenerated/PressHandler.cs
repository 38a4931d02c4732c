/*
 * Takes one flag: OverlayCell passes press state, and Purchase passes success.
 */
namespace CompilerGenerated {
	public delegate void PressHandler(bool pressed);
}
