// Stand-in for UnityEngine.Random (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random();

		// Inclusive of both ends.
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		// max exclusive.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
