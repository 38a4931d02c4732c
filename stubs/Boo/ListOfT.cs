// Stand-in for Boo.Lang.List<T> (Boo 0.9 runtime library).
using System;
using System.Collections.Generic;

namespace Boo.Lang {
	// Built on the framework list; Boo's own members return the list so calls chain.
	public class List<T> : System.Collections.Generic.List<T> {
		public List() {}
		public List(IEnumerable<T> items) : base(items) {}

		public new List<T> Add(T item) {
			base.Add(item);
			return this;
		}

		public new List<T> RemoveAt(int index) {
			base.RemoveAt(index);
			return this;
		}

		public List<T> Collect(Predicate<T> condition) {
			var found = new List<T>();
			foreach (T item in this) if (condition(item)) found.Add(item);
			return found;
		}

		public new List<T> Sort(Comparison<T> comparison) {
			base.Sort(comparison);
			return this;
		}
	}
}
