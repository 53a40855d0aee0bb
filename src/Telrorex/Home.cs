/*
 * Holds only enum sets nested in Home, with no logic: button ids, window push actions, startup
 * steps, startup popup slots, prefab indexes, play modes and effects.
 */
using UnityEngine;

namespace Telrorex
{
	public class Home
	{
		public enum eButtonID
		{
			Invalid,
			/// <summary>
			/// NONE aliases Invalid, so both equal 0.
			/// </summary>
			NONE = Invalid,
			Close,
			Puzzle,
			Start,
			StartLogin
		}

		public enum ePushUiAction
		{
			Overlay,
			ClosePreviousWindow,
			CloseAllWindow
		}

		public enum eStartup
		{
			Begin,
			Home,
			Result,
			Tutorial,
			Menu,
			RankingReset,
			EventClear,
			Information,
			LoginBonus,
			PartyHirobaEnd,
			CharaList,
			Oshirase,
			GoldGacha,
			FirstInformation,
			RoomGacha,
		}

		/// <summary>
		/// Index into HomeContainer.m_uiStartupPrefabs, the array that eStartup also indexes:
		/// the shared entries keep eStartup's values, the popups that have no startup follow.
		/// </summary>
		public enum eStartupUi
		{
			/// <summary>
			/// Each value is cast from eStartup, so inserting or reordering eStartup members moves
			/// these slots with them.
			/// </summary>
			RankingReset = (int)eStartup.RankingReset,
			Information = (int)eStartup.Information,
			LoginBonus = (int)eStartup.LoginBonus,
			Hiroba = (int)eStartup.PartyHirobaEnd,
			Oshirase = (int)eStartup.Oshirase,
			Goldgacha = (int)eStartup.GoldGacha,
			/// <summary>
			/// RoomGacha is 14, so TutorialEnd is 15 and FriendRankingEventResult is 16, just past
			/// eStartup's range.
			/// </summary>
			TutorialEnd = (int)eStartup.RoomGacha + 1,
			FriendRankingEventResult,
		}

		public enum eUiPrefab
		{
			Cracker,
			GachaSelector,
			Status,
			Home,
			UiArrow,
			TravelEventStageSelect,
			SelectFirstCast,
			SelectItem,
			NoLife,
			TravelSelectItem_BoostByItem,
			TravelSelectItem_BoostByCast,
			CollectionBox,
			GachaGuide,
			BoostCastIcon,
			TravelEventMedalGet
		}


		public enum eWindowBasePrefab
		{
			None,
			/// <summary>
			/// Invalid aliases None at 0, so Type7u takes 7 and Type7 takes 8.
			/// </summary>
			Invalid = None,
			Type1,
			Type2,
			Type3,
			Type4,
			Type5,
			Type6,
			Type7u,
			Type7,
		}


		public enum ePlayMode
		{
			Normal,
			Event
		}


		public enum eEfcPrefab
		{
			Touch,
			LevelUp
		}
	}
}
