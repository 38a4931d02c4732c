/*
 * Holds one owned unit's level, experience and skill cool-down, and builds a fresh UnitMaster from
 * the name each time a derived stat is read. Attack and the level cap grow with bonuses counted
 * from the weapon and helm grade counts that Player stores under the unit's name. AddExp feeds
 * level_up, which pushes a UnitLevelUp puzzle event and reports each new level. to_hash writes the
 * same keys that the hash constructor reads back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class Unit {
	public	string	name = string.Empty;
	public	int	lv = 1;
	public	int	exp;
	/// <summary>
	/// Turns left before the skill can be used again; 0 means ready.
	/// </summary>
	protected	int	cool_down_count;

	public Unit(Boo.Lang.Hash	@params) {
		object nameValue = @params["name"];
		if (!(nameValue is string)) {
			nameValue = RuntimeServices.Coerce(nameValue, typeof(string));
		}
		name = (string)nameValue;
		lv = RuntimeServices.UnboxInt32(@params["lv"]);
		exp = RuntimeServices.UnboxInt32(@params["exp"]);
		// The cool-down is read only when the key holds a truthy value, so a missing entry leaves
		// it at 0.
		if (RuntimeServices.ToBool(@params["cool_down_count"])) {
			cool_down_count = RuntimeServices.UnboxInt32(@params["cool_down_count"]);
		}
	}

	public Unit(string	name) {
		this.name = name;
	}

	public UnitMaster	master {
		get {
			return new UnitMaster(name);
		}
	}

	public float	atk {
		get {
			// The bonus count is the number of weapon grades with a nonzero count, found by
			// draining the sequence into a list.
			int bonusCount = ((System.Collections.ICollection)new Boo.Lang.List((System.Collections.IEnumerable)new AtkBonusSequence(this))).Count;
			return GameParam.UnitAtk(master.atk, lv, bonusCount);
		}
	}

	public float	expScale {
		get {
			// Fraction of the current level filled; at max level maxExp is 1 and AddExp keeps exp
			// at 0, so this gives 0.
			return 1f * exp / maxExp;
		}
	}

	public int	maxExp {
		get {
			// exps holds the experience needed to leave each level, with level 1 at index 0;
			// returning 1 at max level keeps expScale from dividing by zero.
			return isLevelMax ? 1 : RuntimeServices.UnboxInt32(master.exps[checked(lv - 1)]);
		}
	}

	public	bool	isLevelMax {
		get {
			// Two caps apply: the length of exps plus one, and lvCap raised by 10 for each helm
			// bonus grade; e.g. lvCap 20 with 2 helm grades caps at 30.
			if (lv >= checked(((System.Collections.ICollection)master.exps).Count + 1)) {
				return true;
			}
			int bonusCount = ((System.Collections.ICollection)new Boo.Lang.List((System.Collections.IEnumerable)new LevelCapBonusSequence(this))).Count;
			return lv >= checked(master.lvCap + bonusCount * 10);
		}
	}

	public	object	weapons {
		get {
			object list = Player.weapons[name];
			// A missing or falsy entry becomes an empty list, so the grade enumerators always get
			// something enumerable.
			return RuntimeServices.ToBool(list) ? list : new Boo.Lang.List();
		}
	}

	public	object	helms {
		get {
			object list = Player.helms[name];
			return RuntimeServices.ToBool(list) ? list : new Boo.Lang.List();
		}
	}

	public bool	hasSkill {
		get {
			return !string.IsNullOrEmpty(master.skill);
		}
	}

	public bool	canUseSkill {
		get {
			return hasSkill && cool_down_count == 0;
		}
	}

	public	int	coolDownCount {
		get {
			return cool_down_count;
		}
	}

	public	int	maxCoolDownCount {
		get {
			// Each level above 1 shortens the cool-down by one turn, kept within 0 to 999; e.g.
			// coolDown 5 at lv 3 gives 3.
			return Utils.UtilsModule.clamp(checked(master.coolDown - (lv - 1)), 0, 999);
		}
	}

	public	Boo.Lang.Hash	to_hash {
		get {
			Boo.Lang.Hash hashtable = new Boo.Lang.Hash();
			hashtable.Add("name", name);
			hashtable.Add("lv", lv);
			hashtable.Add("exp", exp);
			hashtable.Add("cool_down_count", cool_down_count);
			return hashtable;
		}
	}

	public	void	ResetCoolDown() {
		cool_down_count = 0;
	}

	public void	DoCoolDown() {
		// Starts a cool-down at the full length for the current level.
		cool_down_count = maxCoolDownCount;
		Utils.UtilsModule.p("cool_down_count => " + cool_down_count);
	}

	public void	AddTurn() {
		if (cool_down_count > 0) {
			cool_down_count = checked(cool_down_count - 1);
		}
	}

	public void	AddExp(int value) {
		exp = checked(exp + value);
		level_up();
		// At max level the leftover experience is discarded.
		if (isLevelMax) {
			exp = 0;
		}
	}

	public void	level_up() {
		// Loops so a large gain can raise several levels; e.g. exps [10, 20], lv 1, exp 35 ends at
		// lv 3 with exp 5, and since 3 is the cap for two entries, AddExp then sets exp to 0.
		while (exp >= maxExp && !isLevelMax) {
			exp = checked(exp - maxExp);
			lv = checked(lv + 1);
			Boo.Lang.Hash hashtable = new Boo.Lang.Hash();
			hashtable.Add("name", "UnitLevelUp");
			hashtable.Add("unit", this);
			PuzzleEvent.Push(hashtable);
			Achievement.LevelUp(lv);
		}
	}

	[System.Serializable]
	internal sealed partial class AtkBonusSequence : Boo.Lang.GenericGenerator<int> {
		internal Unit	Owner;

		public AtkBonusSequence(Unit owner) {
			Owner = owner;
		}

		public override IEnumerator<int> GetEnumerator() {
			return new Enumerator(Owner);
		}
	}

	[System.Serializable]
	internal sealed partial class LevelCapBonusSequence : Boo.Lang.GenericGenerator<int> {
		internal Unit	Owner;

		public LevelCapBonusSequence(Unit owner) {
			Owner = owner;
		}

		public override IEnumerator<int> GetEnumerator() {
			return new Enumerator(Owner);
		}
	}
}

// The missing halves: one bonus per weapon (attack) or helm (level cap) grade the unit holds.
public partial class Unit {
	/// <summary>
	/// Turns a list of per-grade counts into the indices of the grades present; e.g. counts [0, 2,
	/// 0, 1] yield 1 and 3, which makes two bonuses.
	/// </summary>
	internal class GradeEnumerator : IEnumerator<int> {
		protected IEnumerator counts;
		/// <summary>
		/// Starts at -1 so the first advance gives grade 0.
		/// </summary>
		protected int grade = -1;

		public GradeEnumerator(object counts) {
			this.counts = ((IEnumerable)counts).GetEnumerator();
		}

		public int Current {
			get { return grade; }
		}

		object IEnumerator.Current {
			get { return grade; }
		}

		// Skips the grades with a count of 0.
		public bool MoveNext() {
			while (counts.MoveNext()) {
				grade++;
				if (RuntimeServices.UnboxInt32(counts.Current) > 0) return true;
			}
			return false;
		}

		public void Reset() {
			counts.Reset();
			grade = -1;
		}

		public void Dispose() {
		}
	}

	partial class AtkBonusSequence {
		/// <summary>
		/// Attack bonuses come from the unit's weapon counts.
		/// </summary>
		internal sealed class Enumerator : GradeEnumerator {
			public Enumerator(Unit owner) : base(owner.weapons) {
			}
		}
	}

	partial class LevelCapBonusSequence {
		/// <summary>
		/// Level-cap bonuses come from the unit's helm counts.
		/// </summary>
		internal sealed class Enumerator : GradeEnumerator {
			public Enumerator(Unit owner) : base(owner.helms) {
			}
		}
	}
}
