// Stand-in for UnityEngine.Texture (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public class Texture : Object {
		public Texture(string name) { this.name = name; }
	}
}
