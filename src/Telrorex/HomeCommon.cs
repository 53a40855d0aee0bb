using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Parts and helpers shared by the home screens.
	/// </summary>
	public static class HomeCommon
	{
		/// <summary>A piece drawn with the sprites of the leader (the main cast).</summary>
		public class PieceSprite : MonoBehaviour
		{
			[SerializeField] private UISprite m_spriteAdd;
			[SerializeField] private UISprite m_spriteMul;

			public void SetLeader()
			{
				CommonContainer.SetPieceSprite(m_spriteAdd, m_spriteMul, TelrorexComm.currentCharacterBase.sprite_id);
			}
		}

		/// <summary>
		/// A rank: the top ranks as their own sprites (one name a rank, from 1), the others as a
		/// number; no rank (0 or less) shows "--". The player's own rank is drawn in its colour.
		/// </summary>
		public class Rank : MonoBehaviour
		{
			[SerializeField] private UILabel m_rankLabel;
			[SerializeField] private UISprite m_topRankSprite;
			[SerializeField] private string[] m_topRankSpriteNameArray = new string[0];

			[Space(8)]
			[SerializeField] private Color m_rankColor = Color.white;
			[SerializeField] private Color m_myRankColor = Color.yellow;

			public void SetRank(int in_rank)
			{
				set_rank(in_rank, m_rankColor);
			}

			public void SetMyRank(int in_rank)
			{
				set_rank(in_rank, m_myRankColor);
			}

			private void set_rank(int in_rank, Color in_color)
			{
				bool is_top = (m_topRankSprite != null) && (in_rank > 0) && (in_rank <= m_topRankSpriteNameArray.Length);
				if (m_topRankSprite != null)
				{
					m_topRankSprite.gameObject.SetActive(is_top);
					if (is_top)
					{
						m_topRankSprite.spriteName = m_topRankSpriteNameArray[in_rank - 1];
					}
				}

				m_rankLabel.gameObject.SetActive(!is_top);
				m_rankLabel.text = (in_rank > 0) ? in_rank.ToString("#,0") : "--";
				m_rankLabel.color = in_color;
			}
		}

		/// <summary>The mark of a cleared mission; PlayStay shows it in its resting state.</summary>
		public class Clearmark : MonoBehaviour
		{
			[SerializeField] private Animator m_animator;

			public void PlayStay()
			{
				gameObject.SetActive(true);
				if (m_animator != null)
				{
					m_animator.Play("stay");
				}
			}
		}

		/// <summary>Helpers of the event screens; they act only while an event is on.</summary>
		public static class Event
		{
			private const string c_firstHelpKeyFormat = "event_first_help_{0}";

			/// <summary>
			/// Opens the event's help page the first time the player comes to one of its screens;
			/// whether it has been shown is kept per event id in the saved values.
			/// </summary>
			public static void OpenFirstHelpWindow()
			{
				if (TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.NONE)
				{
					return;
				}

				string key = string.Format(c_firstHelpKeyFormat, TelrorexComm.Event.eventId);
				string url = TelrorexComm.networkData.eventBase.url_help;
				if (PlayerPrefs.GetInt(key, 0) != 0 || string.IsNullOrEmpty(url))
				{
					return;
				}

				PlayerPrefs.SetInt(key, 1);
				PlayerPrefs.Save();
				UiWindowFactory.OpenWebView(LocalizationManager.Get("MENU_HELP"), url);
			}

			/// <summary>Opens the page of the event's ranking rewards under the given title key.</summary>
			public static void OpenWebView_RewardRanking(string in_titleKey)
			{
				if (TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.NONE)
				{
					return;
				}

				string url = TelrorexComm.networkData.eventBase.url_reward_ranking;
				if (!string.IsNullOrEmpty(url))
				{
					UiWindowFactory.OpenWebView(LocalizationManager.Get(in_titleKey), url);
				}
			}

			/// <summary>Writes the rank into the format of in_formatKey, or in_noRankStr when there is no rank (0 or less).</summary>
			public static void SetRankStr(UILabel in_label, string in_formatKey, int in_rank, string in_noRankStr)
			{
				string rank_str = (in_rank > 0) ? in_rank.ToString("#,0") : in_noRankStr;
				in_label.text = string.Format(LocalizationManager.Get(in_formatKey), rank_str);
			}
		}
	}
}
