/*
 * Lists every non-hidden master unit sorted by id and pairs each one with the player's saved unit
 * data where it exists. Choosing a cell waits until this overlay closes, then opens a detail
 * overlay. If the detail closes without an action, the list reopens at the saved scroll position.
 * UnitMasterEnumerable builds a UnitMaster for each key of the master unit table.
 */
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;

[System.Serializable]
public partial class UnitListOverlay : OverlayBase {
	public UnitListOverlay() {
	}

	public override void Prepare() {
		Boo.Lang.Hash units = Player.allUnits;
		// Hidden masters are dropped before sorting.
		Boo.Lang.List<object> masters = new Boo.Lang.List((System.Collections.IEnumerable)new UnitMasterEnumerable()).Collect(UnitMasterPredicateAdapter.Adapt(new UnitMasterPredicate((UnitMaster m) => {
			return !m.isHidden;
		})));
		masters.Sort(UnitMasterComparisonAdapter.Adapt(new UnitMasterComparison((UnitMaster l, UnitMaster r) => {
			// Sorts by ascending id; the subtraction is checked, so an overflowing difference
			// throws.
			return checked(l.id - r.id);
		})));

		header(make_label(I18NModule._("GODS")));
		foreach (object item in masters) {
			object value = item;
			if (!(value is UnitMaster)) {
				value = RuntimeServices.Coerce(value, typeof(UnitMaster));
			}
			UnitMaster master = (UnitMaster)value;
			// A unit the player lacks gets a null Unit, and its cell shows the plain master.
			Boo.Lang.Hash hash = units[master.name] as Boo.Lang.Hash;
			Unit unit = hash == null ? null : new Unit(hash);
			UnitMaster cellMaster = unit == null ? master : unit.master;
			add(make<UnitListCell>().Master(cellMaster).Unit(unit).ClickHandler(new CellClickCallback(god_click_handler)));
		}
		footer(make_close());
	}

	public void god_click_handler(OverlayLabeledButtonCell c) {
		UnitListCell cell = c as UnitListCell;
		// The detail work is registered with call_when_closed before Close runs, so the scroll
		// position is read inside the callback.
		call_when_closed(new VoidCallback(() => {
			Unit unit = cell.unit;
			UnitMaster master = cell.master;
			float scroll_position = scrollAmount;

			// Counts as deployed only when saved data exists and Player still reports holding the
			// unit.
			bool isDeployed = unit != null;
			if (isDeployed) {
				isDeployed = Player.HasUnit(unit.name);
			}
			PuzzleUnitDetailOverlay o = MenuMonoBehaviour.PresentPuzzleOverlay<PuzzleUnitDetailOverlay>(UnitDetailSetupAdapter.Adapt(new UnitDetailSetup((PuzzleUnitDetailOverlay detail) => {
				return detail.Unit(unit).IsDeployed(isDeployed).Master(master).UseMoving(false);
			})));
			o.closeHandler = CloseHandlerAdapter.Adapt(new VoidCallback(() => {
				// The list reopens only when the detail closed without performing an action, and
				// it restores the earlier scroll position.
				if (!o.isPerformedAction) {
					MenuMonoBehaviour.PresentOverlay<UnitListOverlay>(UnitListSetupAdapter.Adapt(new UnitListSetup((UnitListOverlay o2) => {
						return o2.scrollAmount = scroll_position;
					})));
				}
			}));
		}));
		Close();
	}

	[System.Serializable]
	internal sealed partial class UnitMasterEnumerable : Boo.Lang.GenericGenerator<UnitMaster> {
		public UnitMasterEnumerable() {
		}

		public override IEnumerator<UnitMaster> GetEnumerator() {
			return new Enumerator();
		}
	}
}

// The missing half: a UnitMaster for every master unit name.
public partial class UnitListOverlay {
	partial class UnitMasterEnumerable {
		internal sealed class Enumerator : IEnumerator<UnitMaster> {
			/// <summary>
			/// Walks the master unit names from construction onward; Reset rewinds it.
			/// </summary>
			public System.Collections.IEnumerator names = GameEnv.masterUnits.Keys.GetEnumerator();
			public UnitMaster current;

			public UnitMaster Current {
				get { return current; }
			}

			object System.Collections.IEnumerator.Current {
				get { return current; }
			}

			public bool MoveNext() {
				bool more = names.MoveNext();
				// Current is null once the names run out.
				current = more ? new UnitMaster((string)names.Current) : null;
				return more;
			}

			public void Reset() {
				names.Reset();
				current = null;
			}

			public void Dispose() {
			}
		}
	}
}
