/*
 * Runs the booted game through Harness.Run's host commands (wait, show, click, press, drag,
 * release) and checks the header's animations, labels and sounds, using the printed screen and
 * transforms found by name. Each check follows a wait of a set length, so it pins a state at a
 * known point in an animation, and ranges such as 140 to 459 accept any position partway through a
 * slide. Events are pushed straight into PuzzleEvent to trigger the header's handlers without
 * playing a puzzle.
 */
using Boo.Lang;
using UnityEngine;
using Xunit;

public class HeaderTests {
	static Hash Event(string name) { return new Hash { { "name", name } }; }
	/// <summary>
	/// GameObject.Find returns null for a missing name, so T then throws a NullReferenceException
	/// instead of returning null.
	/// </summary>
	static Transform T(string name) { return GameObject.Find(name).transform; }

	[Fact]
	public void NewMonsterSlidesInWithTitleLifeAndTurnMarks() {
		Harness.Boot();
		// Before any monster event, the header shows no turn counter.
		Assert.DoesNotContain("MonsterTurn", Harness.Run("wait 1", "show"));
		// MonsterDead plays e_dead and clears the monster picture.
		PuzzleEvent.Push(Event("MonsterDead"));
		string s = Harness.Run("wait 0.1", "show");
		Assert.Contains("sound e_dead", s);
		Assert.Contains("Monster <none>", s);
		// ResetStage brings in the harpy. After 0.2 s it is still sliding (x between 140 and 459),
		// the game is paused, and the life label does not show 40 yet.
		Player.ResetStage();
		s = Harness.Run("wait 0.2", "show");
		Assert.Contains("sound e_appear", s);
		Assert.True(Player.isPausing);
		Assert.InRange(T("Monster").localPosition.x, 140f, 459f);
		Assert.Contains("StageNumber: \"Stage 1 : Harpy\"", s);
		Assert.Contains("Monster <character_harpy_large>", s);
		Assert.DoesNotContain("MonsterLife: \"40\"", s);
		// A second later the slide has ended at x 139, the pause has been lifted, and the life
		// label shows 40.
		s = Harness.Run("wait 1", "show");
		Assert.False(Player.isPausing);
		Assert.Equal(139f, T("Monster").localPosition.x);
		Assert.Contains("MonsterLife: \"40\"", s);
		// The stage 2 monster gets a turn counter that slides in from the left, between -450 and
		// -292 at 0.3 s, and shows 20 once it has settled.
		PuzzleEvent.Push(Event("MonsterDead"));
		Player.stage = 2;
		Player.EncounterMonster();
		Harness.Run("wait 0.3");
		Assert.InRange(T("MonsterTurn").localPosition.x, -450f, -292f);
		s = Harness.Run("wait 1", "show");
		Assert.Contains("MonsterTurn: \"20\"", s);
		Assert.Contains("MarkTurn [mark_turn]", s);
		Assert.Contains("MarkTurnLabel: \"TURN\"", s);
		// At 0.2 s medusa's turn counter is still mid-slide, yet a second later neither the
		// counter nor its mark is shown.
		PuzzleEvent.Push(Event("MonsterDead"));
		Player.stage = 3;
		Player.EncounterMonster();
		Harness.Run("wait 0.2");
		Assert.InRange(T("MonsterTurn").localPosition.x, -450f, -292f);
		s = Harness.Run("wait 1", "show");
		Assert.DoesNotContain("MonsterTurn", s);
		Assert.DoesNotContain("MarkTurn", s);
		Assert.Contains("StageNumber: \"Stage 3 : Medusa\"", s);
	}

