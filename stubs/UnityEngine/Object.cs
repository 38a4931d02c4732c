// Stand-in for UnityEngine.Object (Unity 4 engine, which does not run here).
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool _dead;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
		public static void DestroyObject(Object obj) { Engine.DestroyLater(obj); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		public static void DontDestroyOnLoad(Object target) {
			var g = target as GameObject ?? (target as Component)?._go;
			if (g != null) g.keep = true;
		}

		static bool Dead(Object o) { return (object)o == null || o._dead; }

		// A _dead object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = Dead(a), bn = Dead(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && _dead); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return _dead ? "null" : name + " (" + GetType().FullName + ")"; }
	}
}
