// Stand-in for UnityEngine.Social (the platform sign-in, which does not run here): never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback(new IScore[0]); }
		public static void ShowLeaderboardUI() { Console.WriteLine("show leaderboard"); }
		public static void ShowAchievementsUI() { Console.WriteLine("show achievements"); }

		class LocalUser : ILocalUser {
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			public string userName { get { return ""; } }
			/// <summary>
			/// Fails at once; Unity asks the platform to sign in and answers later.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
	}
}
