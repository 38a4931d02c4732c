using UnityEngine;
using System;
using CompilerGenerated;

/// <summary>
/// One party slot: the god's picture, name and level, or "Empty".
/// </summary>
[Serializable]
public class UnitCell : GridCell<Unit> {
	public UnitCellClickCallback infoClickHandler;
	public UnitCellClickCallback skillClickHandler;
	public UnitCellClickCallback replaceClickHandler;
	protected bool replacing;

	public Unit unit {
		get { return data; }
	}

	public override void Initialize() {
		GetChild("UnitImage").GetComponent<UITexture>().mainTexture = data == null ? null : LoadCharacterTexture(data.name) as Texture;
		GetChild("Label").GetComponent<UILabel>().text = data == null ? I18NModule._("Empty") : data.master.localizedName + "\nLv " + data.lv;
	}

	// While a replacement is being chosen a tap picks this slot; otherwise it opens the god's details.
	public void OnClick() {
		if (replacing) {
			if (replaceClickHandler != null) {
				replaceClickHandler(this);
			}
		} else if (data != null && infoClickHandler != null) {
			infoClickHandler(this);
		}
	}

	public void NotifyUnitAdded(Unit u) {
		data = u;
		Initialize();
	}

	public void NotifyUnitRemoved() {
		data = null;
		Initialize();
	}

	public void NotifyUnitInvokedSkill(bool with_fire) {
		Animate(EaseOutBack(FromS(TweenS(gameObject, 0.3f, 1), 1.2f)), true);
	}

	public void NotifyUnitReplaceBegan(bool selectable) {
		replacing = selectable;
		GetComponent<UIWidget>().alpha = selectable ? 1 : 0.5f;
	}

	public void NotifyUnitReplaceEnd() {
		replacing = false;
		GetComponent<UIWidget>().alpha = 1;
	}
}
