/*
 * Returns true or false for one product Hash it is given.
 */
namespace CompilerGenerated {
	public delegate bool ProductFilter(Boo.Lang.Hash product);
}
