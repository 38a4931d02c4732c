/*
 * Takes one int value and returns nothing, the same as am and ao.
 */
namespace CompilerGenerated {
	public delegate void __n0a916e39d6423b1cd647c7fc(int value);
}
