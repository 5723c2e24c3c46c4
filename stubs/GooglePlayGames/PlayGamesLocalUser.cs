// Stand-in for the Google Play Games plug-in: PlayGamesLocalUser, the player on this device.
// Signing in succeeds only for a local user named by a setting: the environment variables
// PLAY_GAMES_USER (the user name) and PLAY_GAMES_EMAIL (the e-mail address), read at sign-in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesLocalUser : ILocalUser {

		private readonly PlayGamesPlatform platform;
		private string name = "";
		private string userId = "";
		private string email = "";
		private bool signedIn;

		internal PlayGamesLocalUser (PlayGamesPlatform platform) {
			this.platform = platform;
		}

		public string userName { get { return name; } }

		public string id { get { return userId; } }

		public bool authenticated { get { return signedIn; } }

		// The e-mail address, when signed in with a configuration that asked for it; else empty.
		public string Email { get { return email; } }

		public void Authenticate (Action<bool> callback) {
			string user = Environment.GetEnvironmentVariable ("PLAY_GAMES_USER");
			signedIn = !string.IsNullOrEmpty (user);
			if (signedIn) {
				name = user;
				// A local user is known by its name.
				userId = user;
				email = platform.Configuration.IsRequestingEmail
					? (Environment.GetEnvironmentVariable ("PLAY_GAMES_EMAIL") ?? "")
					: "";
				platform.Log ("signed in as " + name);
			} else {
				SignOut ();
				platform.Log ("sign-in failed: no local user is set (PLAY_GAMES_USER)");
			}
			if (callback != null)
				callback (signedIn);
		}

		internal void SignOut () {
			signedIn = false;
			name = "";
			userId = "";
			email = "";
		}
	}
}
