// Stand-in for Boo.Lang.GenericGenerator<T>, the base of Boo generator objects (Boo 0.9 runtime library).
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang {
	public abstract class GenericGenerator<T> : IEnumerable<T> {
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
