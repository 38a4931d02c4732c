// Stand-in for UnityEngine.MonoBehaviour (Unity 4 engine, which does not run here).
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Missing methods fail silently; Unity logs an error.
		/// </summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this)); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName, object value = null) {
			object[] args;
			var m = Engine.Pick(this, methodName, value, out args);
			var e = m == null ? null : Engine.Run(this, m, args) as IEnumerator;
			return e == null ? null : StartCoroutine(e);
		}
	}
}
