using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The movies of the puzzle lessons (an asset whose path PuzzleTutorialManager holds, loaded by
	/// it on first use). LoadReq asks the asset-bundle manager for the movie files, UnloadReq
	/// gives back what was asked for.
	/// </summary>
	public class MovieTutorialDefinition : ScriptableObject
	{
		/// <summary>The lesson movies, as asset-bundle file paths.</summary>
		[SerializeField]
		private string[] m_movieFiles = new string[0];

		private readonly List<string> m_requestedFiles = new List<string>();

		/// <summary>The definition of the tutorial scene, loaded on first use; null outside it.</summary>
		public static MovieTutorialDefinition Instance
		{
			get { return PuzzleTutorialManager.Exists ? PuzzleTutorialManager.Instance.movieTutorialDefinition : null; }
		}

		public void LoadReq()
		{
			foreach (string file in m_movieFiles)
			{
				if (!string.IsNullOrEmpty(file) && !m_requestedFiles.Contains(file))
				{
					Framework.AssetBundleManager.LoadStorageOrDownloadFile(file);
					m_requestedFiles.Add(file);
				}
			}
		}

		public void UnloadReq()
		{
			foreach (string file in m_requestedFiles)
			{
				Framework.AssetBundleManager.UnloadFile(file);
			}
			m_requestedFiles.Clear();
		}
	}
}
