/*
 * Title header for the collection list. It has the same write-only setters as the prize panel,
 * plus one for the period. Each setter writes its value directly into the UI, and Awake blanks the
 * three labels so they stay empty until a caller sets them.
 */
using System.Collections.Generic;
using UnityEngine;
using Telrorex.Network;
using Framework.Generic;

namespace Telrorex
{
	/// <summary>
	/// コレクションイベント「Collection List」のタイトル部分
	/// </summary>
	public class HomeEventCollectionListTitle : MonoBehaviour
	{
		public UILabel		m_labelPeriod;
		public UILabel		m_labelNumberOfBox;
		public UILabel		m_labelPresentCondition;
		public UISprite		m_spritePresentIcon;

		[Space(8)]
		public GameObject	m_halfwayRootObj;
		public GameObject	m_completeRootObj;

		// ------------------------------------------------ //

		/// <summary>
		/// 開封可能期間.
		/// </summary>
		public string Period
		{
			set
			{
				// The period text is placed into the localized period format, the same format the
				// list window uses for its own period label.
				m_labelPeriod.text	= string.Format(Framework.LocalizationManager.Get("EVENT_COLLECTION_PERIOD_FORMAT"), value);
			}
		}
		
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
				m_spritePresentIcon.spriteName	= HomeStatics.PrizeDataToSpriteName(value);
			}
		}

		/// <summary>
		/// 全てのプレゼントを獲得済みか.
		/// </summary>
		public bool isAllComplete
		{
			set
			{
				// Only one of the in-progress and complete roots is active at a time, chosen by
				// the value.
				m_halfwayRootObj.SetActive(!value);
				m_completeRootObj.SetActive(value);
			}
		}
		
		// ------------------------------- //

		private void Awake()
		{
			m_labelPeriod.text				= string.Empty;
			m_labelNumberOfBox.text			= string.Empty;
			m_labelPresentCondition.text	= string.Empty;
		}
	}	// class HomeEventCollectionListTitle
}	// namespace Telrorex
