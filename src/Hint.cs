/*
 * Shows a tooltip after a press is held for 0.5s, and withdraws it on release, a drag of 20 or
 * more, disable or destroy. Presenting and dismissing go to the scene's HintLayer, keyed by the
 * provider that hint_provider returns. The two flags stop a hint being scheduled or shown twice.
 */
using UnityEngine;

[System.Serializable]
public class Hint : MenuMonoBehaviour, HintProvider {
	public string hint;
	protected bool is_reserving = false;
	protected bool is_presenting = false;
	
	public Hint() {
		hint = "Hint";
	}
	
	public virtual string MakeHint() {
		return I18NModule._(hint);
	}
	
	public virtual void OnPress(bool active) {
		if (active) {
			reserve_presenting();
		} else {
			reset();
		}
	}
	
	public void OnDrag() {
		if (UICamera.currentTouch.totalDelta.magnitude >= 20f) {
			reset();
		}
	}
	
	public void OnDestroy() {
		reset();
	}
	
	public void OnDisable() {
		reset();
	}
	
	public void reserve_presenting() {
		if (!is_reserving && !is_presenting) {
			is_reserving = true;
			Invoke("present", 0.5f);
		}
	}
	
	public void cancel_reserving() {
		if (is_reserving) {
			is_reserving = false;
			// Without arguments, this cancels every pending Invoke on this behaviour.
			CancelInvoke();
		}
	}
	
	public void present() {
		if (!is_presenting) {
			is_presenting = true;
			hint_layer().PresentHint(hint_provider());
		}
	}
	
	public void dismiss() {
		if (is_presenting) {
			is_presenting = false;
			hint_layer().DismissHint(hint_provider());
		}
	}
	
	public void reset() {
		cancel_reserving();
		dismiss();
	}
	
	public HintProvider hint_provider() {
		// Prefers another HintProvider component on the same object, else this one, so present and
		// dismiss always use the same key.
		for (int i=0, max=this.gameObject.GetComponents<MonoBehaviour>().Length; i!=max; ++i ) {
			MonoBehaviour mb = this.gameObject.GetComponents<MonoBehaviour>()[i];
			if (mb != this && (mb as HintProvider) != null) return mb as HintProvider;
		}
		return this;
	}
	
	public HintLayer hint_layer() {
		// Found by name on every call, so the scene needs an object named "HintLayer".
		return GameObject.Find("HintLayer").gameObject.GetComponent<HintLayer>();
	}
}
