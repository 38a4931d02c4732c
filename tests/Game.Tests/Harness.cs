using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host example does (its own PlayerPrefs file) and drives it with the
// host's commands; resets the engine and the statics that tests touch.
public static class Harness {
	public static string prefs;

	public static void Boot(params string[] args) {
		Reset();
		prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		Program.Start(Concat(new[] { "--prefs", prefs }, args));
	}

	// A second start on the same PlayerPrefs file, as a user's next run.
	public static void Restart() {
		Reset();
		Program.Start(new[] { "--prefs", prefs });
	}

	public static void Reset() {
		Engine.Reset();
		Billing.BillingStore.Reset();
		GameEnv.master = null;
		GameEnv.texts = null;
		PuzzleEvent.Clear();
		Player.units = new Unit[3];
		Player.monster = null;
		Player.debugCurrentLanguage = null;
		HighScoreTitle.needsReload = false;
	}

	public static void Frames(int n) {
		for (int i = 0; i < n; i++) Engine.Step(1f / 30f);
	}

	// Runs host commands and returns what was printed meanwhile.
	public static string Run(params string[] commands) {
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try {
			foreach (string c in commands) Program.Run(c);
		} finally {
			Console.SetOut(old);
		}
		return sw.ToString();
	}

	public static string Screen() {
		return Run("show");
	}

	static string[] Concat(string[] a, string[] b) {
		string[] r = new string[a.Length + b.Length];
		a.CopyTo(r, 0);
		b.CopyTo(r, a.Length);
		return r;
	}
}
