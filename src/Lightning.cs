/*
 * Shows the player's lightning total and five free-lightning markers, refreshed every frame from
 * Player. Clicking opens the lightning store, and Blink plays a delayed scale pulse.
 */
using UnityEngine;
using System.Collections;
using CompilerGenerated;

[System.Serializable]
public class Lightning : MenuMonoBehaviour {
	protected UILabel label;
	protected Boo.Lang.List free_lightnings;

	public Lightning() {
	}

	public void Awake() {
		label = GetChild("Label").GetComponent<UILabel>();
		free_lightnings = new Boo.Lang.List();
		// Expects child objects named Free_0 to Free_4, each carrying a UISprite.
		for (int i = 0; i < 5; i++) {
			free_lightnings.Add(GetChild("Free_" + i).GetComponent<UISprite>());
		}
	}

	public void Update() {
		label.text = "" + Player.lightning;
		int count = ((System.Collections.ICollection)free_lightnings).Count;
		// Markers below Player.freeLightning are lit; e.g. with 2 free, markers 0 and 1 show
		// mark_lightning and markers 2 to 4 show the base sprite.
		for (int i = 0; i < count; i++) {
			(free_lightnings[i] as UISprite).spriteName = i >= Player.freeLightning ? "mark_lightning_base" : "mark_lightning";
		}
	}
	
	public void OnClick() {
		MenuMonoBehaviour.PresentOverlay<LightningStoreOverlay>();
	}
	
	public void Blink(float delay) {
		// After the delay it scales to 1.4 over 0.1 s, then the factory builds a 0.4 s elastic
		// tween back to scale 1.
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenS(gameObject, 0.1f, 1.4f)), delay), true, TweenCallbackAdapter.Adapt(new TweenFactory(() => {
			return MenuMonoBehaviour.EaseOutElastic(MenuMonoBehaviour.TweenS(gameObject, 0.4f, 1f));
		})));
	}
}
