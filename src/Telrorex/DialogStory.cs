/*
 * Displays the story text held by FairytalePlayerSequence and keeps the scroll position there. It
 * restores the position on open and saves it on close, so reopening resumes where the reader left
 * off.
 */
using UnityEngine;

namespace Telrorex
{
	[RequireComponent( typeof( Framework.SimServerComm ) )]
	public class DialogStory : UiDialog
	{
		#region Serialize members

		[Header("- DialogStory")]
		public UIScrollView	m_scrollView;

		#endregion

		protected override void onStartPreparing()
		{
			if ( FairytalePlayerSequence.Instance != null )
			{
				message = FairytalePlayerSequence.story;
				m_scrollView.verticalScrollBar.value = FairytalePlayerSequence.scrollValue;
				m_scrollView.UpdatePosition();
			}
			selfPrepared = true;
		}

		public override void Close()
		{
			if ( FairytalePlayerSequence.Instance != null )
			{
				FairytalePlayerSequence.scrollValue = m_scrollView.verticalScrollBar.value;
			}
			base.Close();
		}
	}
}
