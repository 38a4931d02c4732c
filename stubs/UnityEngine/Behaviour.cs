// Stand-in for UnityEngine.Behaviour (Unity 4 engine, which does not run here).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool _en = true;

		public bool enabled {
			get { return _en; }
			set { if (_en == value) return; _en = value; _Sync(); }
		}

		internal override bool _isOn { get { return _en; } }
	}
}
