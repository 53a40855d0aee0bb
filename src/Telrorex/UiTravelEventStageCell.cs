using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// A stage square of the travel event map: its stage number, whether it is a special stage,
	/// the clear mark and, for a stage whose prize is a cast member, the cast icon of the event
	/// (CommonContainer.Event.Travel.StageCastIconFile, loaded by LoadReq).
	/// </summary>
	public class UiTravelEventStageCell : MonoBehaviour
	{
		[SerializeField] private UILabel m_stageLabel;
		[SerializeField] private GameObject m_specialObj;
		[SerializeField] private HomeCommon.Clearmark m_clearMark;
		[SerializeField] private Transform m_castIconRoot;

		private GameObject m_castIconObj;

		/// <summary>Queues the load of the event's cast icon; AssetBundleManager's Exec carries it out.</summary>
		public static void LoadReq()
		{
			AssetBundleManager.LoadStorageOrDownloadFile(CommonContainer.Event.Travel.StageCastIconFile);
		}

		public static void UnloadReq()
		{
			AssetBundleManager.UnloadFile(CommonContainer.Event.Travel.StageCastIconFile);
		}

		/// <summary>Makes a cell under in_parent, its widgets drawn in_depth above their own depth.</summary>
		public static UiTravelEventStageCell Create(Transform in_parent, int in_depth)
		{
			GameObject prefab = CommonContainer.GetPrefab(CommonContainer.ePrefab.TravelEventStageCell);
			GameObject obj = UiManager.Instance.Instantiate(prefab, UiManager.TAG_DEFAULT, in_parent);

			foreach (UIWidget widget in obj.GetComponentsInChildren<UIWidget>(true))
			{
				widget.depth += in_depth;
			}

			return obj.GetComponent<UiTravelEventStageCell>();
		}

		/// <summary>The cell no longer takes taps (it is only shown, as in the pause menu).</summary>
		public void DisableButtonBehavior()
		{
			Util.SetEnableCollider(gameObject, false);
		}

		/// <summary>
		/// Shows the stage. A stage cleared by the game just played (is_clear_now) shows as cleared
		/// only with in_isShowNowClear, so that its clearing can still be shown afterwards.
		/// </summary>
		public void SetStageData(TravelEventStageData in_stageData, bool in_isShowNowClear)
		{
			m_stageLabel.text = in_stageData.stage_id.ToString();
			m_specialObj.SetActive(in_stageData.is_special > 0);

			bool is_clear = (in_stageData.is_clear > 0) && (in_isShowNowClear || in_stageData.is_clear_now == 0);
			if (is_clear)
			{
				m_clearMark.PlayStay();
			}
			else
			{
				m_clearMark.gameObject.SetActive(false);
			}

			Util.SafeDestroy(ref m_castIconObj);
			bool is_cast_prize = (in_stageData.prize_data != null) && (in_stageData.prize_data.prize_type == (int)GameDef.ePRIZE_TYPE.CHARACTER);
			if (is_cast_prize && CommonContainer.Event.Travel.identifier != null)
			{
				m_castIconObj = UiManager.Instance.Instantiate(CommonContainer.Event.Travel.StageCastIconFile, UiManager.TAG_DEFAULT, m_castIconRoot);
			}
		}
	}
}
