// Stand-in for UnityEngine.Component (Unity 4 engine, which does not run here).
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject _go;
		internal bool _awake, _started, _onEnabled;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { _go.BroadcastMessage(methodName, null, options); }

		internal virtual bool _isOn { get { return true; } }

		// Brings the component in line with its object's state: Awake once active, then OnEnable/OnDisable.
		internal void _Sync() {
			if (_dead || !_go.live) return;
			if (!_awake && _go.activeInHierarchy) { _awake = true; Engine.Call(this, "Awake"); }
			bool want = _awake && !_dead && _isOn && _go.activeInHierarchy;
			if (want != _onEnabled) { _onEnabled = want; Engine.Call(this, want ? "OnEnable" : "OnDisable"); }
		}
	}
}
