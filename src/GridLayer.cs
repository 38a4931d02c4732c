/*
 * Keeps an ordered list of cell GameObjects instantiated from cellPrefab under cell_layer, each
 * carrying a GridCell<D> and a C component. add_cell positions a new cell by the current count,
 * stores its data and index, and runs the setup_cell hook and then Initialize. Only after that
 * does it append the cell. Lookups by index, data or component walk that list in order.
 */
using UnityEngine;

[System.Serializable]
public partial class GridLayer<C,D> : MenuMonoBehaviour {
	public GameObject cellPrefab;
	protected GameObject cell_layer;
	/// <summary>
	/// The list stores GameObjects, not components, so every lookup fetches the component from each
	/// entry again.
	/// </summary>
	protected Boo.Lang.List cells = new Boo.Lang.List();
	
	public int numCells {
		get { return cells.Count; }
	}
	
	public C cellAt(int index) {
		return cell_at(index);
	}
	public int indexOf(D data) {
		return index_of(cell_of(data));
	}
	
	public virtual float cell_offset {
		get { return 0;}
	}
	
	public virtual float cell_gap {
		get { return 0;}
	}

	
	public virtual void setup_cell(C cell,D data) {

	}
	
	public GridCell<D> as_component(GameObject cell) {
		return cell.GetComponent(typeof(GridCell<D>)) as GridCell<D>;
	}
	public int index_of(C cell) {
		for (int i = 0; i < cells.Count; i++) {
			GridCell<D> c = as_component((GameObject)cells[i]);
			// The GridCell<D> component is compared with cell, which matches when C is that same
			// component; -1 means no match.
			if (object.Equals(c, cell)) {
				return i;
			}
		}
		return -1;
	}
	

	public virtual Vector3 cell_position_of(int index) {
		// Cells lie along x only. With offset 10 and gap 50, cell 2 sits at x = 10 + 50·2 = 110.
		return new Vector3(cell_offset + cell_gap*index,0,0);
	}
}

// The missing half: cells are GameObjects made from cellPrefab, each with a C : GridCell<D> on it.
public partial class GridLayer<C,D> {
	public C cell_at(int index) {
		// An index outside 0..numCells-1 throws.
		return (C)(object)((GameObject)cells[index]).GetComponent(typeof(C));
	}

	public C cell_of(D data) {
		foreach (GameObject go in cells) {
			// The first cell whose data equals the argument wins; default(C) comes back when none
			// matches.
			if (object.Equals(as_component(go).data, data)) return (C)(object)go.GetComponent(typeof(C));
		}
		return default(C);
	}

	public C add_cell(D data) {
		GameObject go = Instantiate(cellPrefab) as GameObject;
		go.transform.parent = cell_layer.transform;
		// numCells is read before the append below, so the first cell gets position and index 0,
		// the next 1, and so on.
		go.transform.localPosition = cell_position_of(numCells);
		go.transform.localScale = Vector3.one;
		GridCell<D> gridCell = as_component(go);
		gridCell.data = data;
		gridCell.index = (uint)numCells;
		C cell = (C)(object)go.GetComponent(typeof(C));
		setup_cell(cell, data);
		gridCell.Initialize();
		cells.Add(go);
		return cell;
	}
}
