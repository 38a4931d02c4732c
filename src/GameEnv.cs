/*
 * Holds the loaded master, texts and server status; each accessor reads one key of master through
 * get, which gives null until master is set, and most cast with as, so a wrong type also gives
 * null.
 */
using System;
using Boo.Lang;

// The master data and texts from the server (or Resources master/); each master* is a view of one key.
public static class GameEnv {
	public static Hash master { get; set; }
	public static Hash texts { get; set; }
	public static string server_status { get; set; }

	static object get(string key) {
		return master == null ? null : master[key];
	}

	/// <summary>
	/// Never null: a missing or non-Hash const gives a new empty Hash on each read, so writes to it
	/// are not kept.
	/// </summary>
	public static Hash @const {
		get { return get("const") as Hash ?? new Hash(); }
	}

	/// <summary>
	/// A missing key returns defaultValue; any other value goes through Convert.ToInt32.
	/// </summary>
	public static int const_int(string key, int defaultValue) {
		object value = @const[key];
		return value == null ? defaultValue : Convert.ToInt32(value);
	}

	public static object masterVersion { get { return get("version"); } }
	public static Hash masterUnits { get { return get("units") as Hash; } }
	public static List unitExps { get { return get("unit_exps") as List; } }
	public static List masterProducts { get { return get("products") as List; } }
	public static List masterStages { get { return get("stages") as List; } }
	public static Hash masterPictureStories { get { return get("picture_stories") as Hash; } }
	public static Hash masterAchievement { get { return get("achievements") as Hash; } }
}
