using System.Collections.Generic;
using Framework;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FrameworkTests : World
	{
		[Fact]
		public void OpeningMovieEndsIntoItsNextScene()
		{
			var built = new List<string>();
			EngineHost.RegisterScene("home", () => built.Add("home"));
			var go = new GameObject("movie");
			go.AddComponent<CriManaPlayer>();
			var main = go.AddComponent<OpeningMovieMain>();
			main.m_nextScene = new Framework.SceneManager.Scene { name = "home", type = Framework.SceneManager.Type.Level };

			Assert.True(EngineHost.RunUntil(() => built.Count > 0, 600));
			Assert.Equal("home", Framework.SceneManager.CurrentScene.name);
		}
	}
}
