/*
 * Lays out one UnitCell for each entry of Player.units and forwards each cell's info, skill and
 * replace clicks to the layer's callbacks, together with that cell's index and unit. The Notify
 * methods route game events to the cell at a given index. The replace pair lifts every cell above
 * other content and later brings it back down.
 */
using UnityEngine;
using System;
using Boo.Lang;
using CompilerGenerated;

[Serializable]
public class UnitLayer : GridLayer<UnitCell, Unit>
{
	public UnitClickCallback unitInfoClickHandler;
	public UnitClickCallback unitSkillClickHandler;
	public UnitClickCallback unitReplaceClickHandler;
	
	public void Awake ()
	{
		cell_layer = gameObject;
	}
	
	public override float cell_offset {
		get { return -194f; }
	}
	
	public override float cell_gap {
		get { return 198f; }
	}
	
	public override void setup_cell (UnitCell cell, Unit data)
	{
		cell.infoClickHandler = cell_info_click_handler;
		cell.skillClickHandler = cell_skill_click_handler;
		cell.replaceClickHandler = cell_replace_click_handler;
	}
	
	public void Start ()
	{
		foreach (Unit u in Player.units) {
			this.add_cell (u);
		}
	}
	
	public void cell_info_click_handler (UnitCell cell)
	{
		if (unitInfoClickHandler != null) {
			// Each callback is optional; when it is null, the click is dropped.
			unitInfoClickHandler (this.index_of (cell), cell.unit);
		}
	}
	
	public void cell_skill_click_handler (UnitCell cell)
	{
		if (unitSkillClickHandler != null) {
			unitSkillClickHandler (this.index_of (cell), cell.unit);
		}
	}
	
	public void cell_replace_click_handler (UnitCell cell)
	{
		if (unitReplaceClickHandler != null) {
			unitReplaceClickHandler (this.index_of (cell), cell.unit);
		}
	}
	
	/*
	 * unit
	 */
	public void NotifyUnitAdded (int index, Unit u)
	{
		this.cell_at (index).NotifyUnitAdded (u);
	}
	
	public void NotifyUnitRemoved (int index)
	{
		this.cell_at (index).NotifyUnitRemoved ();
	}
	
	public void NotifyUnitInvokedSkill (int index)
	{
		this.NotifyUnitInvokedSkill (index, true);
	}
	
	public void NotifyUnitInvokedSkill (int index, bool with_fire)
	{
		this.cell_at (index).NotifyUnitInvokedSkill (with_fire);
	}
	
	/// <summary>
	/// Each cell's depth is raised by 500, and after a 0.6 s delay it slides to y 91 over 0.6 to
	/// 0.9 s, so the cells arrive at slightly different times.
	/// </summary>
	public void NotifyUnitReplaceBegan (bool selectable)
	{
		int i = -1;
		foreach (GameObject u in cells) {
			i++;
			var cell = this.cell_at (i);
			cell.NotifyUnitReplaceBegan (selectable);
			AdjustDepth (cell.gameObject, 500);
			EaseOutExpo (Delay (TweenY (cell.gameObject, 0.6f + UnityEngine.Random.Range (0f, 0.3f), 91f), 0.6f));
		}
	}
	
	public void NotifyUnitReplaceEnd ()
	{
		int i = -1;
		foreach (GameObject u in cells) {
			i++;
			var cell = this.cell_at (i);
			cell.NotifyUnitReplaceEnd ();
			// The depth is lowered by 500 only after the slide back ends, which undoes the raise
			// from NotifyUnitReplaceBegan.
			AnimateAndThen (EaseInExpo (TweenY (cell.gameObject, 0.4f + UnityEngine.Random.Range (0f, 0.1f), 0)), true, adjust_depth_closure (cell.gameObject));
		}
	}
	
	/// <summary>
	/// Returns a callback bound to g that reverses the 500-step depth raise.
	/// </summary>
	public VoidCallback adjust_depth_closure (GameObject g)
	{
		return delegate {
			AdjustDepth (g, -500);
		};
	}
}
