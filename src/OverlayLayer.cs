using UnityEngine;
using System;
using System.Collections;
using CompilerGenerated;

[Serializable]
public class OverlayLayer : MenuMonoBehaviour {
	public T Present<T>(bool animated) where T : OverlayBase {
		return Present<T>(animated, null);
	}

	public T Present<T>(bool animated, OverlaySetupCallback setup) where T : OverlayBase {
		// The view is found like OverlayBase.make<T> finds a cell's: the nearest base type with a prefab.
		GameObject prefab = null;
		for (Type t = typeof(T); prefab == null && t != null; t = t.BaseType) {
			prefab = Resources.Load("menu/prefab/" + t.Name) as GameObject;
		}
		GameObject go = prefab != null ? Instantiate(prefab) as GameObject : new GameObject(typeof(T).Name);
		go.name = typeof(T).Name;
		// Each overlay draws above every overlay already open in either layer.
		int depth = 10000 * open_count();
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		T o = go.GetComponent<T>();
		if (o == null) {
			o = go.AddComponent<T>();
		}
		o.closeRequestedHandler = (OverlayBase x) => close(x, animated);
		// No Update before Show (PuzzleUnitOverlay's portrait would settle at its prefab place).
		o.enabled = false;
		if (setup != null) {
			setup(o);
		}
		StartCoroutine(start_overlay(o, animated, depth));
		return o;
	}

	// Prepare and Show wait a frame, so the setters chained after Present take effect.
	public IEnumerator start_overlay(OverlayBase o, bool animated, int depth) {
		yield return null;
		if (o != null) {
			o.enabled = true;
			o.Prepare();
			show(o, animated);
			AdjustDepth(o.gameObject, depth);
		}
	}

	public void close(OverlayBase o, bool animated) {
		o.closeRequestedHandler = null;
		hide(o, animated, () => {
			o.Closed();
			Destroy(o.gameObject);
		});
	}

	public virtual void show(OverlayBase o, bool animated) {
		o.Show(animated);
	}

	public virtual void hide(OverlayBase o, bool animated, VoidCallback callback) {
		o.Hide(animated, callback);
	}

	public static int open_count() {
		int n = 0;
		foreach (string name in new string[] { "OverlayLayer", "PuzzleOverlayLayer" }) {
			GameObject layer = GameObject.Find(name);
			if (layer != null) {
				n += layer.transform.childCount;
			}
		}
		return n;
	}
}
