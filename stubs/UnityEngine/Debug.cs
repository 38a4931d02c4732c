// Stand-in for UnityEngine.Debug (Unity 4 engine, which does not run here): prints to the console.
using System;

namespace UnityEngine {
	public static class Debug {
		public static bool isDebugBuild;

		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}
}
