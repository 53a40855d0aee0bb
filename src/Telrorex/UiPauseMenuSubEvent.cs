/*
 * Event-mode pause panel that adds the current travel-event stage to the normal panel's buttons
 * and sliders. On each opening, OnOpen reads the stage data from the network game-start data. It
 * fills the stage label, the main mission, the sub-mission slots and a freshly built stage icon.
 * Without stage data it blanks the label and resets every mission, keeping any previous icon.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	//! ポーズメニュー:イベント時用
	public class UiPauseMenuSubEvent : UiPauseMenuSubNormal
	{
		//============================================================================
		[System.Serializable]
		public class sub_mission_t
		{
			public Animator m_starAnimator;
			public UILabel m_expLabel;
		}

		//============================================================================
		[Space(16)]
		[Header("- UiPauseMenuSubEvent")]
		public Transform m_iconRoot;
		public UIWidget m_iconDepthWiget;

		[Space(8)]
		public UILabel m_stageLabel;

		[Space(8)]
		public TravelEventCommon.Mission m_mainMission;

		[Space(8)]
		public TravelEventCommon.Mission[] m_subMissionArray;

		//============================================================================
		UiTravelEventStageCell m_stageCell;

		void Awake()
		{
		}

		//============================================================================
		public override void OnOpen()
		{
			var stage_data = Telrorex.TelrorexComm.networkData.gameStartData.travelEventStageData;
			if (stage_data != null)
			{
				//! ステージ名を更新
				var format = LocalizationManager.Get("PAUSE_MENU_EVENT_AREA_STAGE_FORMAT");
				m_stageLabel.text = string.Format(format, stage_data.area_id, stage_data.stage_id);

				//! メインミッションを表示
				m_mainMission.Initialize(stage_data);

				//! サブミッションを表示
				int count = Mathf.Min(m_subMissionArray.Length, stage_data.sub_mission_list.Length);
				for (int i = 0; i < count; i++)
				{
					m_subMissionArray[i].Initialize(stage_data.sub_mission_list[i]);
				}
				for (int i = count; i < m_subMissionArray.Length; i++)
				{
					m_subMissionArray[i].Initialize();
				}

				//! アイコンを更新
				if (m_stageCell != null)
				{
					Object.Destroy(m_stageCell.gameObject);
				}
				m_stageCell = UiTravelEventStageCell.Create(m_iconRoot, m_iconDepthWiget.depth);
				m_stageCell.DisableButtonBehavior();
				m_stageCell.SetStageData(stage_data, false);
			}
			else
			{
				//! ステージ名を非表示に更新
				m_stageLabel.text = string.Empty;

				//! 非表示にする
				m_mainMission.Initialize();

				//! サブミッションを非表示にする
				System.Array.ForEach(m_subMissionArray
									, (sub_mission) =>
									{
										sub_mission.Initialize();
									} );
			}
		}
	}
}
