/*
 * Turns a UnitMasterPredicate into a Predicate<object>; Invoke casts each item with as, so
 * anything that is not a UnitMaster reaches the predicate as null.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class UnitMasterPredicateAdapter {
		public UnitMasterPredicate Target;

		public UnitMasterPredicateAdapter(UnitMasterPredicate from) {
			Target = from;
		}

		public bool Invoke(object master) {
			return Target(master as UnitMaster);
		}

		public static Predicate<object> Adapt(UnitMasterPredicate from) {
			return new Predicate<object>(new UnitMasterPredicateAdapter(from).Invoke);
		}
	}
}
