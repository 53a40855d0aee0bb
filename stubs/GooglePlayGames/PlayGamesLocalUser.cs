// Stand-in for GooglePlayGames.PlayGamesLocalUser (the Google Play Games plugin for Unity): the player
// on Google Play Games, who is never signed in and has no id or email.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		internal PlayGamesLocalUser()
		{
		}

		public string id { get { return string.Empty; } }
		public string userName { get { return string.Empty; } }
		public bool authenticated { get { return false; } }
		public string Email { get { return null; } }

		public void Authenticate(Action<bool> callback)
		{
			callback?.Invoke(false);
		}
	}
}
