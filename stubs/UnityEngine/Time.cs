// Stand-in for UnityEngine.Time (Unity 4 engine, which does not run here); Engine.Step sets it.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}
