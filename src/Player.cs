/*
 * Keeps the player's persistent state in one shared save hash (`data`), taken from
 * `SaveData.playerData`, and exposes typed static properties that read and write its keys
 * directly. `Load` must run before any property is used: it fills missing keys with defaults, then
 * rebuilds the in-memory collections (unit records, the three unit slots, equipment, achievements,
 * piece layout, current monster) from JSON strings stored in the hash. `Save` reverses this,
 * serializing those collections back into `data` and handing the hash to `SaveData`. Property
 * setters only change `data`, so their values persist at the next `Save`. Gameplay changes
 * (lightning, units, rewards, achievements) are reported as hashes pushed to `PuzzleEvent`.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Player
{
	[System.NonSerialized]
	public static string currentLanguage;

	[System.NonSerialized]
	public static string debugCurrentLanguage;

	[System.NonSerialized]
	public static string countryCode;

	[System.NonSerialized]
	public static bool genuine;

	/// <summary>
	/// Shared save hash, null until `InitAccessPoint` or `Load` assigns it; every data-backed
	/// property below dereferences it.
	/// </summary>
	[System.NonSerialized]
	protected static Hash data;

	public static bool isLoaded
	{
		get
		{
			return data != null;
		}
	}

	public static Hash flags
	{
		get
		{
			// Nested hash created by `Load` when missing, so flag reads after `Load` never hit a
			// null container.
			return data["flags"] as Hash;
		}
	}

	public static bool isLightningUnlocked
	{
		get
		{
			// Equality against true rather than unboxing, so a missing flag reads as false instead
			// of failing.
			return RuntimeServices.EqualityOperator(flags["isLightningUnlocked"], true);
		}
		set
		{
			flags["isLightningUnlocked"] = value;
		}
	}

	public static bool isSendSpecialLightning
	{
		get
		{
			return RuntimeServices.EqualityOperator(flags["isSendSpecialLightning"], true);
		}
		set
		{
			flags["isSendSpecialLightning"] = value;
		}
	}

	public static string gameCenterName
	{
		get
		{
			return data["game_center_name"] as string;
		}
		set
		{
			data["game_center_name"] = value;
		}
	}

	public static bool isTester
	{
		get
		{
			return RuntimeServices.UnboxBoolean(data["is_tester"]);
		}
		set
		{
			data["is_tester"] = value;
		}
	}

	public static bool isBgmMute
	{
		get
		{
			return RuntimeServices.UnboxBoolean(data["is_bgm_mute"]);
		}
		set
		{
			data["is_bgm_mute"] = value;
			// Applies the mute to the effector immediately as well as storing it; `Load` does the
			// same from the saved value.
			BgmEffector.isMute = value;
		}
	}

	public static bool isVoiceMute
	{
		get
		{
			return RuntimeServices.UnboxBoolean(data["is_voice_mute"]);
		}
		set
		{
			data["is_voice_mute"] = value;
			SoundEffector.isMute = value;
		}
	}

	public static string rewardDate
	{
		get
		{
			return data["reward_date"] as string;
		}
		set
		{
			data["reward_date"] = value;
		}
	}

	public static int stage
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["stage"]);
		}
		set
		{
			data["stage"] = value;
		}
	}

	public static int totalLightning
	{
		get
		{
			// Checked addition, so an overflowing sum throws instead of wrapping.
			return checked(lightning + freeLightning); 

		}
	}

	public static int lightning
	{
		get
		{
			return RuntimeServices.UnboxInt32(data["lightning"]);
		}
		set
		{
			data["lightning"] = value;
		}
	}

	public static int freeLightning
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["free_lightning"]);
		}
		set
		{
			data["free_lightning"] = value;
		}
	}

	public static ulong highScore
	{
		get
		{
			return RuntimeServices.UnboxUInt64(data["high_score"]);
		}
		set
		{
			data["high_score"] = value;
		}
	}

	public static int highNumber
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["high_number"]);
		}
		set
		{
			data["high_number"] = value;
		}
	}

	public static int highSwordStack
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["high_sword_stack"]);
		}
		set
		{
			data["high_sword_stack"] = value;
		}
	}

	public static int pieceCount
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["piece_count"]);
		}
		set
		{
			data["piece_count"] = value;
		}
	}

	public static int highPieceCount
	{
		get
		{
			return (int)RuntimeServices.UnboxInt32(data["high_piece_count"]);
		}
		set
		{
			data["high_piece_count"] = value;
		}
	}

	public static string reviewVersion
	{
		get
		{
			return data["review_version"] as string;
		}
		set
		{
			data["review_version"] = value;
		}
	}

	////////////////
	// class/static

	public static Hash allUnits
	{
		get
		{
			// Name-keyed unit records; `Save` refreshes the entry for each occupied slot before
			// serializing, so progress persists per unit name.
			return _all_units;
		}
	}
	[System.NonSerialized]
	protected static Hash _all_units;

	/// <summary>
	/// Three unit slots; a null entry is an empty slot. `_unit_names` keeps the matching name per
	/// slot for saving.
	/// </summary>
	[System.NonSerialized]
	public static Unit[] units = new Unit[3];

	[System.NonSerialized]
	protected static List _unit_names;

	public static Hash weapons
	{
		get
		{
			return _weapons;
		}
	}
	[System.NonSerialized]
	protected static Hash _weapons = new Hash();

	public static Hash helms
	{
		get
		{
			return _helms;
		}
	}
	[System.NonSerialized]
	protected static Hash _helms = new Hash();

	[System.NonSerialized]
	protected static List _achievements;

	[System.NonSerialized]
	protected static bool is_story_mode;

	[System.NonSerialized]
	protected static bool is_pausing;

	public static bool isStoryMode
	{
		get
		{
			return is_story_mode;
		}
		set
		{
			is_story_mode = value;
		}
	}

	public static bool isPausing
	{
		get
		{
			return is_pausing;
		}
		set
		{
			Utils.UtilsModule.puts((new StringBuilder()).Append("is_pausing => ").Append(is_pausing).Append(" -> ").Append(value).ToString());
			is_pausing = value;
		}
	}

	public static float atk
	{
		get
		{
			return GameParam.PlayerAtk(units);
		}
	}

	public static bool isUnitSlotFull
	{
		get
		{
			int index = 0;
			Unit[] slots = units;
			int count = slots.Length;
			while (index < count)
			{
				// Any empty slot means not full; all three slots must be occupied to return true.
				if (slots[index] == null) return false;
				index = checked(index + 1);
			}
			return true;
		}
	}

	public static Hash status
	{
		get
		{
			// Copies the save hash so the added login and master version do not enter `data`;
			// nested hashes and lists are the same objects as in `data`.
			Hash status = new Hash(data);
			status["login"] = SaveData.userLogin;
			status["master_version"] = GameEnv.masterVersion;

			return status;
		}
	}

	public static List savedPieces
	{
		get
		{
			return saved_pieces;
		}
	}
	[System.NonSerialized]
	protected static List saved_pieces;
	/// <summary>
	/// Default board layout used when no piece list is saved; each entry has four numbers in the
	/// order `Save` writes them: color index, X, Y, zip count.
	/// </summary>
	[System.NonSerialized]
	protected static string STAGE0_PIECES = (@"[[3,0,0,1],[2,1,0,1],[3,2,0,1],[4,3,0,1],[4,4,0,1],[2,5,0,1],[2,6,0,1],[3,7,0,1],[1,0,1,1],[3,1,1,1],[2,2,1,1],[4,3,1,1],[1,4,1,1],[1,5,1,1],[3,6,1,1],[3,7,1,1],[3,0,2,1],[3,1,2,1],[2,2,2,1],[1,3,2,1],[2,4,2,1],[3,5,2,1],[1,6,2,1],[2,7,2,1],[3,0,3,1],[2,1,3,1],[3,2,3,1],[2,3,3,1],[3,4,3,1],[1,5,3,1],[1,6,3,1],[1,7,3,1],[2,0,4,1],[1,1,4,1],[2,2,4,1],[1,3,4,1],[2,4,4,1],[3,5,4,1],[3,6,4,1],[2,7,4,1],[3,0,5,1],[3,1,5,1],[2,2,5,1],[1,3,5,1],[2,4,5,1],[1,5,5,1],[1,6,5,1],[1,7,5,1],[1,0,6,1],[1,1,6,1],[3,2,6,1],[3,3,6,1],[3,4,6,1],[1,5,6,1],[2,6,6,1],[2,7,6,1]]");

	////////////////
	public static void InitPlatformStatus()
	{
		currentLanguage = PlatformStatus.CurrentLanguage();
		if (!string.IsNullOrEmpty(debugCurrentLanguage))
		{
			// A non-empty override replaces the platform-reported language.
			currentLanguage = debugCurrentLanguage;
		}
		countryCode = PlatformStatus.CountryCode();
		genuine = Application.genuine;
	}

	public static void UseLightning(int value)
	{
		// Spends free lightning first and takes any shortfall from paid lightning, e.g. free 2,
		// paid 10, use 5: free becomes -3, so paid becomes 7 and free resets to 0.
		freeLightning = checked(freeLightning - value);
		if (freeLightning < 0)
		{
			lightning = checked(lightning + freeLightning);
			freeLightning = 0;
		}
		Save();
	}

	public static void AddLightning(int value)
	{
		lightning = checked(lightning + value);
		Save();
	}

	public static void AddFreeLightning(int value)
	{
		int @const = GameEnv.const_int("free_lightning_limit", 5);
		// Clamped to 0 through the configured limit (default 5), e.g. 4 free plus 3 stores 5.
		freeLightning = (int)Utils.UtilsModule.clamp(checked(freeLightning + value), 0, @const);
		Save();
	}

	public static bool HasSkill(object skill_name)
	{
		return FindUnitHasSkill(skill_name) != null;
	}

	public static Unit FindUnitHasSkill(object skill_name)
	{
		int index = 0;
		Unit[] slots = units;
		int count = slots.Length;
		while (index < count)
		{
			// Scans slots in order, so the first occupied slot whose master skill equals the name
			// wins.
			if (slots[index] != null && RuntimeServices.EqualityOperator(slots[index].master.skill, skill_name))
			{
				return slots[index];
			}
			index = checked(index + 1);
		}
		return (Unit)null;
	}

	public static bool HasUnit(string name)
	{
		return GameParam.HasUnit(new List((IEnumerable)units), name);
	}

	public static void PlaceUnit(int slot, string name)
	{
		// Makes sure a record exists under this name, so the lookup below finds a hash to build
		// the unit from.
		InitUnit(name);

		_unit_names[slot] = name;
		Hash hash = _all_units[name] as Hash;
		Unit[] slots = units;
		slots[RuntimeServices.NormalizeArrayIndex(slots, slot)] = new Unit(hash);

		Save();
		// Runs after the slot change, so the piece zip counts see the new unit set.
		Piece.UpdateZipCountAll();
	}

	public static object InitUnit(string name)
	{
		// Creates and stores a fresh record only when none exists for the name; both branches
		// return null.
		if (!RuntimeServices.ToBool(_all_units[name]))
		{
			Unit unit = new Unit(name);
			_all_units[unit.name] = unit.to_hash;
			Save();
			return null;
		}
		else
		{
			return null;
		}
	}

	public static void RemoveUnit(int slot)
	{
		_unit_names[slot] = null;
		Unit[] slots = units;
		slots[RuntimeServices.NormalizeArrayIndex(slots, slot)] = null;
		Save();
		Piece.UpdateZipCountAll();
	}

	public static bool AddExp(int slot, int exp)
	{
		Unit[] slots = units;
		Unit unit = slots[RuntimeServices.NormalizeArrayIndex(slots, slot)];
		if (unit != null)
		{
			// Experience is changed only in memory; it reaches the save at the next `Save`, which
			// copies slot units into `_all_units`.
			unit.AddExp(exp);
			return true;
		}
		return false;
	}

	public static void ResetCoolDown()
	{
		int index = 0;
		Unit[] slots = units;
		int count = slots.Length;
		while (index < count)
		{
			if (slots[index] != null)
			{
				slots[index].ResetCoolDown();
			}
			index = checked(index + 1);
		}
	}

	public static void EncounterMonster()
	{
		Hash hash = null;
		bool random_mode = false;
		int cnt = ((ICollection)GameEnv.masterStages).Count;
		checked
		{
			if (random_mode)
			{
				int index = UnityEngine.Random.Range(0, cnt);
				hash = (GameEnv.masterStages[index] as Hash);
			}
			else
			{
				// Stage number wraps over the master stage list, e.g. stage 12 with 10 entries
				// uses entry 2.
				hash = (GameEnv.masterStages[stage % cnt] as Hash);
				string story_name = hash["story"] as string;
				string cutin_name = hash["cutin"] as string;
				Hash story = null;
				if (!string.IsNullOrEmpty(story_name))
				{
					story = (GameEnv.masterPictureStories[story_name] as Hash);
					if (story != (Hash)null)
					{
						Hash param = new Hash();
						param.Add("name", "PictureStory");
						param.Add("images", story["images"]);
						// Story and cut-in events are pushed before the `MonsterNew` event below,
						// so they are queued ahead of it; each one found also turns story mode on.
						PuzzleEvent.Push(param);
						is_story_mode = true;
					}
				}

				if (!string.IsNullOrEmpty(cutin_name))
				{
					story = (GameEnv.masterPictureStories[cutin_name] as Hash);
					if (story != (Hash)null)
					{
						Hash param = new Hash();
						param.Add("name", "PictureCutin");
						param.Add("images", story["images"]);
						PuzzleEvent.Push(param);
						is_story_mode = true;
					}
				}
			}
		}

		monster = new Monster(hash);
		Hash param2 = new Hash();
		param2.Add("name", "MonsterNew");
		param2.Add("monster", monster);
		PuzzleEvent.Push(param2);
	}

	[System.NonSerialized]
	public static Monster monster;

	public static void InitAccessPoint()
	{
		// Besides `Load`, this is the only place that assigns `data`; `Load` calls it before
		// `is_tester` gets its default, so on fresh data a debug build selects server index 1.
		data = SaveData.playerData;
		if (UnityEngine.Debug.isDebugBuild)
		{
			if (data["is_tester"] == null)
			{
				SaveData.server_name_index = 1; // TESTER
			}
		}
	}

	public static void Load()
	{
		data = SaveData.playerData;

		InitAccessPoint();

		// Checked before defaults are filled; a changed master version later makes `load_monster`
		// discard the saved monster.
		bool is_master_updated = check_master_version();

		// Each default below is written only for a missing key, so existing saved values are kept.
		if (data["flags"] == null)
		{
			data["flags"] = new Hash();
		}

		if (data["game_center_name"] == null)
		{
			data["game_center_name"] = "steve";
		}

		if (data["is_tester"] == null)
		{
			data["is_tester"] = false;
		}

		if (data["is_bgm_mute"] == null)
		{
			data["is_bgm_mute"] = false;
		}

		if (data["is_voice_mute"] == null)
		{
			data["is_voice_mute"] = false;
		}

		if (data["stage"] == null)
		{
			data["stage"] = 0;
		}

		if (data["lightning"] == null)
		{
			data["lightning"] = GameEnv.const_int("lightning_default", 0);
		}
		if (data["free_lightning"] == null)
		{
			data["free_lightning"] = GameEnv.const_int("free_lightning_default", 0);
		}
		if (data["high_score"] == null)
		{
			data["high_score"] = 0;
		}
		if (data["high_number"] == null)
		{
			data["high_number"] = 0;
		}
		if (data["high_sword_stack"] == null)
		{
			data["high_sword_stack"] = 0;
		}
		if (data["piece_count"] == null)
		{
			data["piece_count"] = 0;
		}
		if (data["high_piece_count"] == null)
		{
			data["high_piece_count"] = 0;
		}
		if (data["total_turn"] == null)
		{
			data["total_turn"] = 0;
		}
		if (data["total_lightning"] == null)
		{
			data["total_lightning"] = 0;
		}
		if (data["total_play_time"] == null)
		{
			data["total_play_time"] = 0;
		}
		if (data["reset_stages_json"] == null)
		{
			data["reset_stages_json"] = Utils.UtilsModule.Serialize(new List());
		}

		// Debug builds always end up with tester on, overriding any saved value.
		if (UnityEngine.Debug.isDebugBuild)
		{
			data["is_tester"] = true; // *** DEBUG ***
		}

		BgmEffector.isMute = isBgmMute;
		SoundEffector.isMute = isVoiceMute;

		// Order matters: unit records load before slot names (which look them up by name), and the
		// monster loads last because it reads `stage` and may push story events.
		load_all_units();
		load_unit_names();
		load_equipments();
		load_achievements();
		load_pieces_list();
		load_monster(is_master_updated);

		int free_reward_lightning_stage = Player.free_reward_lightning_stage;
		// Unlocks lightning once the stage reaches the configured threshold; it is never turned
		// back off here.
		if (stage >= free_reward_lightning_stage && !isLightningUnlocked) // first
		{
			isLightningUnlocked = true;
		}

		illegal_lightning_check();
		FiveRocksUnity.FiveRocks.SetUserId(SaveData.userLogin);
	}

	public static void illegal_lightning_check()
	{
		int limit = GameEnv.const_int("llegal_lightning", 1000);
		// A paid balance at or above the limit (default 1000) is reset to 0.
		if (lightning >= limit)
		{
			lightning = 0;
		}
	}

	public static bool check_master_version()
	{
		object ver = data["master_version"];

		// Treats any difference as an update, including a save with no stored version when the
		// master version is set; the new version is stored so the next check returns false.
		bool is_updated = !RuntimeServices.EqualityOperator(GameEnv.masterVersion, ver);
		if (is_updated)
		{
			Utils.UtilsModule.puts((new StringBuilder()).Append("master version ").Append(ver).Append(" => ").Append(GameEnv.masterVersion).ToString());
			data["master_version"] = GameEnv.masterVersion;
		}
		return is_updated;
	}

	public static void load_all_units()
	{
		if (data["all_units_json"] == null)
		{
			data["all_units_json"] = Utils.UtilsModule.Serialize(new Hash());
		}
		_all_units = (Utils.UtilsModule.Deserialize(data["all_units_json"] as string) as Hash);
	}

	public static void load_unit_names()
	{
		if (data["unit_names_json"] == null)
		{
			// Default is three empty slot names, one per entry of `units`.
			data["unit_names_json"] = Utils.UtilsModule.Serialize(new List(new object[3], true));
		}

		_unit_names = (Utils.UtilsModule.Deserialize((string)data["unit_names_json"]) as List);

		int index;

		// Iterates over the three slots; a name whose record is missing is logged and rebuilt as a
		// new `Unit` from the name alone.
		for (index = 0; index < units.Length; index = checked(index + 1))
		{
			string name = (_unit_names[index] as string);
			if (!string.IsNullOrEmpty(name))
			{
				Hash hash = allUnits[name] as Hash;
				if ((hash != (Hash)null))
				{
					Unit[] slots = units;
					slots[RuntimeServices.NormalizeArrayIndex(slots, index)] = new Unit(hash);
				}
				else
				{
					Utils.UtilsModule.error((new StringBuilder()).Append("cound not found unit_data(").Append(name).Append(")").ToString());
					Unit[] slots = units;
					slots[RuntimeServices.NormalizeArrayIndex(slots, index)] = new Unit(name); // retry
				}
			}
			else
			{
				Unit[] slots = units;
				slots[RuntimeServices.NormalizeArrayIndex(slots, index)] = null;
			}
		}
	}

	public static void load_equipments()
	{
		if (data["weapons_json"] == null)
		{
			data["weapons_json"] = Utils.UtilsModule.Serialize(new Hash());
		}
		if (data["helms_json"] == null)
		{
			data["helms_json"] = Utils.UtilsModule.Serialize(new Hash());
		}

		_weapons = (Utils.UtilsModule.Deserialize(data["weapons_json"] as string) as Hash);
		_helms = (Utils.UtilsModule.Deserialize(data["helms_json"] as string) as Hash);
	}

	public static void load_achievements()
	{
		if (data["achievements_json"] == null)
		{
			data["achievements_json"] = Utils.UtilsModule.Serialize(new List());
		}

		_achievements = (Utils.UtilsModule.Deserialize(data["achievements_json"] as string) as List);
	}

	public static void load_pieces_list()
	{
		if (data["pieces_json"] == null)
		{
			// A save without a piece list starts with the stage-0 layout.
			data["pieces_json"] = STAGE0_PIECES;
		}
		saved_pieces = (Utils.UtilsModule.Deserialize(data["pieces_json"] as string) as List);
	}

	public static void load_monster(bool is_master_updated)
	{
		if (data["monster_json"] == null)
		{
			// Stores serialized null, which deserializes to a non-hash, so `saved` is null and a
			// new monster is encountered.
			data["monster_json"] = Utils.UtilsModule.Serialize(null);
		}

		Hash saved = (Utils.UtilsModule.Deserialize((string)data["monster_json"]) as Hash);


		// A saved monster is merged with its master stage entry only when the master data is
		// unchanged; otherwise a fresh monster is built for the current stage.
		if ((saved != (Hash)null) && !is_master_updated)
		{
			int cnt = ((ICollection)GameEnv.masterStages).Count;
			checked
			{
				object hash = GameEnv.masterStages[stage % cnt];
				monster = new Monster(saved, (hash as Hash)); // rebuild : master + saved
			}
		}
		else
		{
			EncounterMonster(); // build from next-master
		}
	}

	public static void Save()
	{

		// Copies each occupied slot's current state into `_all_units` first, so the serialized
		// unit records include progress made since the last save.
		int index = 0;
		Unit[] slots = units;
		int count = slots.Length;
		while (index < count)
		{
			if (slots[index] != null)
			{
				_all_units[slots[index].name] = slots[index].to_hash;
			}
			index = checked(index + 1);
		}
		data["all_units_json"] = Utils.UtilsModule.Serialize(_all_units);
		data["unit_names_json"] = Utils.UtilsModule.Serialize(_unit_names);
		data["weapons_json"] = Utils.UtilsModule.Serialize(_weapons);
		data["helms_json"] = Utils.UtilsModule.Serialize(_helms);
		data["achievements_json"] = Utils.UtilsModule.Serialize(_achievements);
		data["monster_json"] = Utils.UtilsModule.Serialize((monster == null) ? null : monster.to_hash);

		List pieces = new List();
		int indexx = 0;
		// Collects every piece in the same four-value layout that `load_pieces_list` reads back.
		Piece[] allPieces = Piece.FindAll();
		int pieceTotal = allPieces.Length;
		while (indexx < pieceTotal)
		{
			pieces.Add(new List(new object[]{
			allPieces[indexx].colorIndex,
			allPieces[indexx].lineX,
			allPieces[indexx].lineY,
			allPieces[indexx].zipCount
		}, true));
			indexx = checked(indexx + 1);
		}

		// The layout is written only past stage 0, so at stage 0 the stored layout (by default the
		// stage-0 one) is left unchanged.
		if (stage > 0)
		{
			data["pieces_json"] = Utils.UtilsModule.Serialize(pieces);
		}

		// Only this step makes the changes visible through `SaveData`; setters alone leave them in
		// the local hash.
		SaveData.playerData = data;
		SaveData.version = 1;

		Utils.UtilsModule.puts("++ player data is saved ++");
	}

	public static void ResetAllData()
	{
		// `Load` then fills every default and rebuilds all collections from the empty hash.
		SaveData.playerData = new Hash();
		Load();
	}

	public static void ResetStage()
	{
		// Keeps everything except stage, monster and pieces; the null monster makes `Load`
		// encounter a new one, and the empty piece list loads no pieces.
		data["stage"] = 1;
		data["monster_json"] = null;
		data["pieces_json"] = Utils.UtilsModule.Serialize(new List());
		SaveData.playerData = data;
		Load();
	}

	public static void ResetAchievements()
	{
		// Cleared in memory and reloaded as an empty list; nothing is written to `SaveData` until
		// the next `Save`.
		data["achievements_json"] = null;
		load_achievements();
	}

	public static bool HasWeapon(string unit, int grade)
	{
		List hash = _weapons[unit] as List;
		checked
		{
			// Each unit's list holds a count per grade index; a missing list or a grade past its
			// end reads as not owned.
			return (hash != (List)null) && ((((ICollection)hash).Count > grade) ? (RuntimeServices.UnboxInt32(hash[grade]) > 0) : false);
		}
	}

	public static void AddWeapon(string unit, int grade)
	{
		if (!RuntimeServices.ToBool(_weapons[unit]))
		{
			_weapons[unit] = new List();
		}

		List list = _weapons[unit] as List;

		// Pads the list with zeros through the requested grade, e.g. list [1] with grade 3 becomes
		// [1,0,0,0], and the increment below makes it [1,0,0,1].
		if (((ICollection)list).Count <= grade)
		{
			int last = checked(grade + 1);
			int step = (last < ((ICollection)list).Count) ? -1 : 1;
			for (int i = ((ICollection)list).Count; i != last; i += step)
			{
				list.Add(0);
			}
		}

		checked
		{
			list[grade] = RuntimeServices.UnboxInt32(list[grade]) + 1;
		}
		Utils.UtilsModule.p(weapons);
		Save();
	}

	public static void AddHelm(string unit, int grade)
	{
		if (!RuntimeServices.ToBool(_helms[unit]))
		{
			_helms[unit] = new List();
		}

		List list = _helms[unit] as List;

		// Same zero-padding and per-grade counting as `AddWeapon`, kept in the helm table.
		if (((ICollection)list).Count <= grade)
		{
			int last = checked(grade + 1);
			int step = (last < ((ICollection)list).Count) ? -1 : 1;
			for (int i = ((ICollection)list).Count; i != last; i += step)
			{
				list.Add(0);
			}
		}

		checked
		{
			list[grade] = RuntimeServices.UnboxInt32(list[grade]) + 1;
		}
		Utils.UtilsModule.p(helms);
		Save();
	}

	public static bool IsAchieved(string name)
	{
		// Requires the name in both the master table and the player's list; with no master table
		// everything reads as not achieved.
		return (GameEnv.masterAchievement != null ? GameEnv.masterAchievement.ContainsKey(name) ? _achievements.Contains(name) : false : false);
	}

	public static void AddAchievement(string name)
	{
		if (GameEnv.masterAchievement == null)
		{
			return;
		}

		if (!GameEnv.masterAchievement.ContainsKey(name))
		{
			Utils.UtilsModule.error((new StringBuilder()).Append("cound not found Achievement '").Append(name).Append("'").ToString());
			return;
		}

		// Each achievement is granted once; repeats do nothing.
		if (!_achievements.Contains(name))
		{
			Hash hash = GameEnv.masterAchievement[name] as Hash;
			int point = RuntimeServices.UnboxInt32(hash["point"]);

			Utils.UtilsModule.puts((new StringBuilder()).Append("*** add achievements '").Append(name).Append("' ***").ToString());

			// Added before `AddLightning`, whose `Save` then persists both the achievement and the
			// point reward.
			_achievements.Add(name);

			AddLightning(point);

			object android_id = hash["android_id"];

			Hash param = new Hash();
			param.Add("name", "Achievement");
			param.Add("id", android_id);
			param.Add("lightning", point);
			PuzzleEvent.Push(param);
		}
	}

	////////////////
	// class/reward

	[System.NonSerialized]
	protected static Hash _reward;

	public static bool hasReward
	{
		get
		{
			return _reward != (Hash)null;
		}
	}

	public static void check_lightning_unlock()
	{
		int free_reward_lightning_stage = Player.free_reward_lightning_stage;
		if (!isLightningUnlocked)
		{
			isLightningUnlocked = (stage >= free_reward_lightning_stage); // first
		}
	}

	public static void AddReward(Hash @params)
	{
		// Queues a pending reward only when its date differs from the last claimed date and it
		// carries a lightning entry; the amount queued is the free limit (default 5), not the
		// incoming value.
		string reward_date = @params["date"] as string;

		if ((reward_date != rewardDate) && @params["lightning"] != null)
		{

			int @const = GameEnv.const_int("free_lightning_limit", 5);

			Hash param = new Hash();
			param.Add("name", "Reward");
			param.Add("date", reward_date);
			param.Add("lightning", @const);
			// Records the free balance at queue time, before the reward is applied.
			param.Add("old_value", freeLightning);
			_reward =  param;
		}
	}

	public static void PushReward()
	{
		check_lightning_unlock();

		if (isLightningUnlocked && hasReward)
		{
			// The date is stored before `AddFreeLightning`, whose `Save` persists it, so the same
			// date is not rewarded twice.
			rewardDate = _reward["date"] as string;
			int num = (int)RuntimeServices.UnboxInt32(_reward["lightning"]);
			AddFreeLightning(num);
			// The queued hash itself becomes the event, then the pending reward is cleared so it
			// fires only once.
			PuzzleEvent.Push(_reward);
			_reward = null;
		}
	}

	public static int free_reward_lightning_stage
	{
		get
		{
			// A missing, zero or otherwise false config value falls back to stage 1.
			return RuntimeServices.ToBool(GameEnv.@const["free_reward_lightning_stage"]) ? (int)RuntimeServices.UnboxInt32(GameEnv.@const["free_reward_lightning_stage"]) : 1;
		}
	}

	public static int special_reward_lightning_stage
	{
		get
		{
			return GameEnv.const_int("special_reward_lightning_stage", -1);
		}
	}

	public static void PushSpecialLightningReward()
	{
		int nn = special_reward_lightning_stage;
		// Fires once, on exactly the configured stage; with the default -1 it matches no stage
		// value set in this class.
		if (stage == nn && !isSendSpecialLightning)
		{
			isSendSpecialLightning = true;
			push_special_lightning_reward();
		}
	}

	public static void push_special_lightning_reward()
	{
		int num = 0;
		num = GameEnv.const_int("special_reward_lightning", 1);

		// android
		num = GameEnv.const_int("special_reward_lightning_4android", 1);

		// Added to paid lightning without a save here, so it persists at the next `Save`.
		lightning = checked(lightning + num);

		Hash param = new Hash();
		param.Add("name", "Reward");
		param.Add("lightning", num);

		PuzzleEvent.Push(param);
	}

	public static void RequestReview()
	{
		int n = GameEnv.const_int("review_stage", 11);
		// Asks again after each client version change once the stage reaches the threshold
		// (default 11); `CompleteRequestReview` stores the version that stops the request.
		if (stage >= n && reviewVersion !=  App.clientVersion)
		{
			Hash param = new Hash();
			param.Add("name", "RequestReview");
			PuzzleEvent.Push(param);
		}
	}

	public static void CompleteRequestReview()
	{
		reviewVersion = App.clientVersion;
		Save();
	}
}
