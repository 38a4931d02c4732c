// Stand-in for UnityEngine.Camera (Unity 4 engine, which does not run here): a 640 x 1136 screen centred on 0.
namespace UnityEngine {
	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x - 320f, position.y - 568f, position.z); }
	}
}
