// Stand-in for NGUI's UICamera (NGUI 3): no input device here; the host and tests deliver touches by calling Press/Drag/Release/Click.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition;
	static Camera camera_;

	public static Camera currentCamera {
		get {
			// NGUI's currentCamera is the camera handling the current event; this stub makes a
			// bare camera on first use instead.
			if (camera_ == null) camera_ = new GameObject("UI Camera").AddComponent<Camera>();
			return camera_;
		}
	}

	static bool touchable(GameObject go) {
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		return c != null && c.enabled;
	}

	public static bool Press(GameObject go) {
		if (!touchable(go)) return false;
		Vector3 p = go.transform.position;
		lastTouchPosition = new Vector2(p.x + 320, p.y + 568);
		currentTouch = new MouseOrTouch();
		currentTouch.pos = lastTouchPosition;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static bool Drag(GameObject go, Vector2 delta) {
		if (!touchable(go)) return false;
		currentTouch.delta = delta;
		currentTouch.pos += delta;
		currentTouch.totalDelta += delta;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// A touch that moved 40 units or more is a drag, not a click.
	public static bool Release(GameObject go) {
		if (!touchable(go)) return false;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (currentTouch.totalDelta.magnitude < 40) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static bool Click(GameObject go) {
		return Press(go) && Release(go);
	}
}
