/*
 * Takes the server status code with which a request has finished.
 */
namespace CompilerGenerated {
	public delegate void StatusCallback(ServerConnection.StatusCode status);
}
