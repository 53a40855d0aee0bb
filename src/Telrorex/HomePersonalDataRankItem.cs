/*
 * Fills one ranking-history row from a RankingHistory entry: month and week names, a localized
 * rank string, a comma-grouped score, and a fixed base sprite.
 */
using UnityEngine;

namespace Telrorex
{
	public class HomePersonalDataRankItem : MonoBehaviour
	{
		#region Components

		[SerializeField]
		private UILabel m_month;
		[SerializeField]
		private UILabel m_week;
		[SerializeField]
		private UILabel m_rank;
		[SerializeField]
		private UILabel m_score;
		[SerializeField]
		private UISprite m_base;

		#endregion		

		#region Monobehaviour

		private void Awake ()
		{
		}
		// Use this for initialization
		private void Start ()
		{
		}

		// Update is called once per frame
		private void Update ()
		{
		}

		private void OnDestroy ()
		{
		}
		#endregion
	
		#region Public Method

		public void SetParameters (Telrorex.Network.RankingHistory in_history)
		{
			m_month.text = in_history.name_month;
			m_week.text = in_history.name_week;
			// The rank is inserted into the localized PERSONAL_DATA_RANKING_RANK format string.
			m_rank.text = string.Format (Localization.Get ("PERSONAL_DATA_RANKING_RANK"), in_history.rank);
			// The format "#,0" groups thousands, so 1234567 becomes "1,234,567".
			m_score.text = in_history.score.ToString ("#,0");
			m_base.spriteName = "cast_exp_text_base_00";
		}
		#endregion
	}
}
