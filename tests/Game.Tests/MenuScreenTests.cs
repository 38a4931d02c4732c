/*
 * Drives the menu screens through scripted input and checks the text dump that the harness
 * returns. Each test boots the game with Harness.Boot, sometimes with "--debug". It then passes
 * command strings such as click, press, drag, release, wait seconds and show to Harness.Run. It
 * asserts on the returned text or reads static Player, SaveData and GameEnv state directly.
 * Because that state is static, each test starts with Boot, and some tests edit master data in
 * place. Several assertions fall partway through an animation, so changing a wait length can move
 * a check to the other side of a transition.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuScreenTests {
	/// <summary>
	/// Looks up the GameObject named after the component type's simple name, so
	/// Overlay&lt;ExtraOverlay&gt;() finds "ExtraOverlay". It returns null when no such object
	/// exists, which lets tests assert that an overlay has closed.
	/// </summary>
	static T Overlay<T>() where T : Component {
		GameObject go = GameObject.Find(typeof(T).Name);
		return go == null ? null : go.GetComponent<T>();
	}

	[Fact]
	public void SettingsShowsTheVersionSignInMessagesAndSavesTheSoundSwitches() {
		Harness.Boot();
		string s = Harness.Run("click Settings", "wait 1", "show");
		// The expected label is built from App.clientVersion, so the assertion follows the
		// constant rather than a fixed number.
		Assert.Contains("Label: \"MUJO v" + App.clientVersion + "\"", s);
		Assert.Contains("Label: \"Help\"", s);
		// Without a Google Play sign-in, the leaderboard item and the achievements item show the
		// same message. Each message is dismissed with OK before the next click.
		Assert.Contains("Please sign in to Google Play.", Harness.Run("click Google Play - Leaderboard", "wait 1", "show"));
		Harness.Run("click OK", "wait 1");
		Assert.Contains("Please sign in to Google Play.", Harness.Run("click Google Play - Achievements", "wait 1", "show"));
		Harness.Run("click OK", "wait 1");
		s = Harness.Run("click SE", "click BGM", "show");
		// Clicking both switches turns both off, so exactly two off images must appear in the
		// dump.
		Assert.Equal(2, Regex.Matches(s, @"Switch \[switch_off\]").Count);
		// Clicking SE again switches it back on and plays menu_tap. The trailing newline stops a
		// longer sound name from matching.
		Assert.Contains("sound menu_tap\n", Harness.Run("click SE"));
		// After the restart, the saved flags show that the SE switch is stored as
		// Player.isVoiceMute and the BGM switch as Player.isBgmMute.
		Harness.Restart();
		Assert.False(Player.isVoiceMute);
		Assert.True(Player.isBgmMute);
		// The regex requires the SE label before the BGM label, each followed by its own switch
		// image, so the two switches cannot be confused.
		Assert.Matches("\"SE\"\\s+Switch \\[switch_on\\][^\"]*\"BGM\"\\s+Switch \\[switch_off\\]", Harness.Run("click Settings", "wait 1", "show"));
	}

	[Fact]
	public void SettingsItemsCloseItAndOpenTheirOverlaysAndHelpTurnsThePages() {
		Harness.Boot();
		// One unlocked achievement gives the list one checked entry (level 10) and one unchecked
		// entry (level 5) to assert on.
		Player.AddAchievement("level_10");
		Harness.Run("click Settings", "wait 1");
		// The god list is not yet shown 0.2 s after the click, but it is after another 0.1 s.
		// Settings has fully closed a second later.
		Assert.DoesNotContain("GODS", Harness.Run("click God List", "wait 0.2", "show"));
		string s = Harness.Run("wait 0.1", "show");
		Assert.Contains("GODS", s);
		Assert.DoesNotContain("MUJO v", Harness.Run("wait 1", "show"));
		s = Harness.Run("click Close", "wait 1", "click Settings", "wait 1", "click Achievements", "wait 1.5", "show");
		Assert.Contains("Label: \"[ ] God Level 5\"", s);
		Assert.Contains("Label: \"[x] God Level 10\"", s);
		Assert.DoesNotContain("MUJO v", s);
		// Stage 1 reached: stage 0's help (3 images) and stage 1's story (2).
		Player.stage = 1;
		// At stage 1, Help has five pages. Four Next clicks stay inside Help, and the fifth closes
		// it.
		s = Harness.Run("click Close", "wait 1", "click Settings", "wait 1", "click Help", "wait 1", "show");
		Assert.Contains("Title: \"HOW TO PLAY\"", s);
		Assert.DoesNotContain("MUJO v", s);
		Assert.Contains("HOW TO PLAY", Harness.Run("click Next", "click Next", "click Next", "click Next", "wait 1", "show"));
		Assert.DoesNotContain("HOW TO PLAY", Harness.Run("click Next", "wait 1", "show"));
		Player.stage = 0;
		((Boo.Lang.Hash)GameEnv.masterStages[0])["help"] = null;
		// With stage 0 and that stage's help removed, Settings no longer offers a Help item.
		Assert.DoesNotContain("\"Help\"", Harness.Run("click Settings", "wait 1", "show"));
	}

	[Fact]
	public void ResetAsksTwiceThenRestartsAtStageOneAndDevelopmentBuildsHaveWebAndLogOut() {
		// In the debug boot, Settings offers Web and Log Out, which are clicked below.
		Harness.Boot("--debug");
		// Dragging 700 along y scrolls Settings so that Credits, Web and Reset can be clicked.
		Harness.Run("click Settings", "wait 1", "press BGM", "drag BGM 0 700", "release BGM", "wait 1.5");
		Assert.Contains("Thank you for playing!", Harness.Run("click Credits", "wait 1", "show"));
		Harness.Run("click Close", "wait 1");
		// The Web item opens a login URL built from ServerConnection.url_root and the saved user
		// login.
		Assert.Contains("open " + ServerConnection.url_root + "htmlui/login?login=" + SaveData.userLogin, Harness.Run("click Web"));
		Assert.Contains("Are you sure?", Harness.Run("click Reset", "wait 1", "show"));
		Assert.Contains("Really?", Harness.Run("click OK, Reset", "wait 1", "show"));
		// Cancelling the second confirmation leaves the stage unchanged at 0.
		Assert.DoesNotContain("Really?", Harness.Run("click Cancel", "wait 1", "show"));
		Assert.Equal(0, Player.stage);
		// Passing both confirmations and the final acknowledgement sets stage 1 and reloads the
		// AutoLogin scene without the Settings overlay.
		Harness.Run("click Reset", "wait 1", "click OK, Reset", "wait 1", "click OK, I understand", "wait 1");
		Assert.Equal(1, Player.stage);
		Assert.Equal("AutoLogin", Application.loadedLevelName);
		Assert.Contains("StageNumber: \"Stage 1 : Harpy\"", Harness.Screen());
		Assert.Null(Overlay<ExtraOverlay>());
		Harness.Run("click Settings", "wait 1", "press BGM", "drag BGM 0 700", "release BGM", "wait 1.5");
		// Log Out tries to load the Lobby scene. The load error in the output shows that the
		// attempt was made.
		Assert.Contains("Scene 'Lobby' is not in the build", Harness.Run("click Log Out"));
	}

	[Fact]
	public void GodListShowsVisibleGodsByIdAndComesBackAtTheSameScrollAfterTheDetail() {
		Harness.Boot();
		// Owning Athena makes her row show a level.
		Player.InitUnit("athena");
		string s = Harness.Run("click Gods", "wait 1", "show");
		// Singleline lets .* span lines. The regex fixes the order from Nemean Lion through
		// Apollo, and hidden gods such as Ceto are left out.
		Assert.Matches(new Regex("Nemean Lion\".*Hermes\".*Athena  Lv 1\".*Hades\".*Apollo\".*Close", RegexOptions.Singleline), s);
		Assert.DoesNotContain("Ceto", s);
		Harness.Boot("--debug");
		Harness.Run("click Gods", "wait 1", "press Hades", "drag Hades 0 100", "release Hades", "wait 1");
		float scroll = Overlay<UnitListOverlay>().scrollAmount;
		// The range lets scrolling carry past the 100 dragged while still bounding that extra
		// movement.
		Assert.InRange(scroll, 100f, 144.5f);
		Harness.Run("click Minotaur", "wait 0.1");
		// The detail is not open 0.1 s after the click; it appears within the following 1.5 s and
		// replaces the list.
		Assert.Null(Overlay<PuzzleUnitDetailOverlay>());
		s = Harness.Run("wait 1.5", "show");
		Assert.Contains("UnitName: \"Minotaur\"", s);
		Assert.DoesNotContain("GODS", s);
		s = Harness.Run("click Close", "wait 1.5", "show");
		Assert.Contains("GODS", s);
		// Closing the detail restores the list at exactly the scroll amount saved before the
		// detail opened.
		Assert.Equal(scroll, Overlay<UnitListOverlay>().scrollAmount);
	}

	[Fact]
	public void GodDetailShowsTheGodAndUnlocksAfterTwoQuestions() {
		Harness.Boot("--debug");
		// Starting with 25 lightning against Apollo's need of 20 leaves the 5 checked later.
		Player.AddLightning(25);
		Player.InitUnit("athena");
		string s = Harness.Run("click Gods", "wait 1", "click Athena  Lv 1", "wait 1.5", "show");
		// The comment contains escaped line breaks, so the expected string uses \\n.
		Assert.Contains("UnitComment: \"Goddess of wisdom and war.\\n\\nStatus:\\nLevel 1\\nAttack 14%\\nEXP 0/10\"", s);
		Assert.Contains("UnitImage <character_athena_large>", s);
		Assert.Contains("Weapon_2 [mark_equip_base]", s);
		Assert.Matches("Deploy Now\"\\s+Lightning: \"2\"", s);
		// Share opens a tweet intent whose text is URL-encoded with the god's name.
		Assert.Contains("open https://twitter.com/intent/tweet?text=Checkout%20my%20Athena%20in%20%40playMUJO%21%20%23mujo", Harness.Run("click Share"));
		s = Harness.Run("click Close", "wait 1.5", "click Hades", "wait 1.5", "show");
		Assert.Contains("UnitName: \"Hades\"", s);
		// Hades, who is not owned, has no Deploy Now button.
		Assert.DoesNotContain("Deploy Now", s);
		s = Harness.Run("click Close", "wait 1.5", "click Apollo", "wait 1.5", "click Deploy Now", "wait 1", "show");
		Assert.Contains("Are you sure want to deploy Apollo now?", s);
		// After the deploy confirmation, a second dialog compares lightning held with lightning
		// needed. Pressing OK there spends it.
		Assert.Contains("Have:25\\nNeed:20", Harness.Run("click OK", "wait 1", "show"));
		s = Harness.Run("click OK", "wait 2");
		Assert.Contains("analytics Lightning Unlock apollo 20", s);
		// The unlock logs an analytics event and reloads the player status.
		Assert.Contains("load 'master/api/player_status.json'", s);
		Assert.Equal(5, Player.totalLightning);
		Assert.NotNull(Player.allUnits["apollo"]);
		s = Harness.Screen();
		Assert.Contains("Title: \"NEW GOD\"", s);
		Assert.Contains("UnitName: \"Apollo\"", s);
		// The portrait springs from the centre towards (-152, 97).
		Assert.True(GameObject.Find("PuzzleNewUnitOverlay/UnitImage").transform.localPosition.x < -100);
		// Closing the NEW GOD overlay does not return to the god list.
		Assert.DoesNotContain("GODS", Harness.Run("click Close", "wait 1.5", "show"));
	}

	[Fact]
	public void PartyGodOpensItsDetailWithLeaveAndOtherGods() {
		Harness.Boot();
		// Slots 0 and 2 are filled and slot 1 stays empty. Restart rebuilds the menu with that
		// party.
		Player.PlaceUnit(0, "hermes");
		Player.PlaceUnit(2, "athena");
		Harness.Restart();
		string s = Harness.Run("wait 1", "show");
		Assert.Matches("Hermes\\\\nLv 1\"[\\s\\S]*Empty\"[\\s\\S]*Athena\\\\nLv 1\"", s);
		// Clicking by the clone name hits the first cell, which holds Hermes.
		s = Harness.Run("click UnitCell(Clone)", "wait 1.5", "show");
		Assert.Contains("UnitName: \"Hermes\"", s);
		Assert.Contains("Other Gods", s);
		s = Harness.Run("click Other Gods", "wait 1.5", "show");
		Assert.Contains("GODS", s);
		Assert.DoesNotContain("GOD DETAIL", s);
		// Leave asks for confirmation and warns that Hermes keeps his level.
		s = Harness.Run("click Close", "wait 1", "click UnitCell(Clone)", "wait 1.5", "click Leave", "wait 1", "show");
		Assert.Contains("Hermes's level doesn't reset", s);
		s = Harness.Run("click OK, Leave Hermes", "wait 1.5", "show");
		Assert.Null(Player.units[0]);
		// Slot 0 is now empty, so two cells show Empty.
		Assert.Equal(2, Regex.Matches(s, "Label: \"Empty\"").Count);
		Assert.DoesNotContain("GOD DETAIL", s);
		// An empty cell opens no detail when clicked.
		Assert.DoesNotContain("GOD DETAIL", Harness.Run("click UnitCell(Clone)", "wait 1.5", "show"));
	}

	[Fact]
	public void DialogsShowServerErrorsAndAnswerConfirmations() {
		Harness.Boot();
		// Three error codes queue three messages on screen at once, and three OK clicks clear them
		// all.
		MenuMonoBehaviour.APIDefaultErrorHandler(ServerConnection.StatusCode.WwwError);
		MenuMonoBehaviour.APIDefaultErrorHandler(ServerConnection.StatusCode.TimeOut);
		MenuMonoBehaviour.APIDefaultErrorHandler(ServerConnection.StatusCode.SessionIdError);
		string s = Harness.Run("wait 1", "show");
		Assert.Contains("Please check the network status.", s);
		Assert.Contains("Network connection timed out. Please retry.", s);
		Assert.Contains("You can't login on multiple device at once.", s);
		Assert.DoesNotContain("Please", Harness.Run("click OK", "click OK", "click OK", "wait 1", "show"));
		bool called = false;
		// The ApiVersionError callback waits for OK, which also opens the store page.
		MenuMonoBehaviour.APIDefaultErrorHandler(ServerConnection.StatusCode.ApiVersionError, () => called = true);
		Assert.Contains("New version available.", Harness.Run("wait 1", "show"));
		Assert.False(called);
		Assert.Contains("open http://appstore.com/mujo", Harness.Run("click OK", "wait 1"));
		Assert.True(called);
		bool? answer = null;
		// PresentConfirm returns the overlay, and its handler receives false on Cancel. This
		// handler closes the overlay itself.
		MenuMonoBehaviour.PresentConfirm("Go?").ConfirmHandler((ConfirmOverlay o, bool yes) => { answer = yes; o.Close(); });
		Assert.Matches("\"Go\\?\"\\s+.*\\s+Label: \"OK\"\\s+.*\\s+Label: \"Cancel\"", Harness.Run("wait 1", "show"));
		Assert.DoesNotContain("Go?", Harness.Run("click Cancel", "wait 1", "show"));
		Assert.False(answer);
	}

	[Fact]
	public void OverlayScrollsWithInertiaBouncesBackHidesCellsOutOfViewAndClosesAfterItsHide() {
		Harness.Boot();
		string s = Harness.Run("click Settings", "wait 1", "show");
		// Reset starts out of view and is not rendered until it scrolls on screen.
		Assert.DoesNotContain("\"Reset\"", s);
		ExtraOverlay o = Overlay<ExtraOverlay>();
		// Two 200-unit drags plus momentum carry the scroll past 500 within 0.1 s. It then bounces
		// back to about 400, which brings Reset into view and hides Help.
		Harness.Run("press SE", "drag SE 0 200", "drag SE 0 200", "release SE", "wait 0.1");
		Assert.True(o.scrollAmount > 500);
		s = Harness.Run("wait 1", "show");
		Assert.InRange(o.scrollAmount, 400f, 401f);
		Assert.Contains("\"Reset\"", s);
		Assert.DoesNotContain("\"Help\"", s);
		Assert.Contains("MUJO v", s);
		bool closed = false;
		o.closeHandler = (OverlayBase x) => closed = true;
		// The close handler is not called 0.2 s after Close, while the hide animation still runs,
		// but it is called by 0.5 s, once the overlay is destroyed.
		Harness.Run("click Close", "wait 0.2");
		Assert.False(closed);
		Assert.NotNull(Overlay<ExtraOverlay>());
		Harness.Run("wait 0.3");
		Assert.True(closed);
		Assert.Null(Overlay<ExtraOverlay>());
		// Closed before its cells come on screen.
		Assert.DoesNotContain("MUJO v", Harness.Run("click Settings", "click Close", "wait 1", "show"));
		Assert.Null(Overlay<ExtraOverlay>());
	}

	[Fact]
	public void HighlightShowsTheIndicatorAndBlocksTouchesUntilItEnds() {
		Harness.Boot();
		MessageOverlay m = MenuMonoBehaviour.PresentMessage("Buying");
		Harness.Run("wait 1");
		// While the OK cell is highlighted, the indicator appears within 2.1 s and touches on OK
		// are refused. EndHighlight makes OK clickable again.
		m.StartHighlight(Program.Find("OK").GetComponent<OverlayCell>(), true);
		Assert.Contains("Indicator(Clone) [indicator]", Harness.Run("wait 2.1", "show"));
		Assert.Contains("nothing to touch named 'OK'", Harness.Run("click OK"));
		m.EndHighlight(true);
		Assert.DoesNotContain("indicator", Harness.Run("wait 1", "show"));
		Assert.Contains("sound menu_done", Harness.Run("click OK"));
	}
}
