/*
 * Base component for one list or grid cell, holding its data item and its position index.
 */
using UnityEngine;

// リストやグリッド
[System.Serializable]
public class GridCell<D> : MenuMonoBehaviour {
	public D data;
	public uint index = 0;
	
	public virtual void Initialize() {
		
	}
	
}
