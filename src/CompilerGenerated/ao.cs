/*
 * Takes one int value and returns nothing, with the same signature as am.
 */
namespace CompilerGenerated {
	public delegate void ao(int value);
}
