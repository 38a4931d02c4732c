/*
 * Lets a callback with no arguments serve as a CloseEventHandler: Adapt wraps it, and Invoke
 * ignores the overlay it is given.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class CloseHandlerAdapter {
		public VoidCallback Target;

		public CloseHandlerAdapter(VoidCallback from) {
			Target = from;
		}

		public void Invoke(OverlayBase overlay) {
			Target();
		}

		public static CloseEventHandler Adapt(VoidCallback from) {
			return new CloseEventHandler(new CloseHandlerAdapter(from).Invoke);
		}
	}
}
