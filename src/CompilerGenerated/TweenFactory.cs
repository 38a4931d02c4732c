/*
 * Returns a UITweener; TweenCallbackAdapter calls it and drops the result.
 */
namespace CompilerGenerated {
	public delegate UITweener TweenFactory();
}
