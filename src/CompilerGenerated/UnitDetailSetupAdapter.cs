/*
 * Turns a UnitDetailSetup into an OverlaySetupCallback, as Menu does for PresentPuzzleOverlay; an
 * overlay that is not a PuzzleUnitDetailOverlay reaches the setup as null.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class UnitDetailSetupAdapter {
		public UnitDetailSetup Target;

		public UnitDetailSetupAdapter(UnitDetailSetup from) {
			Target = from;
		}

		public object Invoke(OverlayBase overlay) {
			return Target(overlay as PuzzleUnitDetailOverlay);
		}

		public static OverlaySetupCallback Adapt(UnitDetailSetup from) {
			return new OverlaySetupCallback(new UnitDetailSetupAdapter(from).Invoke);
		}
	}
}
