using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// A page of the tutorial select dialog: the lesson it shows (m_tutorialFlagType), whether the
	/// lesson can be played from it (always, or only on the first play), and its demonstration
	/// movie, played by an animator while the page is shown.
	/// </summary>
	public class UiTutorialPage : MonoBehaviour
	{
		public GameDef.eTUTORIAL_FLAG_TYPE	m_tutorialFlagType;
		public bool							m_isChallenge;
		public bool							m_isChallengeFirstOnly;
		public Animator						m_movieAnimator;

		/// <summary>Plays the movie from its start.</summary>
		public void MoviePlay()
		{
			if( m_movieAnimator != null )
			{
				m_movieAnimator.speed = 1f;
				m_movieAnimator.Play( "movie", 0, 0f );
			}
		}

		public void MovieStop()
		{
			if( m_movieAnimator != null )
			{
				m_movieAnimator.speed = 0f;
			}
		}
	}
}
