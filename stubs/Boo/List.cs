// Stand-in for Boo.Lang.List, the untyped list (Boo 0.9 runtime library).
using System.Collections;

namespace Boo.Lang {
	public class List : List<object> {
		public List() {}
		public List(IEnumerable items) { foreach (object o in items) Add(o); }
		public List(object[] items, bool takeOwnership) : base(items) {}
	}
}
