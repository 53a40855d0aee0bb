using System.Collections;
using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Driver of the cast-selection scene, which the purchase tutorial opens over the home scene:
	/// it opens CastSelectionUI, fades in once the casts are laid out, and when the player has
	/// chosen (CastSelectionUI sends the choice) closes it and hands over to the purchase
	/// tutorial of the home scene (HomeManager.DoTutorialPurchase).
	/// </summary>
	public class CastSelectionManager : SingletonBase<CastSelectionManager>
	{
		public const string SCENE_NAME = "cast_selection";

		/// <summary>The window with CastSelectionUI.</summary>
		[SerializeField]
		private GameObject m_castSelectionUiPrefab = null;

		public static void ChangeCastSelection()
		{
			// The scene fades itself in once the casts are laid out.
			SceneManager.ChangeScene(SCENE_NAME, SceneManager.Type.AdditiveObject, true, 0.5f, false, false, false, true);
		}

		IEnumerator Start()
		{
			UiHandle handle = UiManager.CommandReq(UiManager.eCommand.Push, m_castSelectionUiPrefab);
			CastSelectionUI ui = handle.InstanceAs<CastSelectionUI>();

			while (!ui.isReady)
			{
				yield return null;
			}
			Fade.Start(Color.clear);

			while (!ui.isFinished)
			{
				yield return null;
			}
			UiManager.CommandReq(ui, UiManager.eCommand.Pop);
			while (UiManager.IsExecutingCommand)
			{
				yield return null;
			}

			HomeManager.DoTutorialPurchase();
		}
	}
}
