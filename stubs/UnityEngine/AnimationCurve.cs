// Stand-in for UnityEngine.AnimationCurve (Unity 4 engine, which does not run here): the linear curve.
namespace UnityEngine {
	public class AnimationCurve {
		public float Evaluate(float time) { return time; }
	}
}
