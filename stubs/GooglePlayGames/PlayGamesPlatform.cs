// Stand-in for the Google Play Games plug-in: PlayGamesPlatform, the social platform that signs
// the player in and keeps leaderboards and achievements. This one talks to no service: sign-in
// is that of PlayGamesLocalUser, and scores and achievement progress are kept in memory for as
// long as the client lasts (InitializeInstance starts a new client). Nothing is ever shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {

		public static bool DebugLogEnabled = false;

		private static PlayGamesPlatform instance;

		private readonly PlayGamesLocalUser user;
		private string defaultLeaderboard;
		private readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		private readonly Dictionary<string, double> achievementProgress = new Dictionary<string, double> ();
		private readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int> ();

		private PlayGamesPlatform (PlayGamesClientConfiguration configuration) {
			Configuration = configuration;
			user = new PlayGamesLocalUser (this);
		}

		public PlayGamesClientConfiguration Configuration { get; private set; }

		// Best score reported on each leaderboard.
		public IReadOnlyDictionary<string, long> Scores { get { return scores; } }

		// Progress (percent) reported for each achievement.
		public IReadOnlyDictionary<string, double> AchievementProgress { get { return achievementProgress; } }

		// Steps added to each incremental achievement.
		public IReadOnlyDictionary<string, int> AchievementSteps { get { return achievementSteps; } }

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null)
					instance = new PlayGamesPlatform (PlayGamesClientConfiguration.DefaultConfiguration);
				return instance;
			}
		}

		public static void InitializeInstance (PlayGamesClientConfiguration configuration) {
			instance = new PlayGamesPlatform (configuration ?? PlayGamesClientConfiguration.DefaultConfiguration);
		}

		// Makes this platform the one Social talks to.
		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void Authenticate (ILocalUser localUser, Action<bool> callback) {
			localUser.Authenticate (callback);
		}

		public void SignOut () {
			user.SignOut ();
			Log ("signed out");
		}

		public void SetDefaultLeaderboardForUI (string leaderboardId) {
			defaultLeaderboard = leaderboardId;
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				long best;
				if (!scores.TryGetValue (board, out best) || score > best)
					scores [board] = score;
				Log ("score " + score + " reported on " + board);
			}
			Answer (callback, ok);
		}

		public void ReportProgress (string achievementId, double progress, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				double before;
				if (!achievementProgress.TryGetValue (achievementId, out before) || progress > before)
					achievementProgress [achievementId] = progress;
				Log ("achievement " + achievementId + " at " + progress + "%");
			}
			Answer (callback, ok);
		}

		public void IncrementAchievement (string achievementId, int steps, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				int before;
				achievementSteps.TryGetValue (achievementId, out before);
				achievementSteps [achievementId] = before + steps;
				Log ("achievement " + achievementId + " now at " + (before + steps) + " steps");
			}
			Answer (callback, ok);
		}

		public void ShowAchievementsUI () {
			Debug.Log ("PlayGames: achievements screen (not shown in this build)");
		}

		public void ShowLeaderboardUI () {
			Debug.Log ("PlayGames: leaderboard screen for " + defaultLeaderboard + " (not shown in this build)");
		}

		internal void Log (string message) {
			if (DebugLogEnabled)
				Debug.Log ("PlayGames: " + message);
		}

		private static void Answer (Action<bool> callback, bool ok) {
			if (callback != null)
				callback (ok);
		}
	}
}
