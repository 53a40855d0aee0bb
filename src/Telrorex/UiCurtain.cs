using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The curtain drawn over the puzzle's UI. PuzzleCurtain drives its animator with the same
	/// triggers and flags as its own; it also shows the story title and the story board.
	/// </summary>
	public class UiCurtain : MonoBehaviour
	{
		public Animator m_animator;
		public UILabel m_storyTitleLabel;
		public GameObject m_storyBoardObj;

		public void SetTrigger(string in_name)
		{
			m_animator.SetTrigger(in_name);
		}

		public void ResetTrigger(string in_name)
		{
			m_animator.ResetTrigger(in_name);
		}

		public void SetBool(string in_name, bool in_value)
		{
			m_animator.SetBool(in_name, in_value);
		}
	}
}