	// Damage hop and tilt with recovery (or not, when a heal follows), heal particles, high score mark, idle walk.
	[Fact]
	public void MonsterEventsAnimateTheHeader() {
		Harness.Boot();
		PuzzleEvent.Push(Event("MonsterDead"));
		Player.stage = 2;
		Player.EncounterMonster();
		Harness.Run("wait 1");
		Header h = GameObject.Find("Header").GetComponent<Header>();
		Transform m = T("Monster");
		// The hp is lowered first and damagedHp is set by hand to 50, the value the life label is
		// then expected to show.
		Player.monster.Damage(30);
		h.damagedHp = 50;
		PuzzleEvent.Push(Event("MonsterDamage"));
		Assert.Contains("sound e_bent", Harness.Run("wait 0.2"));
		// Mid-hop the monster is above its resting height and tilted. After a second it rests at y
		// -49 with no tilt.
		Assert.True(m.localPosition.y > -20f);
		Assert.NotEqual(0f, m.localRotation.eulerAngles.z);
		Assert.Contains("MonsterLife: \"50\"", Harness.Run("wait 1", "show"));
		Assert.Equal(-49f, m.localPosition.y);
		Assert.Equal(0f, m.localRotation.eulerAngles.z);
		// With damageWillHeal set, the tilt is expected to remain after the hop instead of
		// recovering.
		h.damageWillHeal = true;
		PuzzleEvent.Push(Event("MonsterDamage"));
		Harness.Run("wait 1");
		Assert.NotEqual(0f, m.localRotation.eulerAngles.z);
		// The turn heals the monster: 8 to 11 heal particles appear at 0.1 s, and 1.5 s later the
		// life reads 52, the particles are gone and the tilt has recovered.
		Player.monster.AddTurn();
		Assert.InRange(System.Text.RegularExpressions.Regex.Matches(Harness.Run("wait 0.1", "show"), "UnitParticle").Count, 8, 11);
		string s = Harness.Run("wait 1.5", "show");
		Assert.Contains("MonsterLife: \"52\"", s);
		Assert.DoesNotContain("UnitParticle", s);
		Assert.Equal(0f, m.localRotation.eulerAngles.z);
		// The high score mark plays hi_score, shows after a second and is gone two seconds later.
		PuzzleEvent.Push(Event("HighScore"));
		s = Harness.Run("wait 1", "show");
		Assert.Contains("sound hi_score", s);
		Assert.Contains("MarkNewHighScore [mark_new_high_score]", s);
		Assert.DoesNotContain("MarkNewHighScore", Harness.Run("wait 2", "show"));
		// After 5 s with no events the monster has moved on its idle walk but stays between x 59
		// and 219.
		float x = m.localPosition.x;
		Harness.Run("wait 5");
		Assert.NotEqual(x, m.localPosition.x);
		Assert.InRange(m.localPosition.x, 59f, 219f);
	}

	[Fact]
	public void HighScoreCountsAndTitleReloadsSignedOut() {
		Harness.Boot();
		// At 0.1 s the counter is still rolling toward 1234; a second later it shows the value
		// with a thousands separator.
		Player.highScore = 1234;
		string s = Harness.Run("wait 0.1", "show");
		Assert.DoesNotContain("HighScore: \"1,234\"", s);
		Assert.Contains("HighScoreTitle: \"HIGH SCORE\"", s);
		Assert.Contains("HighScore: \"1,234\"", Harness.Run("wait 1", "show"));
		// needsReload makes the title reload within 0.1 s, keeping the signed-out text and
		// clearing the flag.
		HighScoreTitle.needsReload = true;
		Assert.Contains("HighScoreTitle: \"HIGH SCORE\"", Harness.Run("wait 0.1", "show"));
		Assert.False(HighScoreTitle.needsReload);
	}

	[Fact]
	public void LightningWidgetBlinksAndGodsAndRankingOpen() {
		Harness.Boot();
		Player.lightning = 7;
		Player.freeLightning = 2;
		string s = Harness.Run("wait 0.1", "show");
		// The exact indentation checks that the label sits directly under Lightning in the printed
		// tree.
		Assert.Contains("  Lightning [lightning_base]\n    Label: \"7\"", s);
		Assert.Contains("Free_1 [mark_lightning]", s);
		Assert.Contains("Free_2 [mark_lightning_base]", s);
		// Blink(0.1f) is expected to keep the scale at 1 for the first 0.1 s, swell it past 1.2 by
		// 0.2 s, and bring it back to 1 by 0.8 s.
		GameObject.Find("Lightning").GetComponent<Lightning>().Blink(0.1f);
		Harness.Run("wait 0.1");
		Assert.Equal(1f, T("Lightning").localScale.x);
		Harness.Run("wait 0.1");
		Assert.True(T("Lightning").localScale.x > 1.2f);
		Harness.Run("wait 0.6");
		Assert.Equal(1f, T("Lightning").localScale.x);
		Assert.Contains("Label: \"GODS\"", Harness.Run("click Gods", "wait 1", "show"));
		// The stub's Social user is never signed in, so Ranking opens the sign-in message.
		Assert.Contains("Label: \"Please sign in to Google Play.\"", Harness.Run("click Ranking", "wait 1", "show"));
	}

	[Fact]
	public void HoldingShowsTheHintBubbleUntilReleaseOrDrag() {
		Harness.Boot();
		// The hint needs a hold longer than 0.3 s: it is absent at 0.3 s and present at 0.6 s. It
		// opens at a fixed spot for each button.
		Assert.DoesNotContain("Hint(Clone)", Harness.Run("wait 1", "press Gods", "wait 0.3", "show"));
		string s = Harness.Run("wait 0.3", "show");
		Assert.Contains("Hint(Clone) [hint_bubble]", s);
		Assert.Contains("Label: \"God List\"", s);
		Assert.Equal(new Vector3(-90, -122, 0), T("Hint(Clone)").localPosition);
		Harness.Run("release Gods", "wait 0.5");
		Assert.Null(GameObject.Find("Hint(Clone)"));
		// A 10-unit drag early in the hold still lets the bubble open, placed for Lightning at
		// (90, 648). A further drag then hides the open bubble.
		Harness.Run("press Lightning", "drag Lightning 0 10", "wait 0.6");
		Assert.Equal(new Vector3(90, 648, 0), T("Hint(Clone)").localPosition);
		Assert.Contains("Label: \"Lightning\"", Harness.Screen());
		Harness.Run("drag Lightning 0 10", "wait 0.5");
		Assert.Null(GameObject.Find("Hint(Clone)"));
		// A 20-unit drag before the hold time is up stops the hint from opening at all.
		Harness.Run("release Lightning", "press Gods", "drag Gods 20 0", "wait 1");
		Assert.Null(GameObject.Find("Hint(Clone)"));
	}

