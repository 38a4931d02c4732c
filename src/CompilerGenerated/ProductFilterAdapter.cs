/*
 * Turns a ProductFilter into a Predicate<object>; Invoke casts each item with as, so an item that
 * is not a Hash reaches the filter as null.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class ProductFilterAdapter {
		public ProductFilter Target;

		public ProductFilterAdapter(ProductFilter from) {
			Target = from;
		}

		public bool Invoke(object product) {
			return Target(product as Boo.Lang.Hash);
		}

		public static Predicate<object> Adapt(ProductFilter from) {
			return new Predicate<object>(new ProductFilterAdapter(from).Invoke);
		}
	}
}
