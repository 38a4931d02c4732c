using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

public static class Achievement {
	// A master achievement with "lv" is got when a god reaches that level (e.g. level_10 has lv 10).
	public static void LevelUp(int lv) {
		Hash all = GameEnv.masterAchievement;
		if (all == null) return;
		foreach (DictionaryEntry e in all) {
			Hash a = e.Value as Hash;
			if (a != null && a["lv"] != null && RuntimeServices.UnboxInt32(a["lv"]) <= lv) {
				Player.AddAchievement((string)e.Key);
			}
		}
	}
}
