/*
 * One row of an event ranking list. SetRankingData stores the entry and fills in the rank,
 * background, character icon, name and points, using the my-rank style and background for the
 * player's own row. userId reads the stored entry, so it is only valid after SetRankingData has
 * been called.
 */
using UnityEngine;

namespace Telrorex
{
	// ================================================================ //
	// クラス定義.
	// ================================================================ //

	/// <summary>
	/// イベント「Ranking」のセルを作る.
	/// </summary>
	public class HomeEventRankingCell : MonoBehaviour
	{
		[SerializeField]
		private HomeCommon.Rank		m_rank;
		[SerializeField]
		private UISprite				m_iconSprite;
		[SerializeField]
		private UILabel					m_nameLabel;
		[SerializeField]
		private UILabel					m_pointLabel;

		[Space(8)]
		[SerializeField]
		private UISprite				m_bgSprite;
		[SerializeField]
		private string					m_bgSpriteNameNormal;
		[SerializeField]
		private string					m_bgSpriteNameMyRank;

		private Telrorex.Network.EventRankingData	m_rankingData;
		/// <summary>
		/// 設定されているuserIDを返す
		/// </summary>
		public int									userId { get { return m_rankingData.user_id; } }



		// ------------------------------------------------ //

		private void Awake()
		{
			m_nameLabel.text	= string.Empty;
			m_pointLabel.text	= string.Empty;
		}

		private void Start()
		{

		}

		private void Update()
		{

		}

		private void OnDestroy()
		{

		}



		// ------------ Link ------------ //

		/// <summary>
		/// 評価を元にした表示更新
		/// </summary>
		public void	SetRankingData(Telrorex.Network.EventRankingData in_rankingData, string in_unitStr, bool in_isMyRank = false)
		{
			// 保存.
			m_rankingData			= in_rankingData;

			// ランク、バックグラウンド.
			if( in_isMyRank )
			{
				// The player's row uses the my-rank style and the my-rank background; the
				// background sprite is optional and is skipped when not assigned.
				m_rank.SetMyRank(in_rankingData.rank);

				// 背景
				if( m_bgSprite != null )
				{
					m_bgSprite.spriteName	= m_bgSpriteNameMyRank;
				}
			}
			else
			{
				m_rank.SetRank(in_rankingData.rank);

				// 背景
				if( m_bgSprite != null )
				{
					m_bgSprite.spriteName	= m_bgSpriteNameNormal;
				}
			}	

			// The entry's character value is turned into a sprite id, and then into an atlas and
			// sprite-name pair for the small icon.
			var pair = CommonContainer.FindSmallIconSpriteData(CommonContainer.GetSpriteId(in_rankingData.chara));
			m_iconSprite.atlas		= pair.first;
			m_iconSprite.spriteName	= pair.second;
			m_nameLabel.text		= in_rankingData.name;

			// Points are shown with thousands separators and no decimals, so 12345 becomes
			// "12,345", followed by the localized EVENT_BOX_NUM text.
			m_pointLabel.text		= in_rankingData.point.ToString("#,0") + Framework.LocalizationManager.Get("EVENT_BOX_NUM");
		}
	}
}
