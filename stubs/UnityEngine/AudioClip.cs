// Stand-in for UnityEngine.AudioClip (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}
}
