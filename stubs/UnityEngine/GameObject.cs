// Stand-in for UnityEngine.GameObject (Unity 4 engine, which does not run here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool live, keep, self = true;
		internal JsonElement? json; // a prefab template's view, rebuilt by Instantiate
		readonly Transform _transform;

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		// live = false makes a prefab template: not in the scene, no lifecycle.
		internal GameObject(string name, bool live) {
			this.name = name;
			_transform = new Transform { _go = this };
			comps.Add(_transform);
			this.live = live;
			if (live) Engine.rootList.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (_transform.p == null || _transform.p._go.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (self == value) return;
			self = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { var c = AddRaw(type); c._Sync(); return c; }

		internal Component AddRaw(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			comps.Add(c);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}

		internal List<GameObject> Subtree(List<GameObject> into = null) {
			into = into ?? new List<GameObject>();
			into.Add(this);
			foreach (var t in _transform.children) t._go.Subtree(into);
			return into;
		}

		// Finds an active object by name, or by "a/b" path (a anywhere, then direct children by name; "/a/b": a is a root).
		public static GameObject Find(string name) {
			bool rootOnly = name.StartsWith("/");
			var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Engine.rootList.ToArray()) {
				var r = Find(g, parts[0], parts.Length > 1 ? parts[1] : null, rootOnly);
				if (r != null) return r;
			}
			return null;
		}

		static GameObject Find(GameObject g, string first, string rest, bool rootOnly) {
			if (!g.self) return null;
			if (g.name == first) {
				var t = rest == null ? g._transform : g._transform.Find(rest);
				if (t != null && t._go.activeInHierarchy) return t._go;
			}
			if (rootOnly) return null;
			foreach (var c in g._transform.children) {
				var r = Find(c._go, first, rest, false);
				if (r != null) return r;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			// Prints straight to the console, where Unity logs this as an error.
			if (!Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool any = false;
			foreach (var g in Subtree()) any |= Deliver(g, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		static bool Deliver(GameObject g, string methodName, object value) {
			if (g._dead || g.live && !g.activeInHierarchy) return false;
			bool any = false;
			foreach (var c in g.comps.ToArray()) if (!c._dead && Engine.Call(c, methodName, value)) any = true;
			return any;
		}
	}
}
