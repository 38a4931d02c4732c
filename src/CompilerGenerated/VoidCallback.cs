/*
 * A callback that takes no arguments and returns no result at all.
 */
namespace CompilerGenerated {
	public delegate void VoidCallback();
}