	[Fact]
	public void ButtonsPlayTheirSoundsAndMusicDucksUnlessMuted() {
		Harness.Boot();
		Assert.Contains("sound menu_tap_common", Harness.Run("wait 1", "click Settings"));
		Assert.Contains("sound menu_cansel", Harness.Run("wait 1", "click Close"));
		AudioSource bgm = GameObject.Find("BgmEffector").GetComponent<AudioSource>();
		AudioSource se = GameObject.Find("SoundEffector").GetComponent<AudioSource>();
		// menu_tap leaves the music at full volume, while tbox_open ducks it to 0.5 for about 3 s:
		// still 0.5 at 2.9 s and back to 1 by 3.1 s.
		SoundEffector.Play("menu_tap");
		Assert.Equal(1f, bgm.volume);
		SoundEffector.Play("tbox_open");
		Assert.Equal("tbox_open", se.played[se.played.Count - 1].name);
		Assert.Equal(0.5f, bgm.volume);
		Harness.Run("wait 2.9");
		Assert.Equal(0.5f, bgm.volume);
		Harness.Run("wait 0.2");
		Assert.Equal(1f, bgm.volume);
		// With voice mute on, tbox_open plays nothing and does not duck the music, and button
		// sounds are silent too.
		Player.isVoiceMute = true;
		int n = se.played.Count;
		SoundEffector.Play("tbox_open");
		Assert.DoesNotContain("sound", Harness.Run("wait 1", "click Settings"));
		Assert.Equal(n, se.played.Count);
		Assert.Equal(1f, bgm.volume);
	}

	[Fact]
	public void EffectsPlayAndDestroyThemselves() {
		Harness.Boot();
		UIWidget w = GameObject.Find("Settings").GetComponent<UIWidget>();
		Harness.Run("press Settings", "wait 0.2");
		// Pressing tints the widget so that red becomes 1 + 34/255, above 1; releasing returns it
		// to 1.
		Assert.Equal(1f + 34f / 255f, w.color.r, 3);
		Harness.Run("release Settings", "wait 0.3");
		Assert.Equal(1f, w.color.r);
		GameObject ind = (GameObject)Object.Instantiate(Resources.Load("menu/prefab/Indicator"));
		GameObject up = (GameObject)Object.Instantiate(Resources.Load("menu/prefab/UnitParticle"));
		GameObject pc = new GameObject("Peacock"), pp = new GameObject("PieceParticle"), ps = new GameObject("PieceSlime");
		foreach (GameObject g in new[] { pc, pp, ps }) g.AddComponent<UISprite>();
		pc.AddComponent<Peacock>();
		pp.AddComponent<PieceParticle>().Initialize(1, new Vector3(10, 10, 0), () => new Vector3(100, 200, 0), 1, "piece_1");
		ps.AddComponent<PieceSlime>().Initialize(new Vector3(50, 0, 0), Vector3.zero, 1, () => new Vector3(0, 300, 0), false);
		// The waits add up to 0.35, 0.6, 2.4 and 2.9 s. Each effect is checked mid-flight, and by
		// 2.4 s the four effects are expected to have destroyed themselves, so their references
		// compare equal to null.
		Harness.Run("wait 0.35");
		Assert.True(up.transform.localPosition.y > 60f);
		Assert.True(up.GetComponent<UIWidget>().alpha < 1f);
		Assert.Equal("piece_1", pp.GetComponent<UISprite>().spriteName);
		Assert.NotEqual(new Vector3(10, 10, 0), pp.transform.localPosition);
		Assert.True(ps.transform.localScale.x > 0f);
		Harness.Run("wait 0.25");
		Assert.True(pc.transform.localPosition.y > 0f);
		// The indicator starts with no rotation, has turned between 1 and 180 degrees at 2.4 s,
		// and is back at 0 by 2.9 s.
		Assert.Equal(0f, ind.transform.localRotation.eulerAngles.z);
		Harness.Run("wait 1.8");
		Assert.InRange(ind.transform.localRotation.eulerAngles.z, 1f, 180f);
		Assert.True(up == null && pc == null && pp == null && ps == null);
		Harness.Run("wait 0.5");
		Assert.Equal(0f, ind.transform.localRotation.eulerAngles.z);
	}
}
