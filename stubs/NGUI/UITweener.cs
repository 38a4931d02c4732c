// Stand-in for NGUI's UITweener (NGUI 3 with the game's extended Method list): the base of all tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	// EaseNone and EaseLinear, then In/Out/InOut/OutIn for each curve family in this order.
	public enum Method {
		EaseNone, EaseLinear,
		EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutInQuad,
		EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseOutInCubic,
		EaseInQuart, EaseOutQuart, EaseInOutQuart, EaseOutInQuart,
		EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseOutInQuint,
		EaseInSine, EaseOutSine, EaseInOutSine, EaseOutInSine,
		EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseOutInCirc,
		EaseInExpo, EaseOutExpo, EaseInOutExpo, EaseOutInExpo,
		EaseInElastic, EaseOutElastic, EaseInOutElastic, EaseOutInElastic,
		EaseInBack, EaseOutBack, EaseInOutBack, EaseOutInBack,
		EaseInBounce, EaseOutBounce, EaseInOutBounce, EaseOutInBounce,
	}
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.EaseLinear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool started;
	float start_time;
	float factor;
	float direction = 1f;

	public float tweenFactor {
		get { return factor; }
		set { factor = Math.Clamp(value, 0f, 1f); }
	}

	public void Update() {
		if (!started) {
			started = true;
			start_time = Time.time + delay;
		}
		if (Time.time < start_time) return;
		// Scaled time is used here; NGUI's tweener ignores time scale by default and keeps running
		// while Time.timeScale is 0.
		factor += (duration > 0f ? Time.deltaTime / duration : 1000f) * direction;
		if (style == Style.Loop) {
			if (factor > 1f) factor -= MathF.Floor(factor);
		} else if (style == Style.PingPong) {
			if (factor > 1f) {
				factor = 1f - (factor - MathF.Floor(factor));
				direction = -direction;
			} else if (factor < 0f) {
				factor = -factor - MathF.Floor(-factor);
				direction = -direction;
			}
		}
		if (style == Style.Once && factor >= 1f) {
			factor = 1f;
			Sample(1f, true);
			enabled = false;
			run_finished();
		} else {
			Sample(factor, false);
		}
	}

	public void OnDisable() {
		started = false;
	}

	// Delegates added while the list runs are kept; one-shot ones that ran are dropped.
	void run_finished() {
		// NGUI also sets UITweener.current to the finishing tweener while these run; this stub has
		// no such field.
		List<EventDelegate> ran = onFinished;
		onFinished = new List<EventDelegate>();
		foreach (EventDelegate d in ran) d.Execute();
		foreach (EventDelegate d in ran) if (!d.oneShot) onFinished.Add(d);
	}

	public void AddOnFinished(EventDelegate del) {
		onFinished.Add(del);
	}

	public void Sample(float factor, bool isFinished) {
		float val = ease(method, Math.Clamp(factor, 0f, 1f));
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void ResetToBeginning() {
		started = false;
		factor = direction < 0f ? 1f : 0f;
		Sample(factor, false);
	}

	public abstract void SetStartToCurrentValue();
	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.started = false;
		comp.duration = duration;
		comp.factor = 0f;
		comp.direction = 1f;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	// Penner's equations on t in [0,1]. Out, InOut and OutIn are built from In:
	// Out(t) = 1 - In(1 - t); InOut and OutIn run the two halves at double speed.
	static float ease(Method m, float t) {
		int i = (int)m - 2;
		if (i < 0) return t;
		int f = i / 4;
		switch (i % 4) {
			case 0: return ease_in(f, t, false);
			case 1: return 1f - ease_in(f, 1f - t, false);
			case 2: return t < 0.5f ? ease_in(f, 2f * t, true) / 2f : 1f - ease_in(f, 2f - 2f * t, true) / 2f;
			default: return t < 0.5f ? (1f - ease_in(f, 1f - 2f * t, false)) / 2f : 0.5f + ease_in(f, 2f * t - 1f, false) / 2f;
		}
	}

	// inOut selects Penner's InOut constants for Elastic (period 0.45) and Back (overshoot 1.70158 * 1.525).
	static float ease_in(int family, float t, bool inOut) {
		switch (family) {
			case 0: case 1: case 2: case 3: return MathF.Pow(t, family + 2);
			case 4: return 1f - MathF.Cos(t * MathF.PI / 2f);
			case 5: return 1f - MathF.Sqrt(1f - t * t);
			case 6: return t == 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
			case 7:
				if (t == 0f || t == 1f) return t;
				float p = inOut ? 0.45f : 0.3f;
				return -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1f - p / 4f) * 2f * MathF.PI / p);
			case 8:
				float s = inOut ? 1.70158f * 1.525f : 1.70158f;
				return t * t * ((s + 1f) * t - s);
			default: return 1f - bounce_out(1f - t);
		}
	}

	static float bounce_out(float t) {
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
