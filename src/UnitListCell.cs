/*
 * A god's list button: each setter stores its value and relabels, the level in white when a unit
 * is set, the bare name in grey otherwise.
 */
using UnityEngine;
using System;

[Serializable]
public class UnitListCell : OverlayLabeledButtonCell {
	public UnitMaster master;
	// null for a god the player does not own.
	public Unit unit;

	public UnitListCell Master(UnitMaster m) {
		master = m;
		refresh();
		return this;
	}

	public UnitListCell Unit(Unit u) {
		unit = u;
		refresh();
		return this;
	}

	public void refresh() {
		if (master != null) {
			LabelText(unit == null ? master.localizedName : master.localizedName + "  Lv " + unit.lv);
			LabelColor(unit == null ? 0x888888u : 0xffffffu);
		}
	}
}
