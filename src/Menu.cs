using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// The menu screen: its settings button opens ExtraOverlay, and a tap on a party god opens its
/// details, whose Leave empties the slot.
/// </summary>
[Serializable]
public class Menu : MenuMonoBehaviour {
	public void Start() {
		AsButton(GetChild("Settings")).clickHandler = () => PresentOverlay<ExtraOverlay>();
		UnitLayer[] layers = gameObject.GetComponentsInChildren<UnitLayer>();
		if (layers.Length == 0) {
			return;
		}
		UnitLayer unitLayer = layers[0];
		unitLayer.unitInfoClickHandler = (int i, Unit u) => {
			PuzzleUnitDetailOverlay o = PresentPuzzleOverlay<PuzzleUnitDetailOverlay>(UnitDetailSetupAdapter.Adapt(new UnitDetailSetup((PuzzleUnitDetailOverlay d) => d.Index(i).Unit(u).IsDeployed(true).Master(u.master))));
			o.removeHandler = (PuzzleUnitDetailOverlay x) => unitLayer.NotifyUnitRemoved(x.index);
		};
	}
}
