// Stand-in for Google Play Games: its user signs in when asked; the best score reported to each
// leaderboard is kept and printed when the board is shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static PlayGamesPlatform instance;
		Dictionary<string, long> best = new Dictionary<string, long> ();

		public bool authenticated { get; private set; }

		public ILocalUser localUser {
			get { return this; }
		}

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = instance = instance ?? new PlayGamesPlatform ();
			return instance;
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Debug.Log ("play games: signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			best [board] = Math.Max (score, best.GetValueOrDefault (board));
			Debug.Log ("play games: reported " + score + " to " + board);
			callback (true);
		}

		public void ShowLeaderboardUI (string board)
		{
			Debug.Log ("play games: leaderboard " + board + " best " + best.GetValueOrDefault (board));
		}
	}
}
