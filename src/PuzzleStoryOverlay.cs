using UnityEngine;
using System;

/// <summary>
/// A picture story: the title is the story name, and each tap on Next turns to the next image;
/// the tap on the last one closes the overlay.
/// </summary>
[Serializable]
public class PuzzleStoryOverlay : PuzzleOverlayBase {
	public string storyName;
	public Boo.Lang.List images;
	protected int page;
	protected OverlayButtonCell next;

	public PuzzleStoryOverlay StoryName(string n) {
		storyName = n;
		return this;
	}

	public PuzzleStoryOverlay Images(Boo.Lang.List l) {
		images = l;
		return this;
	}

	public int pageCount {
		get { return images == null ? 0 : images.Count; }
	}

	public override void Prepare() {
		title.GetComponent<UILabel>().text = storyName;
		show_page();
	}

	public void show_page() {
		string name = page < pageCount ? images[page] as string : null;
		GetChild("Image").GetComponent<UITexture>().mainTexture = name == null ? null : Resources.Load("menu/texture/story/" + name) as Texture;
	}

	public override void show_children(bool animated) {
		next = show_button_at(0, animated, baseDelay + 0.3f).LabelText(I18NModule._("Next")).ClickHandler(next_click_handler);
	}

	public override void hide_children(bool animated) {
		hide_button(next, animated, 0);
	}

	public void next_click_handler() {
		page++;
		if (page >= pageCount) {
			Close();
		} else {
			show_page();
		}
	}
}
