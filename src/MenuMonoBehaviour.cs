/*
 * Static helpers for an NGUI menu: tween builders, scene lookups, overlays, server-call callbacks
 * and resource loading. Each Tween* builder starts a tween with zero delay and returns it. From*,
 * Ease*, Delay, Endless, Pivot and Animate/AnimateAndThen return that same tweener, so calls nest
 * around one another. Server calls report a status code, and APIHandler and its overlay variants
 * turn that code into success or error callbacks. When no error callback is given, they fall back
 * to APIDefaultErrorHandler, which shows a message overlay. Scene objects are looked up by fixed
 * names on every call.
 */
using UnityEngine;
using System;
using CompilerGenerated;

[Serializable]
public class MenuMonoBehaviour : MonoBehaviour {
	// 色指定ユーティリティ
	public static Color RGB(uint rgb) {
		// Opaque shorthand for RGBA with alpha 1.
		return RGBA(rgb, 1.0f);
	}
	// αも指定できます
	public static Color RGBA(uint rgb, float a) {
		// Unpacks 0xRRGGBB into channels scaled to 0..1 and ignores bits above 24. For example,
		// 0x3366FF gives r=0.2, g=0.4, b=1.
		return new Color(((rgb>>16) & 0xff)/255.0f, ((rgb>>8) & 0xff)/255.0f, ((rgb) & 0xff)/255.0f, a);
	}
	// 色の明るさ調整
	public static Color Brightness(Color color, int offset) {
		// The offset is in 0..255 steps and is added equally to r, g and b, with alpha unchanged.
		// No clamping is done here, so 0.9 plus an offset of 34 gives about 1.033. Negative
		// offsets darken.
		float f = offset/255.0f;
		return new Color(color.r+f,color.g+f,color.b+f,color.a);
	}
	
	// ランダムな符号付きの値を返す
	public static float RandomAbs(float min,float max) {
		// The magnitude comes from Random.Range(min,max) and the sign from a second draw, each
		// sign about equally likely. For 2..5, results fall in -5..-2 or 2..5.
		return UnityEngine.Random.Range(min,max) * (UnityEngine.Random.Range(0.0f,1.0f) >= 0.5f ? 1 : -1);
	}
	
	//-- Tween
	
	// X位置のみ動かす
	public static TweenPosition TweenX(GameObject go,float duration,float x) {
		// Starts from the current local position, so y and z stay put and only x moves.
		Vector3 dest = go.transform.localPosition;
		dest.x = x;
		var tween = TweenPosition.Begin(go, duration, dest);
		// Zero delay is set so that a delay left on a reused tweener does not carry over; chain
		// Delay afterwards to set one.
		Delay(tween,0);
		return tween;
	}
	// 開始位置のX位置座標だけ再設定する(TweenX、TweenYの後に呼び出します)
	public static TweenPosition FromX(TweenPosition tween,float x) {
		// The object is moved to the new start x first, because SetStartToCurrentValue reads the
		// current position. Call this after TweenX or TweenY, once the destination is set.
		Vector3 pos = tween.gameObject.transform.localPosition;
		pos.x = x;
		tween.gameObject.transform.localPosition = pos;
		tween.SetStartToCurrentValue();
		return tween;
	}
	
	// Y位置のみ動かす
	public static TweenPosition TweenY(GameObject go,float duration,float y) {
		Vector3 dest = go.transform.localPosition;
		dest.y = y;
		var tween = TweenPosition.Begin(go, duration, dest);
		Delay(tween,0);
		return tween;
	}
	// 開始位置のY位置座標だけ再設定する(TweenX、TweenYの後に呼び出します)
	public static TweenPosition FromY(TweenPosition tween,float y) {
		// Same as FromX but for y; x and z keep their current values.
		Vector3 pos = tween.gameObject.transform.localPosition;
		pos.y = y;
		tween.gameObject.transform.localPosition = pos;
		tween.SetStartToCurrentValue();
		return tween;
	}
	
	// X,y位置を同時に動かす。x,y位置を指定
	public static TweenPosition TweenP(GameObject go,float duration,float x,float y) {
		Vector3 dest = go.transform.localPosition;
		dest.x = x;
		dest.y = y;
		var tween = TweenPosition.Begin(go, duration, dest);
		Delay(tween,0);
		return tween;
	}
	
