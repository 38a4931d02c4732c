using System;
using Boo.Lang;

namespace CompilerGenerated {
	// A callable for Builtins.map: picks a value out of each product Hash.
	[Serializable]
	public sealed class ProductIdSelector : ICallable {
		public Func<Hash, object> Target;

		public ProductIdSelector(Func<Hash, object> from) {
			Target = from;
		}

		public object Call(object[] args) {
			return Target(args[0] as Hash);
		}
	}
}
