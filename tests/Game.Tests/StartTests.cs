/*
 * Checks that a plain boot shows the stage 0 menu with three empty party slots, and that a French
 * machine culture still loads the player and gets English texts.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests {
	[Fact]
	public void StartShowsTheMenu() {
		Harness.Boot();
		string screen = Harness.Run("wait 1", "show");
		Assert.Contains("StageNumber: \"The Beginning of Adventure\"", screen);
		Assert.Contains("Monster <character_slime_large>", screen);
		Assert.Contains("MonsterLife: \"10\"", screen);
		Assert.Contains("HighScoreTitle: \"HIGH SCORE\"", screen);
		Assert.Contains("Free_4 [mark_lightning_base]", screen);
		Assert.Equal(3, Regex.Matches(screen, "Label: \"Empty\"").Count);
	}

	[Fact]
	public void AMachineLanguageWithoutTextsGetsTheEnglishOnes() {
		CultureInfo old = CultureInfo.CurrentCulture;
		// The culture is switched only for Boot and restored in finally, so other tests keep their
		// culture. Boot still records "fr" and "FR".
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try {
			Harness.Boot();
		} finally {
			CultureInfo.CurrentCulture = old;
		}
		Assert.Equal("fr", Player.currentLanguage);
		Assert.Equal("FR", Player.countryCode);
		Assert.Equal("Nemean Lion", I18N.Text("nemean lion"));
		Assert.True(Player.isLoaded);
	}
}
