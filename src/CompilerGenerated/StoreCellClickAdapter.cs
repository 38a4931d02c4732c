/*
 * Turns a StoreCellClickCallback into a CellClickCallback; Invoke casts the clicked cell with as,
 * so a cell that is not a LightningStoreCell arrives as null.
 */
using System;

namespace CompilerGenerated {
	[Serializable]
	public sealed class StoreCellClickAdapter {
		public StoreCellClickCallback Target;

		public StoreCellClickAdapter(StoreCellClickCallback from) {
			Target = from;
		}

		public void Invoke(OverlayLabeledButtonCell cell) {
			Target(cell as LightningStoreCell);
		}

		public static CellClickCallback Adapt(StoreCellClickCallback from) {
			return new CellClickCallback(new StoreCellClickAdapter(from).Invoke);
		}
	}
}
