/*
 * Turns a ProductComparison into a Comparison<IAPProduct>, as List.Sort takes; Invoke passes both
 * products through unchanged and returns the target's result.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class ProductComparisonAdapter {
		public ProductComparison Target;

		public ProductComparisonAdapter(ProductComparison from) {
			Target = from;
		}

		public int Invoke(IAPProduct l, IAPProduct r) {
			return Target(l, r);
		}

		public static Comparison<IAPProduct> Adapt(ProductComparison from) {
			return new Comparison<IAPProduct>(new ProductComparisonAdapter(from).Invoke);
		}
	}
}
