using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Summary of a multi-draw gacha: one lineup row (HomeGachaListInformationItem) per result, in
	/// draw order, and the OK button (with Retry when the draw may be retried). OK finishes the
	/// summary; Retry asks the gacha selector to draw again.
	/// </summary>
	public class Home10Gacha_result : MonoBehaviour
	{
		[SerializeField] private GameObject m_cellPrefab;
		[SerializeField] private UIGrid m_grid;
		[SerializeField] private UIButton m_okButton;
		[SerializeField] private UIButton m_retryButton;

		private readonly List<GameObject> m_cellList = new List<GameObject>();
		private bool m_finished;

		void Awake()
		{
			if (m_okButton != null)
			{
				m_okButton.onClick.Add(new EventDelegate(OnClick_OK));
			}
			if (m_retryButton != null)
			{
				m_retryButton.onClick.Add(new EventDelegate(OnClick_Retry));
			}
		}

		public void Show(GachaResultData[] in_resultArray, bool in_hasRetryButton)
		{
			gameObject.SetActive(true);
			m_finished = false;

			m_cellList.ForEach(cell => Destroy(cell));
			m_cellList.Clear();

			foreach (GachaResultData result in in_resultArray)
			{
				GameObject obj = UiManager.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
				set_cell(obj.GetComponent<HomeGachaListInformationItem>(), result);
				m_cellList.Add(obj);
			}
			m_grid.Reposition();

			m_retryButton.gameObject.SetActive(in_hasRetryButton);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Finish()
		{
			m_finished = true;
		}

		public bool isFinished()
		{
			return m_finished;
		}

		public void OnClick_OK()
		{
			Finish();
		}

		public void OnClick_Retry()
		{
			if (HomeGachaSelector.Instance != null)
			{
				HomeGachaSelector.Instance.RetryGachaRequest();
			}
		}

		/// <summary>A drawn cast member or room item with its rarity; any other prize as an item.</summary>
		private void set_cell(HomeGachaListInformationItem in_cell, GachaResultData in_result)
		{
			if (in_result.prize_type == (int)GameDef.ePRIZE_TYPE.GACHA_ITEM)
			{
				RoomItemBase room_item = null;
				if (in_result.prize != null && in_result.prize.prize_type == (int)GameDef.ePRIZE_TYPE.ROOMITEM)
				{
					room_item = MasterDataManagerFenvebex.FindRoomItemBase(in_result.prize.prize_id);
				}

				if (room_item != null)
				{
					in_cell.RoomItemData = room_item;
				}
				else
				{
					in_cell.CharacterID = in_result.character_id;
				}
				in_cell.Rarity = in_result.rarity;
			}
			else
			{
				in_cell.Prize = new PrizeData { prize_type = in_result.prize_type, prize_id = in_result.prize_id, prize_num = in_result.prize_num };
			}
		}
	}
}
