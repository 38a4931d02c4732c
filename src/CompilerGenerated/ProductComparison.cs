/*
 * Orders two IAPProducts by returning a negative, zero or positive value.
 */
namespace CompilerGenerated {
	public delegate int ProductComparison(IAPProduct l, IAPProduct r);
}
