// Stand-in for UnityEngine.Transform (Unity 4 engine, which does not run here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform p;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Setting the parent keeps the local values.
		public Transform parent {
			get { return p; }
			// Unity's parent setter keeps the world position and changes the local values. This
			// one keeps the local values, so the object moves with its new parent.
			set {
				for (var a = value; a != null; a = a.p) if (ReferenceEquals(a, this)) return;
				if (p != null) p.children.Remove(this); else Engine.rootList.Remove(_go);
				p = value;
				if (p != null) p.children.Add(this); else if (_go.live && !_go._dead) Engine.rootList.Add(_go);
				Engine.Refresh(_go);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Direct children by name at each level of "a/b".
		public Transform Find(string name) {
			var t = this;
			foreach (var n in name.Split('/')) {
				t = t.children.Find(c => c._go.name == n);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 position { get { return p == null ? localPosition : p.TransformPoint(localPosition); } }

		public Vector3 TransformPoint(Vector3 v) {
			for (var t = this; t != null; t = t.p) v = t.localRotation * Vector3.Scale(v, t.localScale) + t.localPosition;
			return v;
		}

		public Vector3 InverseTransformPoint(Vector3 v) {
			if (p != null) v = p.InverseTransformPoint(v);
			v = localRotation.InverseRotate(v - localPosition);
			var s = localScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}
	}
}
