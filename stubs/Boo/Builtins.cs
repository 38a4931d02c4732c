// Stand-in for Boo.Lang.Builtins, Boo's built-in functions (Boo 0.9 runtime library).
using System.Collections;
using Boo.Lang.Runtime;

namespace Boo.Lang {
	public static class Builtins {
		public static IEnumerable map(object enumerable, ICallable function) {
			foreach (object item in RuntimeServices.GetEnumerable(enumerable)) yield return function.Call(new object[] { item });
		}
	}
}
