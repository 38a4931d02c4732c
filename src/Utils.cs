/*
 * Writes objects to JSON text and reads it back into Hash, List and primitive values, plus console
 * logging; a round trip is not exact, since integers come back as int or long and unknown objects
 * as strings.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Boo.Lang;

// Logging and JSON helpers; UtilsModule is the same code under the module name Boo gave it.
public class Utils {
	public static void puts(string s) {
		Console.WriteLine(s);
	}

	public static void p(object value) {
		puts(value as string ?? Serialize(value));
	}

	public static void error(string s) {
		puts("error: " + s);
	}

	/// <summary>
	/// clamp(12, 0, 10) gives 10; when min exceeds max the min wins.
	/// </summary>
	public static int clamp(int value, int min, int max) {
		return value < min ? min : value > max ? max : value;
	}

	public static string Serialize(object value) {
		MemoryStream stream = new MemoryStream();
		// The relaxed encoder leaves non-ASCII and HTML characters unescaped in the output.
		using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
			write(w, value);
		}
		// Read only after the writer is disposed, which flushes its buffer into the stream.
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void write(Utf8JsonWriter w, object value) {
		switch (value) {
		case null: w.WriteNullValue(); break;
		case string s: w.WriteStringValue(s); break;
		case bool b: w.WriteBooleanValue(b); break;
		case float f: w.WriteNumberValue(f); break;
		case double d: w.WriteNumberValue(d); break;
		case decimal m: w.WriteNumberValue(m); break;
		// ulong has its own case because Convert.ToInt64 throws OverflowException above
		// long.MaxValue.
		case ulong u: w.WriteNumberValue(u); break;
		case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(value)); break;
		// Dictionaries and strings are matched before IEnumerable, which both implement; a string
		// would otherwise become an array of characters.
		case IDictionary dict:
			w.WriteStartObject();
			foreach (DictionaryEntry e in dict) {
				w.WritePropertyName(e.Key.ToString());
				write(w, e.Value);
			}
			w.WriteEndObject();
			break;
		case IEnumerable list:
			w.WriteStartArray();
			foreach (object item in list) write(w, item);
			w.WriteEndArray();
			break;
		// Other objects (a Unit or Monster in a logged event) are written as their string.
		default: w.WriteStringValue(value.ToString()); break;
		}
	}

	// Hash for objects, List for arrays; null for empty or broken text.
	public static object Deserialize(string json) {
		if (string.IsNullOrEmpty(json)) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return read(doc.RootElement);
			}
		} catch (JsonException) {
			return null;
		}
	}

	static object read(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hash hash = new Hash();
			foreach (JsonProperty p in e.EnumerateObject()) hash[p.Name] = read(p.Value);
			return hash;
		case JsonValueKind.Array:
			List list = new List();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(read(item));
			return list;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number:
			int i;
			long l;
			// Integers come back as int when they fit, else long, else double: 7 gives int,
			// 5000000000 gives long, and 7.0 gives double.
			if (e.TryGetInt32(out i)) return i;
			if (e.TryGetInt64(out l)) return l;
			return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	public class UtilsModule : Utils {
	}
}
