/*
 * Turns a UnitListSetup into an OverlaySetupCallback; Invoke casts the overlay with as and returns
 * the float result boxed as object.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class UnitListSetupAdapter {
		public UnitListSetup Target;

		public UnitListSetupAdapter(UnitListSetup from) {
			Target = from;
		}

		public object Invoke(OverlayBase overlay) {
			return Target(overlay as UnitListOverlay);
		}

		public static OverlaySetupCallback Adapt(UnitListSetup from) {
			return new OverlaySetupCallback(new UnitListSetupAdapter(from).Invoke);
		}
	}
}