	// rotation . 0->360(角度指定)
	public static TweenRotation TweenR(GameObject go,float duration,float angle) {
		// The rotation is about z only.
		var mt = new Vector3(0,0,angle);
		var tween =  TweenRotation.Begin(go,duration, Quaternion.Euler(mt));
		Delay(tween,0);
		// The Euler vector is written back into to, so an angle such as 360 keeps its value rather
		// than the equivalent the quaternion would report.
		tween.to = mt;
		return tween;
	}
	
	// 開始位置のrotationを再度指定する
	public static TweenRotation FromR(TweenRotation tween,float angle) {
		var mt = new Vector3(0,0,angle);
		// Snaps the object to the start angle and sets from to match, so the spin begins there
		// whatever the object's current rotation.
		tween.gameObject.transform.localRotation = Quaternion.Euler(mt);
		tween.SetFrom(mt);
		return tween;
	}
	// Color
	public static TweenColor TweenC(GameObject go,float duration,uint color) {
		return TweenC(go,duration,RGB(color));
	}
	// Color (アルファは元を使用する)
	public static TweenColor TweenC(GameObject go,float duration,Color color) {
		// The requested alpha is replaced by the widget's current alpha, so only RGB changes. The
		// object needs a UIWidget.
		return TweenCA(go,duration,new Color(color.r,color.g,color.b,go.GetComponent<UIWidget>().alpha));
	}
	// アルファ値もTweenで動かす
	public static TweenColor TweenCA(GameObject go,float duration,Color color) {
		var tween = TweenColor.Begin(go, duration, color);
		Delay(tween,0);
		return tween;
	}

	// 開始位置のColor(Alphaも)を再度指定する
	public static TweenColor FromC(TweenColor tween,Color color) {
		// Writes colour and alpha to the widget before capturing them as the start value.
		tween.gameObject.GetComponent<UIWidget>().color = color;
		tween.SetStartToCurrentValue();
		return tween;
	}
	
	// Alha
	public static TweenAlpha TweenA(GameObject go,float duration,float alpha) {
		var tween = TweenAlpha.Begin(go, duration, alpha);
		Delay(tween,0);
		return tween;
	}

	// 開始位置のAlphaを再度指定する
	public static TweenAlpha FromA(TweenAlpha tween,float alpha) {
		// Sets the widget alpha and then captures it as the start value; the object needs a
		// UIWidget.
		tween.gameObject.GetComponent<UIWidget>().alpha = alpha;
		tween.SetStartToCurrentValue();
		return tween;
	}

	// Scale
	public static TweenScale TweenS(GameObject go,float duration,float scale) {
		// x and y get the same factor, and z is fixed at 1.
		var tween = TweenScale.Begin(go,duration,new Vector3(scale,scale,1));
		Delay(tween,0);
		return tween;
	}
	
	// Scale XY
	public static TweenScale TweenS(GameObject go,float duration,float sx,float sy) {
		var tween = TweenScale.Begin(go,duration,new Vector3(sx,sy,1));
		Delay(tween,0);
		return tween;
	}
	// ScaleX
	public static TweenScale TweenSX(GameObject go,float duration,float scale) {
		// Keeps the current y scale; z is forced to 1.
		var tween = TweenScale.Begin(go,duration,new Vector3(scale,go.transform.localScale.y,1));
		Delay(tween,0);
		return tween;
	}
	// ScaleY
	public static TweenScale TweenSY(GameObject go,float duration,float scale) {
		// Keeps the current x scale; z is forced to 1.
		var tween = TweenScale.Begin(go,duration,new Vector3(go.transform.localScale.x,scale,1));
		Delay(tween,0);
		return tween;
	}
	// scaleを再度指定(上記直後のみ可)
	public static TweenScale FromS(TweenScale tween,float scale) {
		// Valid only straight after a scale tween starts, because the start is re-read from the
		// current scale, which this has just set.
		tween.gameObject.transform.localScale = new Vector3(scale,scale,1);
		tween.SetStartToCurrentValue();
		return tween;
	}
	// scaleXを再度指定(上記直後のみ可)
	public static TweenScale FromSX(TweenScale tween,float scale) {
		// Keeps the current y scale while resetting only the x start.
		tween.gameObject.transform.localScale = new Vector3(scale,tween.gameObject.transform.localScale.y,1);
		tween.SetStartToCurrentValue();
		return tween;
	}
	// scaleYを再度指定(上記直後のみ可)
	public static TweenScale FromSY(TweenScale tween,float scale) {
		tween.gameObject.transform.localScale = new Vector3(tween.gameObject.transform.localScale.x,scale,1);
		tween.SetStartToCurrentValue();
		return tween;
	}
	
