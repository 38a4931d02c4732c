/*
 * Keeps one hint bubble per provider in `hints`, mapping each provider to its bubble object and
 * label. A bubble appears 128 units above the last touch, with x held within ±90, and fades in.
 * Update rewrites every label from MakeHint each frame. Dismissing removes the entry first, then
 * fades the bubble out and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

[System.Serializable]
public class HintLayer : MenuMonoBehaviour {
	protected Hash hints = new Hash();
	protected GameObject prefab;
	
	public void Start() {
		// Raises this layer's depth so hints draw over other widgets.
		AdjustDepth(this.gameObject, 10000);
		prefab = (GameObject)Resources.Load("menu/prefab/Hint");
	}

	public void PresentHint(HintProvider h) {
		var screen_position = UICamera.lastTouchPosition;
		// Converts the touch from screen space through world space into this layer's local space.
		var world_position = UICamera.currentCamera.ScreenToWorldPoint(screen_position);
		var position = transform.InverseTransformPoint(world_position);
		
		if (position.x < -90) position.x = -90;
		if (position.x > +90) position.x = +90;
		
		GameObject clone_go = ((GameObject)Instantiate(prefab));
		clone_go.transform.parent = transform;
		clone_go.transform.localPosition = position + new Vector3(0, 128f, 0);
		clone_go.transform.localScale = Vector3.one;
		hints[h] = new Object[] { clone_go, clone_go.transform.Find("Label").gameObject.GetComponent<UILabel>() };
		EaseOutSine(FromA(TweenA(clone_go, 0.2f, 1), 0));
	}

	public void DismissHint(HintProvider h) {
		if (hints.ContainsKey(h)) {
			GameObject go = (hints[h] as Object[])[0] as GameObject;
			hints.Remove(h);
			AnimateAndThen(EaseOutSine(FromA(TweenA(go, 0.4f, 0), 1)), true, () => DestroyObject(go));
		}
	}
	
	public void Update() {
		foreach (DictionaryEntry kv in hints) {
			HintProvider h = kv.Key as HintProvider;
			UILabel label = (kv.Value as Object[])[1] as UILabel;
			label.text = h.MakeHint();
		}
	}
}
