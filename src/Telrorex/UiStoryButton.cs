/*
 * Button that pauses play and the cut scene, opens the story dialog, and resumes both once the
 * dialog closes.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	public class UiStoryButton : MonoBehaviour
	{
		public UIButton m_button;
		public GameObject m_storyDialogPrefab;

		public void OnClick()
		{
			while ( PauseManager.isPaused == false )
			{
				// The collider stays disabled until the dialog closes, which blocks further
				// clicks; a click while already paused skips the loop entirely.
				m_button.GetComponent<Collider>().enabled = false;
				Util.Pause();
				PuzzleCutScene.Pause();

				StartCoroutine( open_dialog() );
			}
		}

		System.Collections.IEnumerator open_dialog()
		{
			UiRuntimeOption option = new UiRuntimeOption()
			{
				UntouchableWall = { HideBackground = true }
			};

			var handle = UiManager.CreateDialog( m_storyDialogPrefab,
						   UiManager.ePanel.MiddleHigh,
						   false,
						   null,
						   option
					   );

			yield return StartCoroutine( handle.WaitForClose() );

			m_button.GetComponent<Collider>().enabled = true;
			PuzzleCutScene.Resume();
			Util.Unpause();
		}
	}
}
