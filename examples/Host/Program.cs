// The host example: does the engine's part (frames, touches, the screen) for the game's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program {
	const float FRAME = 1f / 30f;
	// The host runs its frames in real time (an answer over the network takes real time); tests don't.
	static bool realtime;

	public static int Main(string[] args) {
		realtime = true;
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			Run(line);
		}
		return 0;
	}

	public static void Start(string[] args) {
		Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
		PlayerPrefs.path = Path.GetFullPath("PlayerPrefs.json");
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs" && i + 1 < args.Length) PlayerPrefs.path = Path.GetFullPath(args[++i]);
			else if (args[i] == "--debug") Debug.isDebugBuild = true;
		}
		Application.scenes["AutoLogin"] = () => new GameObject("App").AddComponent<App>();
		Application.LoadLevel("AutoLogin");
		// The scene loads at the end of the first frame; the menu starts on the next ones.
		for (int i = 0; i < 3; i++) Engine.Step(FRAME);
	}

	public static void Run(string line) {
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "wait":
				int frames = rest.Length == 0 ? 1 : (int)Math.Round(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / FRAME);
				for (int i = 0; i < frames; i++) {
					Engine.Step(FRAME);
					if (realtime) System.Threading.Thread.Sleep((int)(FRAME * 1000));
				}
				return;
			case "show":
				foreach (GameObject root in Engine.roots) show(root, 0);
				break;
			case "click":
			case "press":
			case "release":
				touch(words[0], rest, Vector2.zero);
				break;
			case "drag":
				string[] parts = rest.Split(' ');
				if (parts.Length < 3) {
					Console.WriteLine("usage: drag X dx dy");
					break;
				}
				var inv = System.Globalization.CultureInfo.InvariantCulture;
				string name = string.Join(" ", parts, 0, parts.Length - 2);
				touch("drag", name, new Vector2(float.Parse(parts[parts.Length - 2], inv), float.Parse(parts[parts.Length - 1], inv)));
				break;
			default:
				Console.WriteLine("commands: wait [seconds], show, click X, press X, release X, drag X dx dy");
				return;
		}
		Engine.Step(FRAME);
	}

	// A drag and a release go to the object pressed last, as NGUI sends them.
	static GameObject pressed;

	static void touch(string kind, string name, Vector2 delta) {
		GameObject go = (kind == "drag" || kind == "release") && pressed ? pressed : Find(name);
		if (kind == "press") pressed = go;
		else if (kind == "release") pressed = null;
		if (go == null) {
			Console.WriteLine("nothing to touch named '" + name + "'");
			return;
		}
		bool reached = kind == "click" ? UICamera.Click(go) : kind == "press" ? UICamera.Press(go) : kind == "release" ? UICamera.Release(go) : UICamera.Drag(go, delta);
		if (!reached) Console.WriteLine("'" + name + "' takes no touch");
	}

	// The active object named X, or else the top-most visible object with a collider whose own or
	// child label reads X.
	public static GameObject Find(string name) {
		var all = new List<GameObject>();
		foreach (GameObject root in Engine.roots) collect(root, all);
		foreach (GameObject go in all) {
			if (go.name == name) return go;
		}
		GameObject best = null;
		int best_depth = int.MinValue;
		foreach (GameObject go in all) {
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled || final_alpha(go) <= 0) continue;
			foreach (UILabel label in go.GetComponentsInChildren<UILabel>()) {
				// A line break is written \n, as show prints it.
				if (label.text == null || label.text.Trim().Replace("\n", "\\n") != name) continue;
				UIWidget w = go.GetComponent<UIWidget>();
				int depth = w != null ? w.depth : label.depth;
				if (depth >= best_depth) {
					best = go;
					best_depth = depth;
				}
			}
		}
		return best;
	}

	static void collect(GameObject go, List<GameObject> all) {
		if (!go.activeInHierarchy) return;
		all.Add(go);
		foreach (Transform child in go.transform) collect(child.gameObject, all);
	}

	// As in NGUI, a widget's alpha is multiplied by the alpha of the widgets above it.
	static float final_alpha(GameObject go) {
		float alpha = 1;
		for (Transform t = go.transform; t != null; t = t.parent) {
			UIWidget w = t.GetComponent<UIWidget>();
			if (w != null) alpha *= w.alpha;
		}
		return alpha;
	}

	static void show(GameObject go, int indent) {
		if (!go.activeInHierarchy) return;
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null && w.enabled && final_alpha(go) > 0) {
			var sb = new StringBuilder(new string(' ', indent * 2)).Append(go.name);
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			UITexture texture = w as UITexture;
			if (label != null) sb.Append(": \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
			else if (sprite != null) sb.Append(" [").Append(sprite.spriteName).Append(']');
			else if (texture != null) sb.Append(" <").Append(texture.mainTexture != null ? texture.mainTexture.name : "none").Append('>');
			Console.WriteLine(sb.ToString());
		}
		foreach (Transform child in go.transform) show(child.gameObject, indent + 1);
	}
}
