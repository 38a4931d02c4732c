/*
 * Shows the "HIGH SCORE" title, adding the local user's leaderboard rank when one is known. A rank
 * load runs when needsReload is set or the sign-in state changes.
 */
using UnityEngine;

[System.Serializable]
public class HighScoreTitle : MenuMonoBehaviour {
	protected UILabel label;
	protected long rank = 0;
	protected bool auth_state = false;
	[System.NonSerialized]
	public static bool needsReload = false;
	
	public void Awake () {
		label = GetComponent<UILabel>();
	}

	public void Update () {
		// Comparing with the previous frame's sign-in state reloads the rank once on each login or
		// logout.
		if( needsReload || auth_state != Social.localUser.authenticated ) {
			load_rank();
		}
		auth_state = Social.localUser.authenticated;
		label.text = (rank == 0)
			? I18NModule._("HIGH SCORE")
			: I18NModule._("HIGH SCORE (#%0)", string.Format("{0:#,0}", rank));
	}
	
	public void load_rank() {
		needsReload = false;
		if (!Social.localUser.authenticated) {
			rank = 0;
			return;
		}
		// The local user's place on the current monster's leaderboard; 0 when not listed.
		Social.LoadScores(Player.monster.leaderBoardId, scores => {
			// The rank is set asynchronously in this callback and stays 0 if the user has no
			// entry.
			rank = 0;
			foreach (var s in scores) {
				if (s.userID == Social.localUser.id) rank = s.rank;
			}
		});
	}
}
