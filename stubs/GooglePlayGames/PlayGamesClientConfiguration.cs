// Stand-in for the Google Play Games plug-in: PlayGamesClientConfiguration, the settings the
// sign-in client starts with, made by its Builder.
namespace GooglePlayGames.BasicApi {

	public class PlayGamesClientConfiguration {

		// Whether the signed-in player's e-mail address is asked for.
		public bool IsRequestingEmail { get; private set; }

		private PlayGamesClientConfiguration (Builder builder) {
			IsRequestingEmail = builder.requestEmail;
		}

		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder ().Build ();

		public class Builder {
			internal bool requestEmail;

			public Builder RequestEmail () {
				requestEmail = true;
				return this;
			}

			public PlayGamesClientConfiguration Build () {
				return new PlayGamesClientConfiguration (this);
			}
		}
	}
}
