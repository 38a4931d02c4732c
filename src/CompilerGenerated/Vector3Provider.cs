/*
 * Returns a Vector3 each time it is called, and takes no arguments.
 */
namespace CompilerGenerated {
	public delegate UnityEngine.Vector3 Vector3Provider();
}
