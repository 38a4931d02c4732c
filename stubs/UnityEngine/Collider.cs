// Stand-in for UnityEngine.Collider (Unity 4 engine, which does not run here); touches need an enabled one.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}
}
