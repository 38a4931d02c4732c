// Stand-in for UnityEngine.TextAsset (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; private set; }

		public TextAsset(string text, string name) { this.text = text; this.name = name; }
	}
}
