using System;
using Boo.Lang;

// Game formulas; their rates come from the master "const" table.
public static class GameParam {
	static float const_float(string key, float defaultValue) {
		object value = GameEnv.@const[key];
		return value == null ? defaultValue : Convert.ToSingle(value);
	}

	// None on stage 0; then one more every saboteur_stage_step stages, plus lv, up to saboteur_max.
	public static int DropSaboteurNum(int stage, int lv) {
		if (stage <= 0) return 0;
		return Utils.clamp(stage / GameEnv.const_int("saboteur_stage_step", 3) + lv, 0, GameEnv.const_int("saboteur_max", 5));
	}

	// E.g. atk 0.12, lv 3, one weapon grade, rates 0.05 and 0.2: 0.12 * 1.1 * 1.2 = 0.1584.
	public static float UnitAtk(float masterAtk, int lv, int bonusCount) {
		return masterAtk * (1f + (lv - 1) * const_float("atk_per_lv", 0.05f)) * (1f + bonusCount * const_float("atk_per_weapon", 0.2f));
	}

	// 1 plus the attack of each deployed unit; empty slots add nothing.
	public static float PlayerAtk(Unit[] units) {
		float atk = 1f;
		foreach (Unit u in units) {
			if (u != null) atk += u.atk;
		}
		return atk;
	}

	public static bool HasUnit(List units, string name) {
		foreach (object u in units) {
			if (u is Unit && ((Unit)u).name == name) return true;
		}
		return false;
	}
}
