/*
 * Builds a menu overlay of extras and settings. Prepare collects the picture-story images for each
 * stage the player has reached, adds a Help button only when any were found, then adds navigation
 * buttons, two sound switches and, in debug builds, two extra buttons. Several navigation handlers
 * close this overlay and then present another one, some after a 0.25 s Invoke by method name. The
 * sound handlers flip a mute flag on Player, save it and redraw both switches through
 * update_sound_display, which needs Prepare to have created se_switch and bgm_switch first. Reset
 * asks for two confirmations in a row before stage progress is wiped and the AutoLogin scene is
 * loaded.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;

[System.Serializable]
public class ExtraOverlay : OverlayBase {
	/// <summary>
	/// Images that Prepare gathers from the help and story entries of reached stages; the same list
	/// is handed to the story overlay when Help is clicked.
	/// </summary>
	protected Boo.Lang.List story_images;
	/// <summary>
	/// Kept so update_sound_display can set the switch state; it is assigned inside Prepare, so it
	/// is null until Prepare has run.
	/// </summary>
	protected OverlaySwitchCell se_switch;
	protected OverlaySwitchCell bgm_switch;

	public ExtraOverlay() {
	}

	public override void Prepare() {
		// The client version replaces %0 in the translated header text.
		header(make_label(I18NModule._("MUJO v%0", new object[] { App.clientVersion })));

		story_images = new Boo.Lang.List();
		// Includes stages up to and including Player.stage, capped at the number of master stages;
		// e.g. stage 2 with 10 masters gives 3 stages (indices 0 to 2), and stage 12 gives 10.
		int stageCount = Mathf.Min(checked(Player.stage + 1), GameEnv.masterStages.Count);
		for (int i = 0; i < stageCount; i++) {
			object stage = GameEnv.masterStages[i];
			if (!(stage is Boo.Lang.Hash)) {
				stage = RuntimeServices.Coerce(stage, typeof(Boo.Lang.Hash));
			}
			Boo.Lang.Hash masterStage = (Boo.Lang.Hash)stage;

			// Each stage may name a help story and a plot story; both names are looked up in
			// masterPictureStories, and empty names are skipped.
			object[] str_array = new object[] { masterStage["help"], masterStage["story"] };
			for (int j = 0; j < str_array.Length; j++) {
				object str = str_array[j];
				if (!(str is string)) {
					str = RuntimeServices.Coerce(str, typeof(string));
				}
				if (!string.IsNullOrEmpty((string)str)) {
					object story = GameEnv.masterPictureStories[(string)str];
					if (!(story is Boo.Lang.Hash)) {
						story = RuntimeServices.Coerce(story, typeof(Boo.Lang.Hash));
					}
					Boo.Lang.Hash masterStory = (Boo.Lang.Hash)story;

					// A story that resolves to null adds no images.
					if (masterStory != null) {
						foreach (object image in RuntimeServices.GetEnumerable(masterStory["images"])) {
							story_images.Add(image);
						}
					}
				}
			}
		}

		// Help is offered only when at least one image was collected, so the story overlay never
		// opens empty.
		if (story_images.Count > 0) {
			add(make_button().LabelText(I18NModule._("Help")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(help_click_handler))));
		}

		add(make_button().LabelText(I18NModule._("God List")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(god_list_click_handler))));
		add(make_button().LabelText(I18NModule._("Achievements")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(achievements_click_handler))));
		add(make_button().LabelText(I18NModule._("Get More Lightning")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(get_more_lightning_click_handler))));
		add(make_button().LabelText(I18NModule._("Google Play - Leaderboard")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(ranking_click_handler))));
		add(make_button().LabelText(I18NModule._("Google Play - Achievements")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(achievements_ui_click_handler))));
		// The switch cells are stored as well as added so their on/off state can be set later.
		add(se_switch = make<OverlaySwitchCell>().LabelText(I18NModule._("SE")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(se_click_handler))));
		add(bgm_switch = make<OverlaySwitchCell>().LabelText(I18NModule._("BGM")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(bgm_click_handler))));
		add(make_button().LabelText(I18NModule._("Credits")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(credits_click_handler))));
		add(make_button().LabelText(I18NModule._("Reset")).ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(reset_click_handler))));

		// These two extra buttons appear only in debug builds.
		if (Debug.isDebugBuild) {
			add(make_button().Color(0x005073u).LabelColor(0xE4C755u).LabelText("Web").ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(web_click_handler))));
			add(make_button().Color(0x005073u).LabelColor(0xE4C755u).LabelText("Log Out").ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(lobby_click_handler))));
		}

		footer(make_close());
		// Runs last because it needs both switch fields assigned above.
		update_sound_display();
	}

	public void god_list_click_handler() {
		Close();

		// The unit list is presented 0.25 s later through Unity's Invoke, which finds the method
		// by this string, so renaming present_unit_list breaks the call.
		Invoke("present_unit_list", 0.25f);
	}

	public void present_unit_list() {
		MenuMonoBehaviour.PresentOverlay<UnitListOverlay>();
	}

	public void achievements_click_handler() {
		Close();

		// Same delayed pattern; the string must match present_achievemnt_list exactly as it is
		// written.
		Invoke("present_achievemnt_list", 0.25f);
	}

	public void present_achievemnt_list() {
		MenuMonoBehaviour.PresentOverlay<AchievementListOverlay>();
	}

	public void get_more_lightning_click_handler() {
		Close();

		Invoke("present_lightning_store", 0.25f);
	}

	public void present_lightning_store() {
		MenuMonoBehaviour.PresentOverlay<LightningStoreOverlay>();
	}

	public void help_click_handler() {
		Close();

		// Unlike the delayed handlers, this presents the story overlay at once; the setup lambda
		// gives it the collected images under the HOW TO PLAY title.
		MenuMonoBehaviour.PresentPuzzleOverlay<PuzzleStoryOverlay>(StoryOverlaySetupAdapter.Adapt(new StoryOverlaySetup((PuzzleStoryOverlay o) => {
			return o.StoryName(I18NModule._("HOW TO PLAY")).Images(story_images);
		})));
	}

	public void ranking_click_handler() {
		MenuMonoBehaviour.PresentRanking();
	}

	public void achievements_ui_click_handler() {
		MenuMonoBehaviour.PresentAchievements();
	}

	public void credits_click_handler() {
		MenuMonoBehaviour.PresentOverlay<CreditsOverlay>();
	}

	public void reset_click_handler() {
		// First of two confirmations; a positive answer here only opens the second dialog.
		MenuMonoBehaviour.PresentConfirm(I18NModule._("Are you sure?\n\n* Your stage progress will be reset. This cannot be undone.")).PositiveLabelText(I18NModule._("OK, Reset")).PositiveIsDanger().ConfirmHandler(new ConfirmCallback(reset_confirm_handler));
	}

	public void reset_confirm_handler(ConfirmOverlay o, bool positive) {
		if (positive) {
			MenuMonoBehaviour.PresentConfirm(I18NModule._("Really?\n\n* Your stage progress will be reset. This cannot be undone.")).PositiveLabelText(I18NModule._("OK, I understand")).PositiveIsDanger().ConfirmHandler(new ConfirmCallback(reset_really_confirm_handler));
		}
		// The first dialog closes whatever the answer, after the second one has been opened.
		o.Close();
	}

	public void reset_really_confirm_handler(ConfirmOverlay o, bool positive) {
		if (positive) {
			// Progress is wiped and AutoLogin is loaded only after both confirmations were
			// positive.
			Close();
			Player.ResetStage();
			Application.LoadLevel("AutoLogin");
		}
		o.Close();
	}

	public void se_click_handler() {
		// The SE switch drives the voice mute flag; the flag is saved and the display updated
		// before the tap sound plays.
		Player.isVoiceMute = !Player.isVoiceMute;
		Player.Save();
		update_sound_display();
		SoundEffector.Play("menu_tap");
	}

	public void bgm_click_handler() {
		Player.isBgmMute = !Player.isBgmMute;
		Player.Save();
		update_sound_display();
	}

	/// <summary>
	/// Each switch shows on when its matching mute flag is false.
	/// </summary>
	public void update_sound_display() {
		se_switch.Flag(!Player.isVoiceMute);
		bgm_switch.Flag(!Player.isBgmMute);
	}

	public void web_click_handler() {
		// Opens the server's HTML UI in the browser with the saved user login as a query
		// parameter.
		Application.OpenURL(ServerConnection.url_root + "htmlui/login?login=" + SaveData.userLogin);
	}

	public void lobby_click_handler() {
		Application.LoadLevel("Lobby");
	}
}
