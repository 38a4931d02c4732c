// Stand-in for UnityEngine.SocialPlatforms.IScore (Unity 4 engine, which does not run here).
namespace UnityEngine.SocialPlatforms {
	public interface IScore {
		string userID { get; }
		int rank { get; }
		long value { get; }
	}
}
