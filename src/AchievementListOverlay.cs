using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

/// <summary>
/// Every master achievement, "[x]" when achieved and "[ ]" when not.
/// </summary>
[Serializable]
public class AchievementListOverlay : OverlayBase {
	public override void Prepare() {
		header(make_label(I18NModule._("Achievements")));
		List<string> names = new List<string>();
		if (GameEnv.masterAchievement != null) {
			foreach (object name in GameEnv.masterAchievement.Keys) {
				names.Add((string)name);
			}
		}
		// By master "point", lowest first, then by name.
		names.Sort((string l, string r) => {
			int d = point(l) - point(r);
			return d != 0 ? d : string.CompareOrdinal(l, r);
		});
		foreach (string name in names) {
			add(make_text((Player.IsAchieved(name) ? "[x] " : "[ ] ") + I18NModule._(name)));
		}
		// Hide needs at least one body cell.
		if (names.Count == 0) {
			add(make_text("-"));
		}
		footer(make_close());
	}

	public static int point(string name) {
		return RuntimeServices.UnboxInt32((GameEnv.masterAchievement[name] as Boo.Lang.Hash)["point"]);
	}
}