	// animate状態をオフにできる。
	public static UITweener Animate(UITweener tween,bool animated) {
		// When not animated, the tweener is sampled at its end state and disabled, so the final
		// values appear at once and nothing plays.
		if (!animated) {
			tween.Sample(1.0f, true);
			tween.enabled = false;
		}
		return tween;
	}
	
	// animate(true/false)がえらべる。
	// falseの場合はcallbackを呼び出します。
	public static UITweener AnimateAndThen(UITweener tween,bool animated,VoidCallback callback) {
		Animate(tween,animated);
		if (callback != null) {
			// When animated, the callback is added as a one-shot finish event, so it fires once
			// and is removed. A reused tweener, as in Indicator.rotate, therefore does not pile up
			// copies.
			if (animated) {
				EventDelegate.Callback call = new EventDelegate.Callback(callback);
				EventDelegate ev = new EventDelegate(call);
				ev.oneShot = true;
				tween.AddOnFinished(ev);
			}else {
				// When not animated, Animate has already jumped to the end, so the callback runs
				// synchronously before this returns.
				callback();
			}
		}
		return tween;
	}
	
	public static UITweener Delay(UITweener tween,float delay) {
		// Seconds to wait before the tween plays. Tween* builders reset it to 0, so apply this
		// after them.
		tween.delay = delay;
		return tween;
	}
	public static UITweener Endless(UITweener tween) {
		// Loop style replays from the start each cycle, and the finish callbacks of a looping
		// tween are not reached.
		tween.style = UITweener.Style.Loop;
		return tween;
	}
	
	public static UITweener Pivot(UITweener tween,UIWidget.Pivot pivot) {
		// Changes the pivot of the widget on the tween's object, which must carry a UIWidget.
		tween.gameObject.GetComponent<UIWidget>().pivot = pivot;
		return tween;
	}

