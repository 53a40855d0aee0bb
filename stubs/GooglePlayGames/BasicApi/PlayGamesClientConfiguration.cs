// Stand-in for GooglePlayGames.BasicApi.PlayGamesClientConfiguration (the Google Play Games plugin
// for Unity): the settings handed to PlayGamesPlatform.InitializeInstance. Nobody signs in, so
// nothing reads them and the builder keeps none.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder RequireGooglePlus()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
