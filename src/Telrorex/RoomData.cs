using System.Collections.Generic;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// The player's room as the server last sent it: the owned room items with their counts (num
	/// owned, use_num placed), the bonus tables of the impact gauges and whether posting the room
	/// still earns a reward. Set when the room opens (GameRoomEditStart) and changed by exchanges
	/// in the warehouse (GameSellRoomItem).
	/// </summary>
	public static class RoomData
	{
		private static List<RoomDef.WarehouseItem> s_itemList = new List<RoomDef.WarehouseItem>();
		private static RoomItemBonusData[] s_bonusTableArray = new RoomItemBonusData[0];

		/// <summary>True while a post of the room to a social network earns the reward.</summary>
		public static bool isRewardSNSPost { get; set; }

		/// <summary>
		/// Takes the room as the edit start reply gives it. Items whose master row is missing are
		/// left out.
		/// </summary>
		public static void Set(GameRoomEditStartResponse in_response)
		{
			isRewardSNSPost = (in_response.is_post_reward_enable == 1);
			s_bonusTableArray = in_response.room_item_bonus_list ?? new RoomItemBonusData[0];

			s_itemList.Clear();
			if (in_response.room_item_list != null)
			{
				foreach (RoomItemData item_data in in_response.room_item_list)
				{
					RoomItemBase item_base = MasterDataManagerFenvebex.FindRoomItemBase(item_data.id);
					if (item_base != null)
					{
						s_itemList.Add(new RoomDef.WarehouseItem { roomItemBase = item_base, roomItemData = item_data });
					}
				}
			}
		}

		/// <summary>The impact bonuses of the placed items.</summary>
		public static class ItemBonus
		{
			/// <summary>
			/// Sums the gauge's parameter over the placed items (times the number placed) and reads
			/// the bonus table of that gauge: the bonus is the value of the highest step whose
			/// min_param the sum reaches, and the gauge shows the sum against the last step. Null
			/// when the server sent no table for the gauge.
			/// </summary>
			public static RoomDef.ItemBonus Get(RoomDef.eImpactGauge in_impactGauge)
			{
				RoomItemBonusData table = System.Array.Find(s_bonusTableArray, t => t != null && t.bonus_type == (int)in_impactGauge);
				if (table == null || table.param_list == null || table.param_list.Length == 0)
				{
					return null;
				}

				int total = 0;
				foreach (RoomDef.WarehouseItem item in s_itemList)
				{
					total += get_param(item.roomItemData, in_impactGauge) * item.roomItemData.use_num;
				}

				var steps = new List<RoomItemBonusParam>(table.param_list);
				steps.Sort((lhs, rhs) => lhs.min_param.CompareTo(rhs.min_param));

				int bonus = 0;
				foreach (RoomItemBonusParam step in steps)
				{
					if (total >= step.min_param)
					{
						bonus = step.bonus_value;
					}
				}

				int max = steps[steps.Count - 1].min_param;
				int gauge = (max > 0) ? (int)((long)total * 100 / max) : 0;

				return new RoomDef.ItemBonus { impactAddValue = bonus, gaugeValue = gauge, gaugeAddValue = gauge };
			}

			private static int get_param(RoomItemData in_data, RoomDef.eImpactGauge in_impactGauge)
			{
				switch (in_impactGauge)
				{
					case RoomDef.eImpactGauge.Exp:			return in_data.param_exp;
					case RoomDef.eImpactGauge.PieceScore:	return in_data.param_pscore;
					case RoomDef.eImpactGauge.Time:			return in_data.param_time;
					case RoomDef.eImpactGauge.Score:		return in_data.param_score;
				}
				return 0;
			}
		}

		/// <summary>The items placed in the room.</summary>
		public static class DisposedItem
		{
			/// <summary>Placed items that bring a special piece skill (magnet, pinball), in list order.</summary>
			public static List<RoomDef.WarehouseItem> specialList
			{
				get
				{
					return s_itemList.FindAll(item =>
						item.roomItemData.use_num > 0
						&& (item.roomItemBase.type == (int)RoomDef.eItemType.Magnet || item.roomItemBase.type == (int)RoomDef.eItemType.Pinball));
				}
			}
		}

		/// <summary>The owned items and their counts.</summary>
		public static class Warehouse
		{
			public static List<RoomDef.WarehouseItem> itemList
			{
				get { return new List<RoomDef.WarehouseItem>(s_itemList); }
			}

			public static RoomDef.WarehouseItem Find(int in_itemId)
			{
				return s_itemList.Find(item => item.roomItemBase.id == in_itemId);
			}

			/// <summary>
			/// Takes in_num of the item out of the player's stock after the server has exchanged
			/// them; an item with none left is dropped.
			/// </summary>
			public static void Sell(int in_itemId, int in_num)
			{
				RoomDef.WarehouseItem item = Find(in_itemId);
				if (item != null)
				{
					item.roomItemData.num -= in_num;
					if (item.roomItemData.num <= 0)
					{
						s_itemList.Remove(item);
					}
				}
			}
		}
	}
}
