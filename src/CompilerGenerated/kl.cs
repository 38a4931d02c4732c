/*
 * Takes only a server status code, with the same signature as ai.
 */
namespace CompilerGenerated {
	public delegate void kl(ServerConnection.StatusCode status);
}
