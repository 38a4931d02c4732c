// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity 4 engine, which does not run here).
using System;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}
