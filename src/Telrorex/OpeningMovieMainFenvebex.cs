using UnityEngine;
using System.Collections;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The opening movie. Held by the title scenes ("home", "puzzle_tutorial"), which activate it
	/// after the logo and poll IsDone; or the root of its own scene (ChangeOpeningMovie), which
	/// goes on to m_nextScene, or to the title when none is set, once the movie has played.
	/// A tap skips the movie.
	/// </summary>
	public class OpeningMovieMainFenvebex : OpeningMovieMain
	{
		public const string SCENE_NAME = "opening_movie";

		private bool m_isDone = false;

		public bool IsDone
		{
			get { return m_isDone; }
		}

		public static void ChangeOpeningMovie()
		{
			SceneManager.ChangeScene(SCENE_NAME, SceneManager.Type.Level, false, 0.5f, false, true, true, true);
		}

		IEnumerator Start()
		{
			CriManaPlayer mana = GetComponent<CriManaPlayer>();
			while (mana != null && mana.GetStatus() != CriManaPlayer.Status.PlayEnd && !Input.GetMouseButtonDown(0))
			{
				yield return null;
			}
			m_isDone = true;

			if (SceneManager.CurrentScene.name != SCENE_NAME)
			{
				// Held by a title scene, which goes on by itself.
				yield break;
			}
			if (m_nextScene != null && !string.IsNullOrEmpty(m_nextScene.name))
			{
				SceneManager.ChangeScene(m_nextScene.name, m_nextScene.type, m_nextScene.stack);
			}
			else
			{
				LoginManager.ResetLogin();
				HomeManager.ChangeTitle();
			}
		}
	}
}
