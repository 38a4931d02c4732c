// Stand-in for the Unity player loop: the frame driver, object registry and message dispatch for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> rootList = new List<GameObject>();
		internal static List<(MonoBehaviour mb, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string levelToLoad;
		static List<Object> doomed = new List<Object>();
		static int frame;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static IEnumerable<GameObject> roots { get { return rootList.ToArray(); } }

		public static void Step(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			var due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList();
			foreach (var i in due) if (invokes.Remove(i) && i.mb) Call(i.mb, i.method);

			// Components added during this frame wait for the next one.
			var all = new List<MonoBehaviour>();
			foreach (var g in rootList.ToArray()) foreach (var o in g.Subtree()) all.AddRange(o.comps.OfType<MonoBehaviour>());
			foreach (var m in all) if (Running(m) && !m._started) { m._started = true; Call(m, "Start"); }
			foreach (var m in all) if (Running(m) && m._started) Call(m, "Update");

			foreach (var c in coroutines.ToArray()) if (c.frame != frame && !c.done) c.Resume();
			coroutines.RemoveAll(c => c.done);

			while (doomed.Count > 0) {
				var batch = doomed.ToArray();
				doomed.Clear();
				Kill(batch);
			}
			if (levelToLoad != null) {
				var name = levelToLoad;
				levelToLoad = null;
				Kill(rootList.Where(g => !g.keep).ToArray());
				Application.loadedLevelName = name;
				Action scene;
				if (Application.scenes.TryGetValue(name, out scene)) scene();
				else Console.WriteLine("Scene '" + name + "' is not in the build");
			}
		}

		// Destroys every object at once (no callbacks) and clears all engine state.
		public static void Reset() {
			foreach (var g in rootList) foreach (var o in g.Subtree()) { o._dead = true; foreach (var c in o.comps) c._dead = true; }
			rootList.Clear();
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			levelToLoad = null;
			frame = 0;
			Time.time = Time.deltaTime = 0;
			PlayerPrefs.Clear();
			Debug.isDebugBuild = false;
			Application.loadedLevelName = "";
			Resources.Clear();
		}

		static bool Running(MonoBehaviour m) { return !m._dead && m._awake && m._en && m._go.activeInHierarchy; }

		internal static void Refresh(GameObject g) {
			if (!g.live || g._dead) return;
			foreach (var c in g.comps.ToArray()) c._Sync();
			foreach (var t in g.transform.children.ToArray()) Refresh(t._go);
		}

		internal static void DestroyLater(Object o) {
			// A Transform is passed over without a word, where Unity refuses to destroy it and
			// logs an error.
			if (o && !(o is Transform) && !doomed.Contains(o)) doomed.Add(o);
		}

		// OnDisable for all, then OnDestroy for all, then removal: the batch stays findable during callbacks.
		static void Kill(Object[] objs) {
			var gos = new List<GameObject>();
			var comps = new List<Component>();
			foreach (var o in objs) {
				if (o is GameObject g && !g._dead && !gos.Contains(g)) foreach (var x in g.Subtree()) { gos.Add(x); comps.AddRange(x.comps); }
				else if (o is Component c && !c._dead && !comps.Contains(c)) comps.Add(c);
			}
			foreach (var c in comps) if (c._onEnabled) { c._onEnabled = false; Call(c, "OnDisable"); }
			foreach (var c in comps) if (c._awake) Call(c, "OnDestroy");
			foreach (var c in comps) { c._dead = true; c._go.comps.Remove(c); }
			foreach (var g in gos) {
				g._dead = true;
				rootList.Remove(g);
				var p = g.transform.p;
				if (p != null && !p._go._dead) p.children.Remove(g.transform);
			}
		}

		internal static Object Instantiate(Object original) {
			var src = original as GameObject ?? (original as Component)?._go;
			// Any Object that is neither a GameObject nor a Component comes back as itself, where
			// Unity returns a new copy.
			if (src == null) return original;
			var g = src.json != null ? Resources.Build(src.json.Value) : Clone(src);
			g.name = src.name + "(Clone)";
			foreach (var o in g.Subtree()) o.live = true;
			rootList.Add(g);
			Refresh(g);
			return original is Component oc ? g.comps[src.comps.IndexOf(oc)] : g;
		}

		// Copies the hierarchy and each component's own field values (not live yet).
		static GameObject Clone(GameObject s) {
			var g = new GameObject(s.name, false) { self = s.self, layer = s.layer };
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localScale = s.transform.localScale;
			g.transform.localRotation = s.transform.localRotation;
			foreach (var c in s.comps) {
				if (c is Transform) continue;
				var n = g.AddRaw(c.GetType());
				// Copies every declared field, private ones too, and copies references as they
				// are, where Unity copies only serialized fields and points references into the
				// source hierarchy at the matching clones.
				for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(n, f.GetValue(c));
				if (c is Behaviour b) ((Behaviour)n)._en = b._en;
			}
			foreach (var t in s.transform.children) Clone(t._go).transform.parent = g.transform;
			return g;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, frame = frame };
			c.stack.Push(routine);
			c.Resume();
			if (!c.done) coroutines.Add(c);
			return c;
		}

		// Methods of that name (at most one parameter) at the first level of the type chain that declares any.
		static MethodInfo[] Methods(Type type, string name) {
			MethodInfo[] r;
			if (methods.TryGetValue((type, name), out r)) return r;
			r = new MethodInfo[0];
			for (var t = type; t != null && r.Length == 0; t = t.BaseType)
				r = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length < 2).ToArray();
			return methods[(type, name)] = r;
		}

		// One parameter that accepts the value (numbers converted), or no parameter (accepts any message).
		internal static MethodInfo Pick(object target, string name, object value, out object[] args) {
			MethodInfo none = null, one = null;
			object[] oneArgs = null;
			foreach (var m in Methods(target.GetType(), name)) {
				var ps = m.GetParameters();
				if (ps.Length == 0) { none = none ?? m; continue; }
				var p = ps[0].ParameterType;
				if (one != null) continue;
				if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) { one = m; oneArgs = new[] { value }; }
				else if (value is IConvertible && value.GetType().IsPrimitive && p.IsPrimitive) { one = m; oneArgs = new[] { Convert.ChangeType(value, p) }; }
			}
			var pick = value == null ? none ?? one : one ?? none;
			args = pick == one ? oneArgs : null;
			return pick;
		}

		internal static object Run(object target, MethodInfo m, object[] args) {
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		// Calls a message by name; a method returning IEnumerator runs as a coroutine. False when there is no receiver.
		internal static bool Call(Component c, string name, object value = null) {
			object[] args;
			var m = Pick(c, name, value, out args);
			if (m == null) return false;
			if (Run(c, m, args) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			return true;
		}
	}
}
