// Stand-in for Google Play Games: signs a local player in and answers success, keeps the progress and
// the scores reported, by id, and prints what it holds where its achievements and leaderboard screens
// would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {

	/// <summary>
	/// A report is kept only once the local user is signed in; its callback gets that sign-in
	/// state.
	/// </summary>
	public enum Gravity { TOP, BOTTOM }

	public class PlayGamesClientConfiguration {

		public class Builder {
			public PlayGamesClientConfiguration Build () { return new PlayGamesClientConfiguration (); }
		}
	}
}

namespace GooglePlayGames {

	public class PlayGamesLocalUser : ILocalUser {
		public bool authenticated { get; private set; }

		/// <summary>
		/// Sign-in always succeeds here, before Authenticate returns; the real plugin goes through
		/// Google Play and may fail.
		/// </summary>
		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Console.WriteLine ("[play games] local player signed in");
			callback (true);
		}
	}

	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance;
		public Gravity popupGravity;
		public readonly Dictionary<string, double> progress = new Dictionary<string, double> ();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long> ();

		public ILocalUser localUser { get; } = new PlayGamesLocalUser ();

		public static void InitializeInstance (PlayGamesClientConfiguration configuration) {
			if (Instance == null) {
				Instance = new PlayGamesPlatform ();
			}
		}

		public static PlayGamesPlatform Activate () {
			InitializeInstance (null);
			Social.Active = Instance;
			return Instance;
		}

		public void SetGravityForPopups (Gravity gravity) { popupGravity = gravity; }

		public void ReportProgress (string achievementID, double value, Action<bool> callback) {
			if (localUser.authenticated) {
				progress [achievementID] = value;
			}
			callback (localUser.authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (localUser.authenticated) {
				scores [board] = score;
			}
			callback (localUser.authenticated);
		}

		public void ShowAchievementsUI () {
			Console.WriteLine ("[play games] achievements: " + string.Join (", ", progress.Select (p => p.Key + " " + p.Value + "%")));
		}

		public void ShowLeaderboardUI (string board) {
			Console.WriteLine ("[play games] leaderboard " + board + ": " + (scores.TryGetValue (board, out long score) ? score.ToString () : "no score"));
		}
	}
}
