/*
 * Turns a UnitMasterComparison into a Comparison<object> for sorting untyped lists; Invoke casts
 * both items with as, so items that are not UnitMasters arrive as null.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class UnitMasterComparisonAdapter {
		public UnitMasterComparison Target;

		public UnitMasterComparisonAdapter(UnitMasterComparison from) {
			Target = from;
		}

		public int Invoke(object l, object r) {
			return Target(l as UnitMaster, r as UnitMaster);
		}

		public static Comparison<object> Adapt(UnitMasterComparison from) {
			return new Comparison<object>(new UnitMasterComparisonAdapter(from).Invoke);
		}
	}
}
