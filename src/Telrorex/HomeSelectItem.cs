/*
 * Item-selection screen shown before a puzzle starts. Preparation sends a pre-game-start request
 * carrying an event id and a hiroba id. The callback stores hiroba play flags, fills the item list
 * and coin amount, and shows either a mission cell, invitation text or party text according to the
 * hiroba rule category. UiStart then opens blocking dialogs or the tutorial based on the flags
 * gathered earlier, so it relies on preparation having finished first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
	public class HomeSelectItem : HomeSelectItemBase
	{
		#region Components

		[SerializeField][Header("- DailyMissionCell")]
		private GameObject m_orderCellPrefab;
		[SerializeField]
		private Transform m_orderCellPos;
		[SerializeField]
		private GameObject m_missionFinishObj;
		[SerializeField]
		private UILabel m_missionTitleLabel;

		// - - - - - - - - - -

		[SerializeField][Header("- Party")]
		private GameObject m_partyTextObj;
		[SerializeField]
		private UILabel m_partyTextLabel;

		// - - - - - - - - - -

		[SerializeField][Header("- Invitation")]
		private GameObject m_invitationTextObj;
		[SerializeField]
		private UILabel	m_invitationTextLabel;
		[SerializeField]
		private UILabel	m_invitationTextTarget;
		[SerializeField]
		private UILabel	m_invitationTextScore;

		#endregion

		/// <summary>
		/// Set from the server response. When true, UiStart shows a notice and pops this window.
		/// </summary>
		private bool m_hiroba_onechance_played = false;
		private bool m_hiroba_cant_play = false;
		/// <summary>
		/// True when the home-item tutorial flag is not yet set. It is computed only when no event
		/// type is active.
		/// </summary>
		private bool m_is_firstExecute = false;

		#region UiWindow Implementation

		protected override void UiAwake ()
		{
			base.UiAwake ();

			if (HomeManager.eventType == Network.GameDef.eEVENT_TYPE.NONE) {
				m_is_firstExecute = ! TelrorexComm.networkData.CheckTutorialFlag( GameDef.eTUTORIAL_FLAG_TYPE.HOME_ITEM);

				// On the first run, the selection history is reset.
				if( m_is_firstExecute){
					// 戻ったら「しゅぎょう」を選んでいることに
					resetHistory();
				}
			}
		}

		protected override void onStartPreparing ()
		{
			StartCoroutine (co_Prepare ());
		}

		protected override void UiStart ()
		{
			SetEnableButtonAll( true);

			if(m_hiroba_onechance_played){
				StartCoroutine(hiroba_onechance_played());
			}

			// A hiroba that cannot be played takes priority over the tutorial, so the tutorial
			// runs only when play is allowed.
			if(m_hiroba_cant_play){
				StartCoroutine(hiroba_cant_play());
			}else if( m_is_firstExecute){
				///　「はじめから」でゲーム開始
				StartCoroutine(tutorial());
			}

			// A nonzero hiroba id replaces the home info text with the hiroba-ready message.
			if( Framework.SingletonBase<HomeStatics>.Instance.hirobaID != 0){
				UiHomeInfoManager.Overwrite("INFO_PUZZLE_READY_HIROBA");
			}
		}

		#endregion

		/// <summary>
		/// Only the first mission in the list gets a cell. An empty list shows the mission-finished
		/// object instead.
		/// </summary>
		private void set_mission_cell (HomeMissionTop.eMissionType in_type, MissionData[] missionDataList)
		{
			if (missionDataList.Length > 0) {
				m_missionFinishObj.SetActive (false);
				GameObject obj = SingletonBase<UiManager>.Instance.Instantiate (m_orderCellPrefab, UiManager.TAG_DEFAULT, m_orderCellPos);
				HomeOrderCell cell = obj.GetComponent<HomeOrderCell> ();
				cell.SetMissionData (in_type, missionDataList [0]);
			} else {
				m_missionFinishObj.SetActive (true);
			}
		}

		private IEnumerator co_Prepare ()
		{
			var comm = gameObject.AddComponent<SimServerComm> ();
			int event_id = 0;
			long hiroba_id = HomeStatics.Instance.hirobaID;
			// An event id is sent only with no hiroba, in Event play mode, for a matching and
			// incomplete event. Otherwise, it stays 0.
			if( hiroba_id<=0
			&&	HomeManager.playMode == Home.ePlayMode.Event
			&&	TelrorexComm.Event.eventType == HomeManager.eventType
			&&	!TelrorexComm.Event.isComplete
			){
				event_id = TelrorexComm.Event.eventId;
			}

			comm.RequestComm (GamePreGameStartRequest.Create (event_id,hiroba_id), (bool success, ServerWebResponse response) => {
				if (success) {
					GamePreGameStartResponse res = response as GamePreGameStartResponse;
					if (res != null) {
						// The server reports these flags as ints, where 1 means true.
						m_hiroba_onechance_played	= res.hiroba_onechance_played == 1;
						m_hiroba_cant_play = res.hiroba_invitation_played == 1;
						fill(res.puzzle_item_list);
						set_coin_amount ();
						toggle_item_with_history ();

						HirobaStatus hiroba = res.hiroba_status;

						// The integer rule_category is cast to the enum. Any value other than
						// NORMAL or INVITATION falls into the party branch.
						GameDef.ePARTY_HIROBA_CATEGORY	category = (GameDef.ePARTY_HIROBA_CATEGORY)hiroba.rule_category;

						// ミッション
						string	title	= null;
						string	eventName	= null;

						if( category == GameDef.ePARTY_HIROBA_CATEGORY.NORMAL){
							HomeMissionTop.eMissionType type = HomeMissionTop.eMissionType.Daily;
							MissionData[] data_list = null;

							// The limited mission list is used only in Event mode and only when it
							// is non-empty. Its title is the event name if present, or else a
							// localized key.
							if (HomeManager.playMode == Home.ePlayMode.Event
							    && res.limited_mission_list.Length > 0) {
								data_list = res.limited_mission_list;

								if (res.event_name != null) {
									eventName = res.event_name;
								}else{
									title = "SELECT_ITEM_EVENT_MISSION_TITLE";
								}

								type = HomeMissionTop.eMissionType.Limited;
							} else {
								data_list = res.daily_mission_list;
								title = "MISSION_DAILY";
							}

							set_mission_cell (type, data_list);

							m_partyTextObj.SetActive(false);
							m_invitationTextObj.SetActive(false);
						}	// 招待
						else if( category == GameDef.ePARTY_HIROBA_CATEGORY.INVITATION){
							m_missionFinishObj.SetActive(false);
							m_partyTextObj.SetActive(false);
							m_invitationTextObj.SetActive(true);

							m_invitationTextLabel.text =	hiroba.text;
							m_invitationTextTarget.text = LocalizationManager.Get("SELECT_ITEM_INVITATION_TARGET");
							m_invitationTextScore.text = hiroba.target_score.ToString("#,0");

							title = "SELECT_ITEM_INVITATION_TITLE";
						} // 一般or大決戦
						else{
							m_missionFinishObj.SetActive(false);
							m_partyTextObj.SetActive(true);
							m_invitationTextObj.SetActive(false);

							string text = hiroba.text;
							// Only RAID text has its "{0}" placeholder replaced with the
							// comma-grouped target score.
							if(category == GameDef.ePARTY_HIROBA_CATEGORY.RAID){
								text = text.Replace("{0}",hiroba.target_score.ToString("#,0"));
							}
							m_partyTextLabel.text =	text;

							title = "SELECT_ITEM_PARTY_TITLE";
						}

						// An event name is shown as is. Otherwise, the title key is localized.
						m_missionTitleLabel.text =	(eventName != null)?	eventName: Localization.Get (title);



					}
				}
			}, null, null, false);

			while (comm.isCommunicating) {
				yield return null;
			}

			GameObject.Destroy (comm);

			// The first-help window opens only when an event id was actually sent.
			if( event_id > 0 ){
				HomeCommon.Event.OpenFirstHelpWindow();
			}

			// Set whether or not the request succeeded, so UiStart always follows.
			selfPrepared = true;
		}

        	IEnumerator tutorial()
		{
			// Buttons stay disabled while the tutorial balloons are shown and are re-enabled
			// afterwards.
			SetEnableButtonAll( false);

			yield return new WaitForSeconds( 0.5f);

			yield return StartCoroutine(UiDialogFactory.OpenTutorialHooBalloon(DialogTutorialHooBalloon.ePosition.Low
			                                                                   , true, false
			                                                                   , new string[]{ "TUTORIAL_HOME_ITEMCHOICE_1_1"
			                                                                   ,"TUTORIAL_HOME_ITEMCHOICE_1_2"
			                                                                   ,"TUTORIAL_HOME_ITEMCHOICE_1_3"
			                                                                   ,"TUTORIAL_HOME_ITEMCHOICE_1_4"}).WaitForResponse ());
	
			SetEnableButtonAll(true);

			// The tutorial flag is sent without a completion callback, so a failed send is
			// ignored.
			TelrorexComm.SendTutorialFlag( GameDef.eTUTORIAL_FLAG_TYPE.HOME_ITEM,false, null, 0);	// 失敗してもあきらめろ
		}

		/// <summary>
		/// Both hiroba dialogs wait for the player to dismiss them and then pop this window.
		/// </summary>
		IEnumerator hiroba_onechance_played()
		{
			UiDialogHandle dialogHandle = UiDialogFactory.OpenConfirmation ("DIALOG_INFORMATION", "SELECT_ITEM_HIROBA_ONECHANCE_PLAYED", UiManager.ePanel.Middle, false, false);
			yield return StartCoroutine( dialogHandle.WaitForResponse ());

			HomeManager.PopUiReq();
		}

		IEnumerator hiroba_cant_play()
		{
			UiDialogHandle dialogHandle = UiDialogFactory.OpenConfirmation ("DIALOG_INFORMATION", "SELECT_ITEM_HIROBA_CANNOT_PLAY", UiManager.ePanel.Middle, false, false);
			yield return StartCoroutine( dialogHandle.WaitForResponse ());
			
			HomeManager.PopUiReq();
		}
	}
}
