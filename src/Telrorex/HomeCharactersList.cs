using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Window listing the owned cast: one cell per owned character (in the order of the owned
	/// list) with its icon, level and level gauge, the main-cast mark and the badge of a character
	/// not seen yet. Pushing a cell marks a new character as seen (GameSeenCharacter) and opens its
	/// info window, one at a time; the info window reports back the main cast, a level change and
	/// the story to play.
	/// </summary>
	public class HomeCharactersList : UiWindow
	{
		/// <summary>One character in the list; a tap pushes it.</summary>
		public class Cell : MonoBehaviour
		{
			[SerializeField] private UISprite m_iconSprite;
			[SerializeField] private UILabel m_levelLabel;
			[SerializeField] private UIProgressBar m_levelGauge;
			[SerializeField] private GameObject m_mainCastObj;
			[SerializeField] private GameObject m_newObj;

			private HomeCharactersList m_list;

			public int characterId { get; private set; }

			public void Initialize(HomeCharactersList in_list, CharacterData in_data)
			{
				m_list = in_list;
				characterId = in_data.character_id;

				var icon = CommonContainer.FindMiddleIconSpriteData(in_data.character_id);
				m_iconSprite.atlas = icon.first;
				m_iconSprite.spriteName = icon.second;

				SetData(in_data);
			}

			public void SetData(CharacterData in_data)
			{
				m_levelLabel.text = string.Format("{0}/{1}", in_data.lv, in_data.max_level);
				m_levelGauge.value = (in_data.exp == in_data.need_exp) ? 1.0f : Mathf.Clamp((float)in_data.exp / (float)in_data.need_exp, 0.0f, 0.99f);
				m_newObj.SetActive(in_data.new_flg == 1);
			}

			public void SetMainCast(bool in_onoff)
			{
				m_mainCastObj.SetActive(in_onoff);
			}

			public void OnClick()
			{
				if (m_list != null)
				{
					m_list.OnPushCharacter(characterId);
				}
			}
		}

		[SerializeField]
		[Header("- HomeCharactersList")]
		private GameObject m_cellPrefab;
		[SerializeField]
		private UIGrid m_grid;
		[SerializeField]
		private UIScrollView m_scrollView;

		/// <summary>Whether the character pushed last is the main cast; the info window reads it.</summary>
		public bool m_isTitleRole;

		private readonly List<Cell> m_cellList = new List<Cell>();
		private int m_pushedCharacterId;

		protected override void onStartPreparing()
		{
			int main_cast_id = TelrorexComm.currentCharaId;
			foreach (CharacterData data in TelrorexComm.ownCharacterDataList)
			{
				GameObject obj = UiManager.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
				Cell cell = obj.GetComponent<Cell>();
				cell.Initialize(this, data);
				cell.SetMainCast(data.character_id == main_cast_id);
				m_cellList.Add(cell);
			}
			m_grid.Reposition();
			if (m_scrollView != null)
			{
				m_scrollView.ResetPosition();
			}

			selfPrepared = true;
		}

		/// <summary>Ignored while the info window of a pushed character is open.</summary>
		public void OnPushCharacter(int in_characterId)
		{
			if (m_pushedCharacterId == 0)
			{
				m_pushedCharacterId = in_characterId;
				m_isTitleRole = (in_characterId == TelrorexComm.currentCharaId);
				StartCoroutine(routine_open_chara_info(in_characterId));
			}
		}

		public void ResetPushedCharacterID()
		{
			m_pushedCharacterId = 0;
		}

		/// <summary>The character became the main cast: only its cell carries the mark.</summary>
		public void SetTitleRole(int in_characterId)
		{
			m_cellList.ForEach(cell => cell.SetMainCast(cell.characterId == in_characterId));
		}

		/// <summary>Shows the character's level and gauge as the owned list now has them.</summary>
		public void RefreshLevelGauge(int in_characterId)
		{
			CharacterData data = TelrorexComm.ownCharacterDataList.Find(d => d.character_id == in_characterId);
			Cell cell = m_cellList.Find(c => c.characterId == in_characterId);
			if (data != null && cell != null)
			{
				cell.SetData(data);
			}
		}

		/// <summary>Plays the character's story (the fairytale player scene).</summary>
		public void OnPushStory(CharacterData in_characterData, int in_fairytaleId)
		{
			FairytalePlayerSequence.ChangeFairytalePlayer(in_fairytaleId);
		}

		/// <summary>A new character is marked as seen first; a failed request still opens the window.</summary>
		private IEnumerator routine_open_chara_info(int in_characterId)
		{
			CharacterData data = TelrorexComm.ownCharacterDataList.Find(d => d.character_id == in_characterId);
			if (data != null && data.new_flg == 1)
			{
				GameSeenCharacterResponse seen_response = null;
				SimServerComm comm = gameObject.AddComponent<SimServerComm>();
				comm.RequestComm(GameSeenCharacterRequest.Create(in_characterId), (bool success, ServerWebResponse response) =>
				{
					if (success)
					{
						seen_response = response as GameSeenCharacterResponse;
					}
				});
				while (comm.isCommunicating)
				{
					yield return null;
				}
				Destroy(comm);

				if (seen_response != null)
				{
					TelrorexComm.networkData.Set(seen_response);
					RefreshLevelGauge(in_characterId);
				}
			}

			UiWindowFactory.OpenCharaInfo(CharaInfoWindow.charaInfoType.normal, this, in_characterId);
		}
	}
}
