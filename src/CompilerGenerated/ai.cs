/*
 * Takes a status code; App passes master_loaded as one to GetMaster.
 */
namespace CompilerGenerated {
	public delegate void ai(ServerConnection.StatusCode status);
}
