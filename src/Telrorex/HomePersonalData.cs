/*
 * Shows the player's profile. Awake sends a personal-data request whose callback stores
 * m_personalData. The preparation coroutine polls until that field is set, then fills the icon,
 * name, level and statistics labels from it and from TelrorexComm. It also creates one
 * ranking-history item per weekly entry, or a waiting placeholder when there are none.
 * selfPrepared is set only after all of this, so the window stays unprepared until the response
 * arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
	public class HomePersonalData : UiWindow
	{
		#region Components

		[SerializeField][Header("- Cast Icon")]
		private UISprite m_castAdd;
		[SerializeField]
		private UISprite m_castMul;

		// - - - - - - - - - -

		[SerializeField][Header("- Award")]
		private GameObject m_awardPrefab;
		[SerializeField]
		private UIButton m_awardButton;

		// - - - - - - - - - -

		[SerializeField][Header("- Name and Level")]
		private UILabel m_playerName;
		[SerializeField]
		private UILabel m_playerLevel;
		[SerializeField]
		private UILabel m_castName;
		[SerializeField]
		private UILabel m_castLevel;

		// - - - - - - - - - -

		[SerializeField][Header("- Statistics")]
		private UILabel m_highScore;
		[SerializeField]
		private UILabel m_totalPlay;
		[SerializeField]
		private UILabel m_maxCombo;
		[SerializeField]
		private UILabel m_ownCasts;
		[SerializeField]
		private UILabel m_cleardMissions;

		// - - - - - - - - - -

		[SerializeField][Header("- RankingHistory")]
		private GameObject m_rankingHistoryItemPrefab;
		[SerializeField]
		private GameObject m_rankingWaitPrefab;
		[SerializeField]
		private Transform m_rankingRootTransform;
		[SerializeField]
		private Transform[] m_rankHistory;

		#endregion

		PersonalData m_personalData;

		#region UiWindow Implementation

		/// <summary>
		/// The request is issued before base.UiAwake, so it is already in flight when preparation
		/// starts.
		/// </summary>
		protected override void UiAwake ()
		{
			request_personal_data ();

			base.UiAwake ();
		}

		protected override void onStartPreparing ()
		{
			StartCoroutine (initialize ());
		}

		#endregion

		#region Public Method

		/// <summary>
		/// Pushes the award window and hands it the current user's id through the returned handle.
		/// </summary>
		public void OnPushAward ()
		{
			UiHandle handle = UiManager.CommandReq (UiManager.eCommand.Push,
				  m_awardPrefab, null);
			HomeAwards component = handle.InstanceAs<HomeAwards> ();
			component.userID = TelrorexComm.userData.user_id;
		}

		#endregion

		#region Private Method

		private void request_personal_data ()
		{
			var comm = gameObject.AddComponent<SimServerComm> ();
			// m_personalData is assigned only on a successful, correctly typed response. On any
			// other outcome, it stays null.
			comm.RequestComm (GameUserPersonalDataRequest.Create (0), (bool success, ServerWebResponse response) => {

				GameUserPersonalDataResponse res = null;
				if (success) {
					res = response as GameUserPersonalDataResponse;
				}
				if (res != null) {
					m_personalData = res.personal_data;
				}
			}, null, null, false);
		}

		private IEnumerator initialize ()
		{


			// Polls each frame until the callback assigns the data. Preparation cannot finish
			// before that.
			while (m_personalData == null) {
				yield return null;
			}

			UserData user_data = TelrorexComm.userData;
			List<CharacterData> chara_list = TelrorexComm.ownCharacterDataList;

			int	chara_id	= user_data.use_character_id;
			CharacterBase chara_base = TelrorexComm.GetCharacterBase (chara_id);
			// This assumes the cast in use appears in the owned list. If it does not, FindIndex
			// returns -1 and the indexer throws.
			int chara_index = chara_list.FindIndex ( d=> d.character_id == chara_id);
			CharacterData chara_data = chara_list [chara_index];

			// キャラアイコン

			CommonContainer.SetSpriteName (m_castAdd, chara_base.sprite_id);
			CommonContainer.SetSpriteName (m_castMul, chara_base.sprite_id);

			// 名前とレベル

			m_playerName.text	= FontUtil.ReplaceUndrawable (m_playerName.trueTypeFont, user_data.name, '?');
			m_playerLevel.text	= "Lv."+user_data.player_rank.ToString();
			// Cast names are indexed by the language id from LocalizationManager.
			m_castName.text	= chara_base.names [LocalizationManager.GetLanguageId ()];
			m_castLevel.text = "Lv." + chara_data.lv.ToString ();

			// アワードボタン

			m_awardButton.isEnabled = true;	// 常に押せる			

			// 基本
			m_highScore.text	= user_data.score.ToString("#,0");
			m_totalPlay.text	= m_personalData.play_count.ToString("#,0");
			m_maxCombo.text		= m_personalData.max_combo.ToString("#,0");
			// Reports the max combo to the achievement system each time this window is prepared.
			AchievementManager.onEvent(AchievementType.GetCombo,new string[]{m_personalData.max_combo.ToString()});
			m_ownCasts.text		= chara_list.Count.ToString("#,0");
			m_cleardMissions.text	= m_personalData.clear_mission_num.ToString("#,0");

			// 過去ランキング

			bool need_ranking_wait = false;

			RankingHistory[] history_list = null;

			history_list = m_personalData.weekly_ranking_history;

			// A null or empty weekly history both show the waiting placeholder under
			// m_rankingRootTransform instead of any items.
			if (history_list == null || history_list.Length == 0) {
				need_ranking_wait = true;
			} else {
				// past selects the parent slot, so entry i goes under m_rankHistory[i]. The
				// history must have no more entries than there are slots.
				int past = 0;
				foreach (RankingHistory history in history_list) {
					GameObject obj	= SingletonBase<UiManager>.Instance.Instantiate (m_rankingHistoryItemPrefab, "personal_data", m_rankHistory[past]);
					HomePersonalDataRankItem item = obj.GetComponent< HomePersonalDataRankItem>();
					item.SetParameters (history);
					past++;
				}
			}

			if (need_ranking_wait) {
				SingletonBase<UiManager>.Instance.Instantiate (m_rankingWaitPrefab, "personal_data", m_rankingRootTransform);
			}

			// Marks the window prepared only after every label and ranking item has been built.
			selfPrepared = true;
		}

		#endregion
	}
}
