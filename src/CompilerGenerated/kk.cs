/*
 * Takes a server status code together with the response Hash for it.
 */
namespace CompilerGenerated {
	public delegate void kk(ServerConnection.StatusCode status, Boo.Lang.Hash response);
}
