using System;
using System.Collections.Generic;
using UnityEngine;

// A board piece. This menu build has no board, so FindAll is usually empty.
public class Piece : MonoBehaviour {
	protected static List<Piece> all = new List<Piece>();

	public int colorIndex;
	public int lineX;
	public int lineY;
	public int zipCount;

	public void Awake() {
		all.Add(this);
	}

	public void OnDestroy() {
		all.Remove(this);
	}

	public static Piece[] FindAll() {
		all.RemoveAll(p => p == null);
		return all.ToArray();
	}

	// zipCount = size of the piece's group of same-coloured pieces joined side by side.
	public static void UpdateZipCountAll() {
		Piece[] pieces = FindAll();
		foreach (Piece p in pieces) {
			List<Piece> group = new List<Piece> { p };
			for (int i = 0; i < group.Count; i++) {
				foreach (Piece q in pieces) {
					if (q.colorIndex == p.colorIndex && !group.Contains(q) && Math.Abs(q.lineX - group[i].lineX) + Math.Abs(q.lineY - group[i].lineY) == 1) group.Add(q);
				}
			}
			p.zipCount = group.Count;
		}
	}
}
