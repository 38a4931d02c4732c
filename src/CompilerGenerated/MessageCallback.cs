/*
 * Takes a message string; InAppPurchase passes billing store errors through it.
 */
namespace CompilerGenerated {
	public delegate void MessageCallback(string message);
}
