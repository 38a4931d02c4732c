// Stand-in for UnityEngine.Quaternion (Unity 4 engine, which does not run here); kept as Euler angles.
using System;

namespace UnityEngine {
	public struct Quaternion {
		Vector3 e; // degrees, applied z, then x, then y (Unity's order)

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { e = new Vector3(x, y, z) }; }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { e = euler }; }

		public Vector3 eulerAngles {
			// Wraps the stored angles to 0..360, so Euler(100, 0, 0) reads back unchanged, where
			// Unity gives (80, 180, 180).
			get { return new Vector3(Norm(e.x), Norm(e.y), Norm(e.z)); }
			set { e = value; }
		}

		static float Norm(float a) { a %= 360f; return a < 0f ? a + 360f : a; }

		static Vector3 Rot(Vector3 v, int axis, float deg) {
			if (deg == 0f) return v;
			float r = deg * Mathf.Deg2Rad, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			if (axis == 2) return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) { return Rot(Rot(Rot(v, 2, q.e.z), 0, q.e.x), 1, q.e.y); }
		internal Vector3 InverseRotate(Vector3 v) { return Rot(Rot(Rot(v, 1, -e.y), 0, -e.x), 2, -e.z); }

		public override string ToString() { return eulerAngles.ToString(); }
	}
}
