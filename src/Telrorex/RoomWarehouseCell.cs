using System.Collections;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// One owned room item in the warehouse: its name, icon and count. A tap opens the exchange
	/// window for the stock not placed in the room; the amount chosen there is exchanged for
	/// points through the server, after which the count goes down (and the cell goes away when none
	/// is left) and the window closes.
	/// </summary>
	public class RoomWarehouseCell : MonoBehaviour
	{
		/// <summary>Called by the exchange window with the item id and the amount to exchange.</summary>
		public delegate void ExchangeDelegate(int in_itemId, int in_num);

		[SerializeField] private UILabel m_nameLabel;
		[SerializeField] private UILabel m_numLabel;
		[SerializeField] private UISprite m_iconSprite;

		private RoomDef.WarehouseItem m_item;
		private UiRoomWarehouseExchange m_exchangeWindow;
		private bool m_isExchanging;

		public void SetItem(RoomDef.WarehouseItem in_item)
		{
			m_item = in_item;

			m_nameLabel.text = m_item.roomItemBase.names[LocalizationManager.GetLanguageId()];
			if (CommonContainer.Instance != null)
			{
				CommonContainer.SetRoomItemIconSprite(m_iconSprite, m_item.roomItemBase.id);
			}
			update_num();
		}

		/// <summary>Opens the exchange window, unless every one of the item is placed in the room.</summary>
		public void OnClick()
		{
			if (m_item == null || m_exchangeWindow != null)
			{
				return;
			}
			if (m_item.roomItemData.num - m_item.roomItemData.use_num <= 0)
			{
				return;
			}

			UiHandle handle = UiManager.CommandReq(UiManager.eCommand.Open, RoomContainer.GetUiPrefab(RoomDef.eUiPrefab.WarehouseExchange));
			m_exchangeWindow = handle.InstanceAs<UiRoomWarehouseExchange>();
			m_exchangeWindow.Item = m_item;
			m_exchangeWindow.Delegate = on_exchange;
		}

		private void on_exchange(int in_itemId, int in_num)
		{
			if (!m_isExchanging)
			{
				StartCoroutine(routine_exchange(in_itemId, in_num));
			}
		}

		/// <summary>
		/// A failed request leaves the counts and the window as they were (the error dialog has
		/// been shown by the request).
		/// </summary>
		private IEnumerator routine_exchange(int in_itemId, int in_num)
		{
			m_isExchanging = true;

			bool ok = false;
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(GameSellRoomItemRequest.Create(in_itemId, in_num), (bool success, ServerWebResponse response) =>
			{
				ok = success && (response is GameSellRoomItemResponse);
			});
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Destroy(comm);

			m_isExchanging = false;

			if (ok)
			{
				RoomData.Warehouse.Sell(in_itemId, in_num);

				if (m_exchangeWindow != null)
				{
					UiManager.CommandReq(m_exchangeWindow, UiManager.eCommand.Close);
					m_exchangeWindow = null;
				}

				if (RoomData.Warehouse.Find(in_itemId) == null)
				{
					UIGrid grid = (transform.parent != null) ? transform.parent.GetComponent<UIGrid>() : null;
					if (grid != null)
					{
						grid.RemoveChild(transform);
						grid.Reposition();
					}
					Destroy(gameObject);
				}
				else
				{
					update_num();
				}
			}
		}

		private void update_num()
		{
			m_numLabel.text = m_item.roomItemData.num.ToString();
		}
	}
}
