/*
 * Takes an overlay; CloseHandlerAdapter builds one from a plain callback.
 */
namespace CompilerGenerated {
	public delegate void CloseEventHandler(OverlayBase overlay);
}
