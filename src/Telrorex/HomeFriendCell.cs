using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// One row of a weekly ranking: rank, the player's main cast icon, name and score, marked when
	/// it is the player's own row. m_ref_data (and isMyself) are set right after the cell is made
	/// and shown when it starts. The heart button is greyed out for the player's own row, while
	/// the row's heart is not yet due (time_till_present), and by GrayoutHeart.
	/// </summary>
	public class HomeFriendCell : MonoBehaviour
	{
		[SerializeField] private UILabel m_rankLabel;
		[SerializeField] private UISprite m_iconSprite;
		[SerializeField] private UILabel m_nameLabel;
		[SerializeField] private UILabel m_scoreLabel;
		[SerializeField] private GameObject m_myselfObj;
		[SerializeField] private UIButton m_heartButton;

		public NetworkData.ranking_data_t m_ref_data;

		public TelrorexHome.eRankingKind rankingKind { get; set; }

		public bool isMyself { get; set; }

		void Start()
		{
			m_rankLabel.text = m_ref_data.ranking.ToString();
			m_nameLabel.text = m_ref_data.GetName(m_nameLabel.trueTypeFont);
			m_scoreLabel.text = m_ref_data.score.ToString("#,0");

			var icon = CommonContainer.FindSmallIconSpriteData(CommonContainer.GetSpriteId(m_ref_data.use_character_id));
			m_iconSprite.atlas = icon.first;
			m_iconSprite.spriteName = icon.second;

			m_myselfObj.SetActive(isMyself);

			if (isMyself || m_ref_data.time_till_present > 0)
			{
				GrayoutHeart();
			}
		}

		public void GrayoutHeart()
		{
			m_heartButton.isEnabled = false;
		}
	}
}
