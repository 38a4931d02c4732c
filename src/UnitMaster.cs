/*
 * Wraps a god's name and reads its stats from the GameEnv.masterUnits row for that name on every
 * property access. Get builds a new wrapper on each call, and nothing is cached. Costs come from
 * GameEnv constants keyed by rarity, with defaults of 0 for deploy and 100 for unlock.
 */
using UnityEngine;
using System;
using Boo.Lang;


[Serializable]
public class UnitMaster
{
	public string name = string.Empty;
	
	public UnitMaster (string name)
	{
		this.name = name;
	}
	
	public static UnitMaster Get (string name)
	{
		return new UnitMaster (name);
	}
	
	/*
	 * id
	 * atk
	 */
	public Hash table {
		get { return (GameEnv.masterUnits [name] as Hash); }
	}
	
	public int id {
		get { return Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (table ["id"]); }
	}
	
	public float atk {
		get { return Boo.Lang.Runtime.RuntimeServices.UnboxSingle (table ["atk"]); }
	}
	
	public string skill {
		get { return (string)table ["skill"]; }
	}
	
	public int skillCost {
		// A missing skill_cost entry yields 0 rather than a failed unbox.
		get { return table ["skill_cost"] != null ? Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (table ["skill_cost"]) : 0; }
	}
	
	public string localizedName {
		get { return I18N.Text (name); }
	}
	
	public string localizedComment {
		get { return I18N.Text (name + "_comment"); }
	}
	
	public string localizedSkillName {
		get { return I18N.Text (skill + "_name"); }
	}
	
	public List exps {
		// When GameEnv.master is null, this returns the fixed list [1, 2, 3] rather than
		// GameEnv.unitExps.
		get { return GameEnv.master == null ? new List(new object[]{
			1, 2, 3
		}, true) : GameEnv.unitExps; }
	}
	
	/*
	 * lv_cap
	 */
	public int lvCap {
		get {
			return Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (table ["lv_cap"]);
		}
	}
	
	/*
	 * cool_down
	 */
	public int coolDown {
		get {
			return Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (table ["cool_down"]);
		}
	}
	
	public string rare {
		get { return (string)table ["rare"]; }
	}
	
	/*
	* boxs
	*/
	public List boxs {
		get { return Boo.Lang.Runtime.RuntimeServices.ToBool (table ["boxs"]) ? (List)table ["boxs"] : new List (); }
	}
	
	public int cost {
		// The key is unit_cost_ plus the rarity, with 0 as its default; an empty or missing rarity
		// also gives 0.
		get { return !string.IsNullOrEmpty (rare) ? GameEnv.const_int ("unit_cost_" + rare, 0) : 0; }
	}
	
	public int unlockCost {
		get { return !string.IsNullOrEmpty (rare) ? GameEnv.const_int ("unlock_cost_" + rare, 100) : 100; }
	}
	
	public bool canUnlockforce {
		get {
			// Gods in this list cannot be unlocked with lightning, so the detail overlay shows
			// them no Deploy Now button.
			return !new List (new object[] {
				"nemean lion",
				"hades",
			}, true).Contains (name);
		}
	}
	
	public bool isHidden {
		get {
			// In debug builds no god is hidden.
			return !Debug.isDebugBuild ? new List (new object[] {
				"ceto",
				"chimera",
				"minotaur",
			}, true).Contains (name) : false;
		}
	}
}
