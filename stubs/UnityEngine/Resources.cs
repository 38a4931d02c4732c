// Stand-in for UnityEngine.Resources (Unity 4 engine, which does not run here): files under `root`, prefabs as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static void Clear() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A file matches when its relative name minus its last extension equals the path.
		public static Object Load(string path, Type type) {
			var dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			var file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir).OrderBy(x => x, StringComparer.Ordinal)) {
				if (Path.GetFileNameWithoutExtension(f) != file) continue;
				var o = Asset(f);
				if (o != null && type.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type type) {
			var dir = Path.Combine(root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal)
				.Select(Asset).Where(o => o != null && type.IsInstanceOfType(o)).ToArray();
		}

		static Object Asset(string file) {
			Object o;
			if (cache.TryGetValue(file, out o)) return o;
			var name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".txt": case ".json": return cache[file] = new TextAsset(File.ReadAllText(file), name);
				// The stub keeps only the name and does not read the image. In Unity, a loaded
				// texture carries the picture's size and pixels.
				case ".png": return cache[file] = new Texture(name);
				// No sound data is read here, whereas Unity's AudioClip holds the samples and the
				// length.
				case ".wav": return cache[file] = new AudioClip(name);
				case ".prefab":
					JsonElement e;
					using (var d = JsonDocument.Parse(File.ReadAllText(file))) e = d.RootElement.Clone();
					var g = new GameObject(name, false) { json = e };
					cache[file] = g; // before building, so a prefab may name itself
					return Build(e, g);
			}
			// Any other extension gives null in this stub, while Unity also loads other formats
			// such as JPEG images or MP3 audio.
			return null;
		}

		// Builds a template hierarchy (not live) from a prefab view.
		internal static GameObject Build(JsonElement e, GameObject g = null) {
			JsonElement v;
			g = g ?? new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
			if (e.TryGetProperty("active", out v)) g.self = v.GetBoolean();
			if (e.TryGetProperty("position", out v)) g.transform.localPosition = Vec(v, 0f);
			if (e.TryGetProperty("scale", out v)) g.transform.localScale = Vec(v, 1f);
			if (e.TryGetProperty("rotation", out v)) g.transform.localRotation = Quaternion.Euler(Vec(v, 0f));
			if (e.TryGetProperty("components", out v)) {
				foreach (var c in v.EnumerateArray()) {
					if (c.ValueKind == JsonValueKind.String) { g.AddRaw(TypeOf(c.GetString())); continue; }
					var comp = g.AddRaw(TypeOf(c.GetProperty("type").GetString()));
					foreach (var p in c.EnumerateObject()) if (p.Name != "type") Set(comp, p.Name, p.Value);
				}
			}
			if (e.TryGetProperty("children", out v)) foreach (var c in v.EnumerateArray()) Build(c).transform.parent = g.transform;
			return g;
		}

		// A component class name: global namespace (or full name) first, then UnityEngine, in all loaded assemblies.
		static Type TypeOf(string name) {
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			for (int pass = 0; t == null && pass < 2; pass++) {
				// Second pass: the game's assembly may not be loaded yet (nothing touched it); load those beside us.
				if (pass == 1) foreach (var f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) try { Assembly.LoadFrom(f); } catch (Exception) { }
				var asms = AppDomain.CurrentDomain.GetAssemblies();
				t = asms.Select(a => a.GetType(name)).FirstOrDefault(x => x != null) ?? asms.Select(a => a.GetType("UnityEngine." + name)).FirstOrDefault(x => x != null);
			}
			if (t == null) throw new Exception("Unknown component type " + name);
			return types[name] = t;
		}

		static void Set(object target, string name, JsonElement v) {
			const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = target.GetType(); t != null; t = t.BaseType) {
				var f = t.GetField(name, all);
				if (f != null) { f.SetValue(target, Value(v, f.FieldType)); return; }
				var p = t.GetProperty(name, all);
				if (p != null && p.CanWrite) { p.SetValue(target, Value(v, p.PropertyType)); return; }
			}
			throw new Exception("No member " + name + " on " + target.GetType());
		}

		static float[] Floats(JsonElement v, float fill) {
			var a = v.EnumerateArray().Select(x => x.GetSingle()).ToList();
			while (a.Count < 4) a.Add(fill);
			return a.ToArray();
		}

		static Vector3 Vec(JsonElement v, float fill) { var a = Floats(v, fill); return new Vector3(a[0], a[1], a[2]); }

		static object Value(JsonElement v, Type t) {
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (typeof(Object).IsAssignableFrom(t)) return Load(v.GetString(), t);
			if (t == typeof(Vector3)) return Vec(v, 0f);
			if (t == typeof(Vector2)) return (Vector2)Vec(v, 0f);
			if (t == typeof(Color)) { var a = Floats(v, 1f); return new Color(a[0], a[1], a[2], a[3]); }
			if (v.ValueKind == JsonValueKind.Number) return t == typeof(object) ? v.GetDouble() : Convert.ChangeType(v.GetDouble(), t);
			throw new Exception("Cannot set a " + t + " from " + v.GetRawText());
		}
	}
}
