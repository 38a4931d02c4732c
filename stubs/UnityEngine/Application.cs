// Stand-in for UnityEngine.Application (Unity 4 engine, which does not run here); scenes are registered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static bool genuine { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }

		// Takes effect at the end of the frame (Engine.Step).
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}
}
