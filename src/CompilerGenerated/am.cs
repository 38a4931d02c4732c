/*
 * Takes one int value and returns nothing when it is called.
 */
namespace CompilerGenerated {
	public delegate void am(int value);
}
