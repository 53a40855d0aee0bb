/*
 * Fills the prize panel of the collection list. Each write-only property pushes its value straight
 * into a label, a sprite or a pair of roots, and HomeEventCollectionList sets them right after
 * creating the panel. Awake empties both labels so they show nothing until they are set.
 */
using System.Collections.Generic;
using UnityEngine;
using Telrorex.Network;
using Framework.Generic;
using sound=Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// コレクションイベント「Collection List」(プレゼント部分)
	/// </summary>
	public class HomeEventCollectionListPrize : MonoBehaviour
	{
		public UILabel			m_labelNumberOfBox;
		public UILabel			m_labelPresentCondition;
		public UISprite			m_spritePresentIcon;

		[Space(8)]
		public GameObject		m_halfwayRootObj;
		public GameObject		m_completeRootObj;

		// ------------------------------------------------ //

		/// <summary>
		/// 開封したBOXの現在数.
		/// </summary>
		public int	NumberOfBox
		{
			set
			{
				m_labelNumberOfBox.text	= string.Format("{0}", value);
			}
		}

		/// <summary>
		/// プレゼント条件.
		/// </summary>
		public string PresentCondition
		{
			set
			{
				m_labelPresentCondition.text	= value;
			}
		}

		/// <summary>
		/// プレゼントデータ.
		/// </summary>
		public PrizeData	prizeData
		{
			set
			{
				// The icon name is derived from the prize data by HomeStatics; the sprite's atlas
				// is not changed here.
				m_spritePresentIcon.spriteName	= HomeStatics.PrizeDataToSpriteName(value);
			}
		}

		/// <summary>
		/// 全てのプレゼントを獲得済みか.
		/// </summary>
		public bool	isAllComplete
		{
			set
			{
				// Only one of the two roots is active at a time: the in-progress view when the
				// value is false, the complete view when it is true.
				m_halfwayRootObj.SetActive(!value);
				m_completeRootObj.SetActive(value);
			}
		}
		
		// ------------------------------- //

		private void Awake()
		{
			m_labelNumberOfBox.text			= string.Empty;
			m_labelPresentCondition.text	= string.Empty;
		}
		


		// ------------------------------------------------ //

		/// <summary>
		/// [?]ボタン押した時.
		/// </summary>
		public void OnClikBonusDetail()
		{
			string url = null;
			// The reward page link is only read while an event is active, and nothing opens when
			// the link is empty.
			if( TelrorexComm.Event.eventType != GameDef.eEVENT_TYPE.NONE )
			{
				url = TelrorexComm.networkData.eventBase.url_reward;
			}
			if( !string.IsNullOrEmpty(url) )
			{
				UiWindowFactory.OpenWebView(Framework.LocalizationManager.Get("EVENT_COLLECTION_LIST_BTN_BONUS_DETAIL"), url);
			}
		}
	}	// class HomeEventCollectionListPrize
}	// namespace Telrorex
