// Stand-in for UnityEngine.Coroutine (Unity 4 engine, which does not run here); it also runs the iterator stack.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal bool done;
		internal int frame;

		// Runs to the next yield: null (or any other value) waits a frame, a WWW until it is done,
		// a Coroutine until it ends; a yielded IEnumerator runs nested.
		internal void Resume() {
			if (!owner) { done = true; return; }
			if (wait is WWW w && !w.isDone || wait is Coroutine c && !c.done) return;
			wait = null;
			try {
				while (stack.Count > 0) {
					var top = stack.Peek();
					if (!top.MoveNext()) { stack.Pop(); continue; }
					if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
					wait = top.Current;
					return;
				}
			} catch { done = true; throw; }
			done = true;
		}
	}
}