	// Tweenパラメータをセットするユーティリティ
	public static UITweener EaseNone(UITweener tween) {
		// Each Ease* helper sets the method and clears animationCurve, so a curve left on a reused
		// tweener no longer shapes the motion.
		tween.method = UITweener.Method.EaseNone;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseLinear(UITweener tween) {
		tween.method = UITweener.Method.EaseLinear;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInQuad(UITweener tween) {
		tween.method = UITweener.Method.EaseInQuad;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutQuad(UITweener tween) {
		tween.method = UITweener.Method.EaseOutQuad;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutQuad(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutQuad;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInQuad(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInQuad;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInCubic(UITweener tween) {
		tween.method = UITweener.Method.EaseInCubic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutCubic(UITweener tween) {
		tween.method = UITweener.Method.EaseOutCubic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutCubic(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutCubic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInCubic(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInCubic;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInQuart(UITweener tween) {
		tween.method = UITweener.Method.EaseInQuart;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutQuart(UITweener tween) {
		tween.method = UITweener.Method.EaseOutQuart;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutQuart(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutQuart;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInQuart(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInQuart;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInQuint(UITweener tween) {
		tween.method = UITweener.Method.EaseInQuint;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutQuint(UITweener tween) {
		tween.method = UITweener.Method.EaseOutQuint;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutQuint(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutQuint;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInQuint(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInQuint;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInSine(UITweener tween) {
		tween.method = UITweener.Method.EaseInSine;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutSine(UITweener tween) {
		tween.method = UITweener.Method.EaseOutSine;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutSine(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutSine;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInSine(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInSine;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInCirc(UITweener tween) {
		tween.method = UITweener.Method.EaseInCirc;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutCirc(UITweener tween) {
		tween.method = UITweener.Method.EaseOutCirc;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutCirc(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutCirc;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInCirc(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInCirc;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInExpo(UITweener tween) {
		tween.method = UITweener.Method.EaseInExpo;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutExpo(UITweener tween) {
		tween.method = UITweener.Method.EaseOutExpo;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutExpo(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutExpo;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInExpo(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInExpo;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInElastic(UITweener tween) {
		tween.method = UITweener.Method.EaseInElastic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutElastic(UITweener tween) {
		tween.method = UITweener.Method.EaseOutElastic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutElastic(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutElastic;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInElastic(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInElastic;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInBack(UITweener tween) {
		tween.method = UITweener.Method.EaseInBack;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutBack(UITweener tween) {
		tween.method = UITweener.Method.EaseOutBack;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutBack(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutBack;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInBack(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInBack;
		tween.animationCurve = null;
		return tween;
	}

	public static UITweener EaseInBounce(UITweener tween) {
		tween.method = UITweener.Method.EaseInBounce;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutBounce(UITweener tween) {
		tween.method = UITweener.Method.EaseOutBounce;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseInOutBounce(UITweener tween) {
		tween.method = UITweener.Method.EaseInOutBounce;
		tween.animationCurve = null;
		return tween;
	}
	public static UITweener EaseOutInBounce(UITweener tween) {
		tween.method = UITweener.Method.EaseOutInBounce;
		tween.animationCurve = null;
		return tween;
	}

	// widgetのactive状態をコントロールする
	public static void SetWidgetActive(GameObject go,bool v) {
		NGUITools.SetActive(go,v);
	}
	
	// depthを設定する。それ以下の要素はdepth分だけ+された値が設定される
	public static void AdjustDepth(GameObject go,int depth) {
		// Delegates to NGUI, which shifts the depth of this object and its descendants by the
		// given amount.
		NGUITools.AdjustDepth(go,depth);
	}
	
	// Layerを再帰的に設定する
	public static void SetLayer(GameObject go,int layer) {
		// Sets this object first, then recurses depth-first through every descendant.
		go.layer = layer;
		foreach (Transform child in go.transform) {
			SetLayer(child.gameObject,layer);
		}
	}
	

	// 子オブジェクトを取得する
	public static GameObject GetChild(Transform tf, string name) {
		// Transform.Find takes a name or slash-separated path relative to tf and yields null when
		// nothing matches; that null is passed on.
		Transform c = tf.Find(name);
		return c != null ? c.gameObject : null;
	}
	// 子オブジェクトを取得する
	public static GameObject GetChild(GameObject g, string name) {
		return GetChild(g.transform,name);
	}
	// 子オブジェクトを取得する（自分から）
	public GameObject GetChild(string name) {
		return GetChild(transform,name);
	}
	
	// 名前指定でスプライトを取得（自分から）
	public UISprite GetSprite(string name) {
		GameObject spr = GetChild(name);
		// Yields null when the child exists but has no UISprite.
		return spr.GetComponent<UISprite>();
	}
	
	// 子オブジェクトを全て削除する
	public void RemoveAllChildren() {
		foreach (Transform child in transform) {
			// Destroy takes effect at the end of the frame, so the loop still visits every child.
			Destroy(child.gameObject);
		}
	}

	// GameObjectについているButtonを返す。無ければnull
	public static Button AsButton(GameObject go) {
		return go.GetComponent<Button>();
	}

	
	public static GameObject GetMenuGameObject() {
		// GameObject.Find sees only active objects, so an inactive Menu yields null.
		GameObject o = GameObject.Find("Menu");
		return o != null ? o.gameObject : null;
	}
	public static Menu GetMenu() {
		GameObject o = GetMenuGameObject();
		// Null when the Menu object is absent or lacks a Menu component.
		return o != null ? o.GetComponent<Menu>() : null;
	}
	public static OverlayLayer GetOverlayLayer() {
		// Expects an active object named OverlayLayer carrying an OverlayLayer component.
		return GameObject.Find("OverlayLayer").gameObject.GetComponent<OverlayLayer>();
	}
	public static T PresentOverlay<T>() where T : OverlayBase {
		return GetOverlayLayer().Present<T>(true);
	}
	public static T PresentOverlay<T>(OverlaySetupCallback setup) where T : OverlayBase {
		// Both overloads pass true to Present; this one also forwards setup.
		return GetOverlayLayer().Present<T>(true,setup);
	}
	
	public static MessageOverlay PresentMessage(string message) {
		// The new overlay's Message result is returned, so further setup calls can be chained on
		// it.
		return PresentOverlay<MessageOverlay>().Message(message);
	}

	public static ConfirmOverlay PresentConfirm(string message) {
		return PresentOverlay<ConfirmOverlay>().Message(message);
	}

	public static PuzzleOverlayLayer GetPuzzleOverlayLayer() {
		// Expects an active object named PuzzleOverlayLayer carrying a PuzzleOverlayLayer
		// component.
		return GameObject.Find("PuzzleOverlayLayer").gameObject.GetComponent<PuzzleOverlayLayer>();
	}
	public static T PresentPuzzleOverlay<T>() where T : PuzzleOverlayBase {
		return GetPuzzleOverlayLayer().Present<T>(true);
	}
	public static T PresentPuzzleOverlay<T>(OverlaySetupCallback setup) where T : PuzzleOverlayBase {
		return GetPuzzleOverlayLayer().Present<T>(true,setup);
	}
	
	public static ServerConnection API() {
		return ServerConnection.instance;
	}
	public static StatusCallback APIHandler(VoidCallback complete_handler, StatusCallback error_handler) {
		// The returned closure calls complete_handler only for Ok, so complete_handler must be
		// non-null. Any other status goes to error_handler, or to APIDefaultErrorHandler when none
		// is given.
		return (ServerConnection.StatusCode status) => {
			if (status == ServerConnection.StatusCode.Ok) {
				complete_handler();
			}else {
				if (error_handler != null) {
					error_handler(status);
				}else {
					APIDefaultErrorHandler(status);
				}
			}
		};
	}
	public static StatusCallback APIHandlerWithOverlayCell(OverlayBase overlay, OverlayCell cell, VoidCallback complete_handler, StatusCallback error_handler) {
		// Both wrappers fix will_reload: false closes the overlay after success, and true reloads
		// it.
		return APIHandlerWithOverlayCell(overlay,cell,false,complete_handler,error_handler);
	}
	public static StatusCallback APIHandlerWithOverlayCellAndReload(OverlayBase overlay, OverlayCell cell, VoidCallback complete_handler, StatusCallback error_handler) {
		return APIHandlerWithOverlayCell(overlay,cell,true,complete_handler,error_handler);
	}
	
	public static StatusCallback APIHandlerWithOverlayCell(OverlayBase overlay, OverlayCell cell, bool will_reload, VoidCallback complete_handler, StatusCallback error_handler) {
		// The cell is highlighted as soon as the callback is built, before any request runs.
		overlay.StartHighlight(cell,true);
		// On success, complete_handler runs first if given, and then the overlay reloads or
		// closes.
		return APIHandler(() => {
			if (complete_handler != null) {
				complete_handler();
			}
			if (will_reload) {
				overlay.Reload(true);
			}else {
				overlay.Close();
			}
		}, (ServerConnection.StatusCode status) => {
			if (error_handler != null) {
				error_handler(status);
			}else {
				APIDefaultErrorHandler(status);
			}
			// The highlight is ended only on failure; on success the overlay closes or reloads
			// instead.
			overlay.EndHighlight(true);
		});
	}
	
	// SERVER API Defualt Error
	public static void APIDefaultErrorHandler(ServerConnection.StatusCode status) {
		// Shows the message with no follow-up after it closes.
		APIDefaultErrorHandler(status,null);
	}
	public static void APIDefaultErrorHandler(ServerConnection.StatusCode status, VoidCallback callback) {
		OverlayBase messageOverlay = null;
		// Network, timeout and session statuses get translated messages, and an API version error
		// is handled by VersionCheck. Any other status shows its enum name.
		if (status == ServerConnection.StatusCode.WwwError) {
			messageOverlay = PresentMessage(I18NModule._("Something happned during connecting network. Please check network status."));
		}else if (status == ServerConnection.StatusCode.TimeOut) {
			messageOverlay = PresentMessage(I18NModule._("Network connection timed out. Please retry."));
		}else if (status == ServerConnection.StatusCode.SessionIdError) {
			messageOverlay = PresentMessage(I18NModule._("You can't login on multiple device at once."));
		}else if (VersionCheck(status,callback)) {
		}else {
			messageOverlay = PresentMessage(status.ToString());
		}
		// The callback runs when the message overlay closes, not right away.
		if (messageOverlay != null && callback != null) {
			messageOverlay.closeHandler = CloseHandlerAdapter.Adapt(callback);
		}
	}
	// CheckAPIVersion限定のエラー処理。
	public static bool VersionCheck(ServerConnection.StatusCode status, VoidCallback callback) {
		if (status == ServerConnection.StatusCode.ApiVersionError) {
			// Closing this message opens the URL given by the translated string and then runs
			// callback if one was given.
			PresentMessage(I18NModule._("New version available. Please download from AppStore.")).closeHandler = CloseHandlerAdapter.Adapt(() => {
				Application.OpenURL(I18NModule._("http://appstore.com/mujo"));
				if (callback != null) {
					callback();
				}
			});
			// true tells the caller the status was handled here.
			return true;
		}else {
			return false;
		}
	}
	
	public static GameObject GetInAppPurchaseGameObject() {
		GameObject o = GameObject.Find("InAppPurchase");
		return o != null ? o.gameObject : null;
	}
	public static InAppPurchase GetInAppPurchase() {
		GameObject o = GetInAppPurchaseGameObject();
		return o != null ? o.GetComponent<InAppPurchase>() : null;
	}
	

	// GooglePlayGames

	public static void PresentRanking() {
		// Signs in first if needed. present_ranking runs whatever the sign-in reports and checks
		// the login state again itself.
		if (Social.localUser.authenticated) {
			present_ranking();
		}else {
			Social.localUser.Authenticate((bool success) => {
				present_ranking();
			});
		}
	}
	public static void present_ranking() {
		// Shows the leaderboard when signed in, otherwise a sign-in message.
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		}else {
			PresentMessage(I18NModule._("Please sign in to Google Play."));
		}
	}

	
	public static void PresentAchievements() {
		// Same sign-in-then-show flow as PresentRanking, for achievements.
		if (Social.localUser.authenticated) {
			present_achievements();
		}else {
			Social.localUser.Authenticate((bool success) => {
				present_achievements();
			});
		}
	}
	public static void present_achievements() {
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		}else {
			PresentMessage(I18NModule._("Please sign in to Google Play."));
		}
	}

	// PuzzleController
	public static GameObject GetPuzzleGameObject() {
		GameObject o = GameObject.Find("PuzzleController");
		return o != null ? o.gameObject : null;
	}
	public static PuzzleController GetPuzzleController() {
		GameObject o = GetPuzzleGameObject();
		// Null when the PuzzleController object is absent or lacks that component.
		return o != null ? o.GetComponent<PuzzleController>() : null;
	}
	
	
	//-- Resource
	public static UnityEngine.Object LoadResource(string name) {
		// Sub language
		UnityEngine.Object ret = Resources.Load(name+"_"+Player.currentLanguage);
		// The lookup order is name_<currentLanguage>, then name_en, then plain name, and the first
		// non-null result wins. For "title" and language "ja" that is title_ja, title_en, then
		// title. Null means all three are missing.
		if (ret != null) {
			return ret;
		}
		// English
		ret = Resources.Load(name+"_en");
		if (ret != null) {
			return ret;
		}
		// Default
		ret = Resources.Load(name);
		return ret;
	}

	public static UnityEngine.Object LoadCharacterTexture(string name) {
		// Spaces become underscores, so "Red Fox" loads
		// menu/texture/character/character_Red_Fox_large, with LoadResource's language fallback.
		return LoadResource("menu/texture/character/character_"+name.Replace(" ","_")+"_large");
	}

	public static void SendPlayLog(string name) {
		// Posts Player.status under name and asks for a reward only on Ok. Failures at either step
		// go only through VersionCheck, so statuses other than an API version error show nothing.
		API().PostPlayerStatus(name, Player.status, (ServerConnection.StatusCode s) => {
			if (s == ServerConnection.StatusCode.Ok) {
				API().GetReward((ServerConnection.StatusCode ss) => {
					VersionCheck(ss,null);
				});
			}else {
				VersionCheck(s,null);
			}
		});
	}


	// subviewをシェアする
	public void Share(string m) {
		// Does nothing when this object has no ShareAgent.
		var agent = gameObject.GetComponent<ShareAgent>();
		if (agent != null) {
			agent.StartShare(m);
		}
	}

}
