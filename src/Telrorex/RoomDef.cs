using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Definitions of the room mode: the ids its screens index their inspector arrays with, and the
	/// small data classes passed between RoomData, RoomDefinition and the room screens. Enum values
	/// follow declaration order from zero, so the inspector arrays labelled with them must keep
	/// that order.
	/// </summary>
	public static class RoomDef
	{
		/// <summary>
		/// The four puzzle bonuses a room gives, in the order of RoomImpactGauge's key arrays. The
		/// value is also the bonus_type of the room item bonus tables (RoomItemBonusData).
		/// </summary>
		public enum eImpactGauge
		{
			Exp,
			PieceScore,
			Time,
			Score,
		}

		/// <summary>Where a set of impact gauges is shown.</summary>
		public enum eImpactGaugePos
		{
			MainCast,
		}

		/// <summary>
		/// Room effects that the game start reply hands to the puzzle (room_item_bonus_list of
		/// GameGameStart, matched by its type value).
		/// </summary>
		public enum eItemParamType
		{
			ScoreUp,
			FeverGaugeBoost,
			TimePlus,
			TimePlusSpecial,
		}

		/// <summary>Buttons of the room menu; None leaves a slot empty.</summary>
		public enum eMenuButton
		{
			None,
			Back,
			Warehouse,
			Gacha,
		}

		/// <summary>The sets of menu buttons the room menu shows.</summary>
		public enum eMenuButtonSet
		{
			Home,
		}

		/// <summary>
		/// Where an item is placed: in the room (room_set_list) or on the award shelf
		/// (award_set_list).
		/// </summary>
		public enum eDisposeCategory
		{
			Room,
			Award,
		}

		/// <summary>Index of RoomContainer's UI prefabs.</summary>
		public enum eUiPrefab
		{
			MenuButton,
			ImpactGauge,
			ItemCursor,
			Warehouse,
			WarehouseCell,
			WarehouseExchange,
		}

		/// <summary>
		/// Room item types (RoomItemBase.type) that bring a special piece skill into the puzzle.
		/// </summary>
		public enum eItemType
		{
			Magnet = 3,
			Pinball = 4,
		}

		/// <summary>
		/// Placement grid of one dispose category, set in the inspector of RoomHome. Its contents
		/// belong to the room editor, which this project does not hold.
		/// </summary>
		[System.Serializable]
		public class GridParam
		{
		}

		/// <summary>Colours of one impact gauge.</summary>
		[System.Serializable]
		public class ImpactGaugeColor
		{
			public Color impactNameLabel = Color.white;
			public Color impactValueLabel = Color.white;
			public Color gaugeFrontSprite = Color.white;
		}

		/// <summary>
		/// The pulsing of the impact gauges' back bar: alpha rises and falls by alphaAddSpeed a
		/// second, up to alphaMax.
		/// </summary>
		[System.Serializable]
		public class ImpactGaugeAnim
		{
			public float alphaAddSpeed = 1.0f;
			public float alphaMax = 1.0f;
		}

		/// <summary>What a room menu button shows for its id.</summary>
		[System.Serializable]
		public class MenuButtonParam
		{
			public eMenuButton menuButton;
			public string labelKey;
			public string spriteName;
		}

		/// <summary>
		/// One impact bonus of the room: impactAddValue is the bonus reached (percent, seconds for
		/// Time), gaugeValue how far the placed items' total has come along the bonus table
		/// (percent), gaugeAddValue that total with the item being placed (percent).
		/// </summary>
		public class ItemBonus
		{
			public int impactAddValue;
			public int gaugeValue;
			public int gaugeAddValue;
		}

		/// <summary>
		/// A room item the player owns: its master row and the player's counts (num owned, use_num
		/// placed).
		/// </summary>
		public class WarehouseItem
		{
			public RoomItemBase roomItemBase;
			public RoomItemData roomItemData;
		}
	}
}
