// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine, which does not run here): a JSON file at `path`, or memory only.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		public static string path;
		static Dictionary<string, object> store;
		static string loadedFrom;

		// Read lazily, and again when `path` changes.
		static Dictionary<string, object> Store {
			get {
				if (store != null && loadedFrom == path) return store;
				loadedFrom = path;
				store = new Dictionary<string, object>();
				if (path != null && File.Exists(path))
					using (var d = JsonDocument.Parse(File.ReadAllText(path)))
						foreach (var p in d.RootElement.EnumerateObject())
							store[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
				return store;
			}
		}

		internal static void Clear() { store = null; }

		public static string GetString(string key, string defaultValue = "") { object v; return Store.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Store.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		/// <summary>
		/// Each set, like DeleteAll, writes the file at once, where Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Store[key] = value; Save(); }
		public static void SetInt(string key, int value) { Store[key] = value; Save(); }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteAll() { Store.Clear(); Save(); }
		public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(Store)); }
	}
}
