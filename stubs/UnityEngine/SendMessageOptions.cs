// Stand-in for UnityEngine.SendMessageOptions (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
