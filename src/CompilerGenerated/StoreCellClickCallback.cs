/*
 * Called with a clicked LightningStoreCell; StoreCellClickAdapter narrows general cell clicks to
 * it.
 */
namespace CompilerGenerated {
	public delegate void StoreCellClickCallback(LightningStoreCell cell);
}
