/*
 * Turns a TweenFactory into a VoidCallback; Invoke calls the factory and throws away the UITweener
 * it returns.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class TweenCallbackAdapter {
		public TweenFactory Target;

		public TweenCallbackAdapter(TweenFactory from) {
			Target = from;
		}

		public void Invoke() {
			Target();
		}

		public static VoidCallback Adapt(TweenFactory from) {
			return new VoidCallback(new TweenCallbackAdapter(from).Invoke);
		}
	}
}
