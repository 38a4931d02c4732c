/*
 * Exercises the game's core state through its static classes after Harness resets the engine and
 * the shared statics, covering Player save data, lightning, gods and their levels, monsters,
 * achievements and rewards, puzzle drop tables and the event queue, the server API and text
 * lookup. Most tests check what the game reported by reading PuzzleEvent.queue, which Events
 * flattens into a comma-separated list of event names. All of this state is static, so each test
 * starts with Harness.Boot (or Harness.Reset), and test parallelism is switched off for the whole
 * assembly.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;
using SC = ServerConnection.StatusCode;

public class CoreTests {
	/// <summary>
	/// Joins the names of every queued event in queue order, for example "PictureCutin,MonsterNew".
	/// An empty queue gives the empty string, and later asserts use that to prove that nothing was
	/// queued.
	/// </summary>
	static string Events() {
		return string.Join(",", PuzzleEvent.queue.Cast<Hash>().Select(h => h["name"]));
	}

	[Fact]
	public void PlayerSaveLoadsDefaultsAndRoundTrips() {
		Harness.Boot();
		// The expected highScore is written as 0UL because Assert.Equal compares the boxed values,
		// and a boxed int 0 does not equal a boxed ulong 0.
		Assert.Equal(new object[] { 0, 0, 0, 0UL, "steve", false, false, 56, "slime", false }, new object[] { Player.stage, Player.lightning, Player.freeLightning, Player.highScore, Player.gameCenterName, Player.isTester, Player.isBgmMute, Player.savedPieces.Count, Player.monster.name, Player.isLightningUnlocked });
		Assert.True(Player.units.All(u => u == null) && Player.allUnits.Count == 0 && Player.weapons.Count == 0);
		Hash st = Player.status;
		// The key array and the expected array line up position by position, so a status key added
		// here needs a matching entry in both arrays.
		Assert.Equal(new object[] { false, 0, 0, 0, 0, 0, 0, 0, "[]", 1 }, new[] { "is_voice_mute", "high_number", "high_sword_stack", "piece_count", "high_piece_count", "total_turn", "total_lightning", "total_play_time", "reset_stages_json", "master_version" }.Select(k => st[k]));
		// Each of these changes is expected to be saved: Harness.Restart reopens the same prefs
		// file, and the assert below reads the values back.
		Player.stage = 3;
		Player.EncounterMonster();
		Player.monster.Damage(20);
		Player.AddFreeLightning(2);
		Player.PlaceUnit(1, "athena");
		Player.AddExp(1, 12);
		Player.AddHelm("athena", 0);
		Player.AddWeapon("athena", 1);
		Player.AddAchievement("level_5");
		Harness.Restart();
		// Medusa comes back at 100 hp even though it took 20 damage before the restart, so the
		// damage is not expected to survive a reload.
		Assert.Equal(new object[] { 3, 1, 2, "athena", 2, 2, true, true, "medusa", 100, true, 0 }, new object[] { Player.stage, Player.lightning, Player.freeLightning, Player.units[1].name, Player.units[1].lv, Player.units[1].exp, Player.HasWeapon("athena", 1), Player.IsAchieved("level_5"), Player.monster.name, Player.monster.hp, Player.isLightningUnlocked, Player.savedPieces.Count });
		Assert.Equal(1, ((List)Player.helms["athena"])[0]);
		// Raising the in-memory master version and then calling Load is expected to change the
		// current monster's hp from 100 to 120.
		GameEnv.master["version"] = 2;
		Player.Load();
		Assert.Equal(120, Player.monster.hp);
		// ResetStage goes back to stage 1 with a fresh 40 hp harpy, and it keeps the placed god
		// and the lightning.
		Player.ResetStage();
		Assert.Equal(new object[] { 1, "harpy", 40, "athena", 1 }, new object[] { Player.stage, Player.monster.name, Player.monster.hp, Player.units[1].name, Player.lightning });
		// ResetAllData is expected to return to the defaults checked at the start, including
		// achievements, owned gods and the god slots.
		Player.ResetAllData();
		Assert.Equal(new object[] { 0, 0, "slime", false, 0, 56 }, new object[] { Player.stage, Player.lightning, Player.monster.name, Player.IsAchieved("level_5"), Player.allUnits.Count, Player.savedPieces.Count });
		Assert.Null(Player.units[1]);
	}

	[Fact]
	public void LightningSpendsFreeFirstAndClamps() {
		Harness.Boot();
		// Free lightning is spent before paid lightning. With 3 free and 10 paid, using 2 leaves 1
		// and 10; using 5 then takes the last free one and 4 paid, leaving 0 and 6.
		Player.AddLightning(10);
		Player.AddFreeLightning(3);
		Player.UseLightning(2);
		Assert.Equal(new[] { 1, 10 }, new[] { Player.freeLightning, Player.lightning });
		Player.UseLightning(5);
		Assert.Equal(new[] { 0, 6 }, new[] { Player.freeLightning, Player.lightning });
		// Two grants of 4 free lightning end at 5, not 8, so free lightning is expected to stop at
		// 5; totalLightning adds paid and free, 6 + 5 = 11.
		Player.AddFreeLightning(4);
		Player.AddFreeLightning(4);
		Assert.Equal(new[] { 5, 11 }, new[] { Player.freeLightning, Player.totalLightning });
		// 6 + 993 = 999 passes the check unchanged. One more makes 1000, and after the reload the
		// test expects lightning 0 and the default 56 saved pieces.
		Player.AddLightning(993);
		Player.illegal_lightning_check();
		Assert.Equal(999, Player.lightning);
		Player.AddLightning(1);
		Player.Load();
		Assert.Equal(new[] { 0, 56 }, new[] { Player.lightning, Player.savedPieces.Count });
	}

	[Fact]
	public void GodsPlaceLevelAndGrow() {
		Harness.Boot();
		// The queue is cleared so that the event count below includes only events caused by this
		// test.
		PuzzleEvent.Clear();
		Player.PlaceUnit(0, "hermes");
		Assert.True(Player.HasUnit("hermes"));
		// The sum spells out three level costs plus 3 extra exp, so hermes is expected at level 4
		// with 3 exp left and one UnitLevelUp event per level. AddExp on the empty slot 2 returns
		// false.
		Assert.True(Player.AddExp(0, 10 + 15 + 20 + 3));
		Assert.False(Player.AddExp(2, 5));
		Assert.Equal(new[] { 4, 3, 0 }, new[] { Player.units[0].lv, Player.units[0].exp, Player.lightning });
		Assert.Equal("UnitLevelUp,UnitLevelUp,UnitLevelUp", Events());
		// A huge grant is expected to stop at level 20 with 0 exp. The queue then holds 3 + 16 + 3
		// events: the three earlier level-ups, sixteen from level 4 to 20, and three more.
		Player.AddExp(0, 100000);
		Assert.Equal(new[] { 20, 0, 6 }, new[] { Player.units[0].lv, Player.units[0].exp, Player.lightning });
		Assert.True(Player.IsAchieved("level_5") && Player.IsAchieved("level_20") && !Player.IsAchieved("level_30"));
		Assert.Equal(3 + 16 + 3, PuzzleEvent.queue.Count);
		// After a helm is added, the same grant reaches level 30, which counts as the maximum
		// level.
		Player.AddHelm("hermes", 2);
		Player.AddExp(0, 100000);
		Assert.Equal(30, Player.units[0].lv);
		Assert.True(Player.IsAchieved("level_30") && Player.units[0].isLevelMax);
		// RemoveUnit empties the slot and ownership. InitUnit followed by PlaceUnit brings hermes
		// back at level 30, so the god's level is expected to outlive its removal.
		Player.RemoveUnit(0);
		Assert.False(Player.HasUnit("hermes"));
		Assert.Null(Player.units[0]);
		Player.InitUnit("hermes");
		Player.PlaceUnit(2, "hermes");
		Assert.Equal(30, Player.units[2].lv);
		Player.PlaceUnit(1, "athena");
		Unit a = Player.units[1];
		// One cool-down step plus one turn leaves coolDownCount at 5 with the skill blocked, and
		// ResetCoolDown makes the skill usable again.
		a.DoCoolDown();
		a.AddTurn();
		Assert.Equal(5, a.coolDownCount);
		Assert.False(a.canUseSkill);
		Player.ResetCoolDown();
		Assert.True(a.canUseSkill);
		// Athena's level 1 atk is 0.14. Atk values are compared to 4 decimals because float
		// products are inexact.
		Assert.Equal(0.14f, a.atk, 4);
		// 25 exp from level 1 covers the 10 + 15 costs and reaches level 3. The atk asserts below
		// multiply 0.14 by 1.1 and then by a weapon factor: 1.2 with weapon 2, and 1.4 once weapon
		// 0 is also held.
		Player.AddExp(1, 25);
		Assert.Equal(new[] { 3, 4 }, new[] { a.lv, a.maxCoolDownCount });
		// Adding weapon 2 twice is harmless. Owning weapon 2 is not expected to imply weapons 1 or
		// 3, or any weapon for a god that was never given one.
		Player.AddWeapon("athena", 2);
		Player.AddWeapon("athena", 2);
		Assert.True(Player.HasWeapon("athena", 2) && !Player.HasWeapon("athena", 1) && !Player.HasWeapon("athena", 3) && !Player.HasWeapon("zeus", 0));
		Assert.Equal(0.14f * 1.1f * 1.2f, a.atk, 4);
		Player.AddWeapon("athena", 0);
		Assert.Equal(0.14f * 1.1f * 1.4f, a.atk, 4);
		// The player's atk is expected to be 1 plus the atk of each placed god, here athena in
		// slot 1 and hermes in slot 2.
		Assert.Equal(1f + a.atk + Player.units[2].atk, Player.atk, 4);
	}

	[Fact]
	public void MonsterEncountersDamagesAndHeals() {
		Harness.Boot();
		PuzzleEvent.Clear();
		// isStoryMode is set to false first, so the assert below shows that encountering the stage
		// 11 monster turns story mode on.
		Player.isStoryMode = false;
		Player.stage = 11;
		Player.EncounterMonster();
		// The cut-in is queued before MonsterNew, and MonsterNew carries the very same Monster
		// object as Player.monster.
		Assert.Equal("PictureCutin,MonsterNew", Events());
		Assert.Equal(new object[] { "medusa", 120, true }, new object[] { Player.monster.name, Player.monster.hp, Player.isStoryMode });
		Assert.Same(Player.monster, ((Hash)PuzzleEvent.queue[1])["monster"]);
		PuzzleEvent.Clear();
		Player.stage = 13;
		Player.EncounterMonster();
		// At stage 13 a story picture plays instead of a cut-in, and its first image is
		// underworld_1.
		Assert.Equal("PictureStory,MonsterNew", Events());
		Assert.Equal("underworld_1", ((List)((Hash)PuzzleEvent.queue[0])["images"])[0]);
		Player.monster.Damage(-5);
		Assert.Equal(250, Player.monster.hp);
		// Overkill damage is expected to stop hp at 0, and AddTurn on a dead monster queues no
		// event.
		Player.monster.Damage(300);
		PuzzleEvent.Clear();
		Player.monster.AddTurn();
		Assert.True(Player.monster.isDead && Player.monster.hp == 0 && PuzzleEvent.queue.Count == 0);
		Player.stage = 4;
		Player.EncounterMonster();
		PuzzleEvent.Clear();
		Monster m = Player.monster;
		m.Damage(20);
		// AddTurn returns false while turns remain. The turn counter reads 24 after the first
		// turn, while totalTurn counts up from 1.
		Assert.False(m.AddTurn());
		Assert.Equal(new[] { 165, 24, 1 }, new[] { m.hp, m.turn, m.totalTurn });
		Assert.Equal(5, ((Hash)PuzzleEvent.Shift())["value"]);
		m.Damage(3);
		m.AddTurn();
		Assert.Equal("MonsterHeal", Events());
		// Forcing turn to 1 makes the next AddTurn return true and start the counter again at 25.
		m.turn = 1;
		m.Damage(50);
		Assert.True(m.AddTurn());
		Assert.Equal(new[] { 180, 25, 3 }, new[] { m.hp, m.turn, m.totalTurn });
	}

	[Fact]
	public void AchievementsAndRewardsPayOnce() {
		Harness.Boot();
		PuzzleEvent.Clear();
		// Achieving level_10 twice pays its 2 lightning once, and an unknown id is ignored.
		Player.AddAchievement("level_10");
		Player.AddAchievement("level_10");
		Player.AddAchievement("nope");
		Assert.True(Player.IsAchieved("level_10") && !Player.IsAchieved("nope") && !Player.IsAchieved("level_5"));
		Assert.Equal(2, Player.lightning);
		// The event id gets an achievement_ prefix. The empty Events() afterwards proves that only
		// one event was queued.
		Hash e = PuzzleEvent.Shift();
		Assert.Equal(new object[] { "Achievement", "achievement_level_10", 2, "" }, new object[] { e["name"], e["id"], e["lightning"], Events() });
		// At the default stage 0 the pushed reward stays pending, and lightning is still locked.
		Player.AddFreeLightning(1);
		Player.AddReward(new Hash { { "date", "d1" }, { "lightning", 1 } });
		Player.PushReward();
		Assert.True(Player.hasReward && !Player.isLightningUnlocked);
		// At stage 2 the reward pays out: the event reports 5 lightning and the old free value of
		// 1, and the reward date d1 is recorded.
		Player.stage = 2;
		Player.PushReward();
		e = PuzzleEvent.Shift();
		Assert.Equal(new object[] { false, 5, "d1", "Reward", 5, 1 }, new object[] { Player.hasReward, Player.freeLightning, Player.rewardDate, e["name"], e["lightning"], e["old_value"] });
		// Neither a reward with the already used date d1 nor one without lightning is expected to
		// set hasReward.
		Player.AddReward(new Hash { { "date", "d1" }, { "lightning", 1 } });
		Player.AddReward(new Hash { { "date", "d2" } });
		Assert.False(Player.hasReward);
		// Two pushes pay the special reward once: the 2 lightning from level_10 plus 3 gives 5.
		Player.stage = 5;
		Player.PushSpecialLightningReward();
		Player.PushSpecialLightningReward();
		Assert.Equal(5, Player.lightning);
		Assert.Equal(3, PuzzleEvent.Shift()["lightning"]);
		// RequestReview is silent at stage 5 and fires at stage 11. Once completed it stays
		// silent, and the client version is stored as the reviewed one.
		Player.RequestReview();
		Assert.Equal("", Events());
		Player.stage = 11;
		Player.RequestReview();
		Assert.Equal("RequestReview", Events());
		PuzzleEvent.Clear();
		Player.CompleteRequestReview();
		Player.RequestReview();
		Assert.Equal("", Events());
		Assert.Equal(App.clientVersion, Player.reviewVersion);
	}

	[Fact]
	public void PuzzleStatusDropsAndEventQueue() {
		Harness.Boot();
		// With arguments 0 and 1 the drop table gives piece1 30, piece4 0, piece5 5 and no
		// saboteur.
		PuzzleStatus.Init(0, 1);
		Hash d = PuzzleStatus.data;
		Assert.Equal(new object[] { 30, 0, 5, 0 }, new object[] { d["drop:piece1"], d["drop:piece4"], d["drop:piece5"], d["drop:saboteur"] });
		// Calling Init again with the same arguments keeps the same data Hash and does not reset
		// dropCount.
		PieceGenerator.dropCount = 7;
		PuzzleStatus.Init(0, 1);
		Assert.Same(d, PuzzleStatus.data);
		Assert.Equal(7, PieceGenerator.dropCount);
		// Changing the first argument to 7 gives piece4 20 and saboteur 3, and resets dropCount to
		// 0.
		PuzzleStatus.Init(7, 1);
		Assert.Equal(new object[] { 20, 3, 0 }, new object[] { PuzzleStatus.data["drop:piece4"], PuzzleStatus.data["drop:saboteur"], PieceGenerator.dropCount });
		// A second argument of 4 raises the saboteur weight to 5.
		PuzzleStatus.Init(7, 4);
		Assert.Equal(5, PuzzleStatus.data["drop:saboteur"]);
		PuzzleEvent.Clear();
		// The queue is first in, first out, and Shift on an empty queue returns null.
		PuzzleEvent.Push(new Hash { { "name", "A" } });
		PuzzleEvent.Push(new Hash { { "name", "BrokePiece" } });
		Assert.Equal("A", PuzzleEvent.Shift()["name"]);
		Assert.Equal("BrokePiece", PuzzleEvent.Shift()["name"]);
		Assert.Null(PuzzleEvent.Shift());
		PuzzleEvent.Push(new Hash { { "name", "A" } });
		PuzzleEvent.Clear();
		Assert.Empty(PuzzleEvent.queue);
	}

	[Fact]
	public void ServerAnswersFromLocalMaster() {
		Harness.Boot();
		ServerConnection api = ServerConnection.instance;
		var got = new System.Collections.Generic.List<SC>();
		// Clearing master and texts first makes the calls below load them again.
		GameEnv.master = GameEnv.texts = null;
		api.GetMaster(s => got.Add(s));
		api.GetMasterTexts("en", s => got.Add(s));
		// An unknown language code is expected to report WwwError rather than Ok.
		api.GetMasterTexts("zz", s => got.Add(s));
		Assert.Equal(new[] { SC.Ok, SC.Ok, SC.WwwError }, got);
		Assert.Equal(new object[] { 1, 8, "Slime" }, new object[] { GameEnv.masterVersion, GameEnv.masterStages.Count, GameEnv.texts["slime"] });
		Hash r = null;
		// A truncated JSON reports JsonError and api_version 2 reports ApiVersionError. Version 1
		// with an unknown error code reports UnkownError, and server_status is still recorded.
		api.run_callback("{\"api_version\":2", (s, h) => got.Add(s));
		api.run_callback("{\"api_version\":2}", (s, h) => got.Add(s));
		api.run_callback("{\"api_version\":1,\"server_status\":\"busy\",\"error_status_code\":\"Boom\"}", (s, h) => { got.Add(s); r = h; });
		Assert.Equal(new[] { SC.JsonError, SC.ApiVersionError, SC.UnkownError }, got.Skip(3));
		Assert.Equal(new object[] { "busy", "Boom" }, new object[] { GameEnv.server_status, r["error_status_code"] });
		// Each of these error names maps to the StatusCode member with the same name.
		foreach (string n in new[] { "RecordInvalid", "RecordNotFound", "SessionIdError", "LoginIdIsNotCompatible", "NoGemError", "NoStarError", "InvadeError", "ApiArgError" })
			Assert.Equal(Enum.Parse<SC>(n), api.status_code(new Hash { { "error_status_code", n } }));
		Assert.Equal(SC.Ok, api.status_code(new Hash { { "api_version", 1 } }));
		// The key is the MD5 of the JSON text followed by the salt string, so pairing that key
		// with a different JSON text must make parse_hash_with_key return null.
		string json = "{\"a\":1}", key = EncryptedPlayerPrefs.Md5(json + "HASH_SALT_PLACEHOLDER");
		Assert.Equal(1, api.parse_hash_with_key(new Hash { { "json", json }, { "key", key } })["a"]);
		Assert.Null(api.parse_hash_with_key(new Hash { { "json", "{\"a\":2}" }, { "key", key } }));
		// The post is expected to fail only with server_name_index 3 while root points at a
		// missing folder; with root restored, the same index succeeds. Root is put back so that
		// later loads find the files.
		string root = Resources.root;
		Resources.root = "/nonexistent";
		got.Clear();
		api.PostPlayerStatus("e", Player.status, s => got.Add(s));
		api.PostPurchaseStatus("p", "t", "r", Player.status, s => got.Add(s));
		SaveData.server_name_index = 3;
		api.PostPlayerStatus("e", Player.status, s => got.Add(s));
		Resources.root = root;
		api.PostPlayerStatus("e", Player.status, s => got.Add(s));
		api.PostPurchaseStatus("p", "t", "r", Player.status, s => got.Add(s));
		Assert.Equal(new[] { SC.Ok, SC.Ok, SC.WwwError, SC.Ok, SC.Ok }, got);
	}

	[Fact]
	public void TextLooksUpAndFills() {
		// Reset without Boot leaves GameEnv.texts null, so a key comes back unchanged.
		Harness.Reset();
		Assert.Equal("slime", I18N.Text("slime"));
		// With no texts, %0 is filled from the argument, while %1, which has no argument, stays as
		// written.
		Assert.Equal("Stage 3 : %1", I18NModule._("Stage %0 : %1", 3));
		GameEnv.texts = new Hash { { "slime", "Slime" }, { "k", "%1 %0 %2% %10" } };
		Assert.Equal("Slime", I18N.Text("slime"));
		Assert.Equal("gone", I18N.Text("gone"));
		Assert.Equal("Slime", I18NModule._("slime"));
		// Placeholders are filled by index: %1 becomes b, %0 becomes a and %2 becomes 1.5,
		// followed by the literal %. %10 is read as index 10 rather than %1 followed by 0, and
		// with only three arguments it stays as written.
		Assert.Equal("b a 1.5% %10", I18NModule._("k", "a", "b", 1.5));
	}
}
