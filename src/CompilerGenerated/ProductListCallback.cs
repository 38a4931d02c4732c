/*
 * Receives the IAPProducts that LoadProducts built from the billing store's answer.
 */
namespace CompilerGenerated {
	public delegate void ProductListCallback(Boo.Lang.List<IAPProduct> products);
}
