/*
 * Drives the first-information window: it shows which first missions are cleared, shows the
 * beginner mission target, and opens the daily or poster mission screens after fetching the
 * mission list from the server. When a HomeResultManager exists the window runs in result mode. In
 * that mode it hides both mission buttons, reads clear flags from the result manager and, in
 * UiStart, plays the clear animation for the missions flagged as cleared now. In home mode the
 * flags come from TelrorexComm.networkData, and destroying the window releases HomeManager's
 * child-busy state. The two button coroutines share MissionListResponse, and each resets it to
 * null before sending its own request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;


namespace Telrorex
{
	// ============================================================
	// ファーストインフォメーション
	// ============================================================
	public class HomeFirstInformation : UiWindow
	{
		[Header( "- Prefabs" )]
		[SerializeField] private GameObject m_posterMissionPrefab;

		[Header( "- Button" )]
		[SerializeField] private GameObject m_buttonDailyMission;
		[SerializeField] private GameObject m_buttonPosterMission;

		[Header( "- ClearMark" )]
		[SerializeField] private GameObject[] m_clearMark;

		[Header("- Begginer Misison")]
		[SerializeField] private UILabel m_beginnerMissionLabel;

		// main instance
		private static HomeFirstInformation m_instance = null;
		public static HomeFirstInformation Instance {
			get{ return m_instance; }
			set {  
				if( value != null ) {

				}
				m_instance = value;
			}
		}


		/// <summary>
		/// Holds the response of whichever mission coroutine ran last; it is null while a request
		/// is pending and stays null when the request does not succeed.
		/// </summary>
		private Network.GameMissionListResponse m_missionListResponse = null;
		public Network.GameMissionListResponse MissionListResponse
		{
			get
			{
				return m_missionListResponse;
			}
			set
			{
				m_missionListResponse = value;
			}
		}

		List<Network.PosterData> m_posterDataList = new List<Network.PosterData>();
		public List<Network.PosterData> PosterDataList
		{
			get { return m_posterDataList; }
			set { m_posterDataList = value; }
		}

		List<Network.MissionData> m_dailyMissionList = new List<Network.MissionData>();
        public List<Network.MissionData> DailyMissionList
        {
            get { return m_dailyMissionList; }
            set { m_dailyMissionList = value; }
        }

        /// <summary>
        /// Set once in UiAwake and read by UiStart and UiOnDestroy to choose between result-mode
        /// and home-mode behaviour.
        /// </summary>
        bool m_isResult = false;

		protected override void UiAwake()
		{
			Instance = this;

			// リザルトかどうか
			m_isResult = SingletonBase<HomeResultManager>.Exists;

			if( m_isResult )
			{
				m_buttonDailyMission.SetActive( false );
				m_buttonPosterMission.SetActive( false );
			}

			List<int> missionClearList = null;

            if ( m_isResult )
			{
                // リザルトなら
				missionClearList = new List<int>();
				// AddRange copies the result manager's flags into a new list, so the loop below
				// gets a List<int> in both modes.
				missionClearList.AddRange( SingletonBase<HomeResultManager>.Instance.firstMissionClearFlagList );
			}
			else
			{
				// ホーム画面なら( 起動時 )
                missionClearList = TelrorexComm.networkData.firstMissionClearList; 
			}


			// クリアしているならチェックフラグを表示
            for ( int i = 0; i < missionClearList.Count; ++i )
            {
                // A flag of 1 means cleared: the mark is shown and its in-animation starts, while
                // any other value hides the mark. For example, flags [1,0,1] show marks 0 and 2
                // and hide mark 1.
                m_clearMark[i].SetActive( ( missionClearList[i] == 1 ) );

                if( missionClearList[i] == 1 )
				{
					StartCoroutine( co_clear_mark( m_clearMark[i] ) );
				}
            }


			Network.MissionData beginnerMission = null;

			if( TelrorexComm.networkData.isBeginnerMissionComplete == false )
			{
				// ビギナーミッションがクリアできていない
				beginnerMission = TelrorexComm.networkData.beginnerMissionList[ 0 ];
				// Only the first beginner mission is used, and its clear_value is formatted with
				// group separators, so 12000 reads as 12,000 under a culture that uses commas.
				m_beginnerMissionLabel.text = string.Format( LocalizationManager.Get( "HOME_BEGINNER_MISSION_TARGET" ), beginnerMission.clear_value.ToString( "#,0" ) );
			}
			else
			{
				// ビギナーミッションがクリアできている
				m_beginnerMissionLabel.text = LocalizationManager.Get( "EVENT_TRAVEL_RESULT_HOO_STAGE_CLEAR" );
			}


			base.UiAwake();
		}

		protected override void UiStart()
		{
			if( m_isResult )
			{
				// Result mode only: after a 0.5 s delay, co_clear animates the marks for missions
				// cleared in this session.
				StartCoroutine( co_clear() );
			}

			base.UiStart();
		}


		protected override void UiOnDestroy()
		{ 
			// Only the home-mode window releases HomeManager's child-busy flag; in result mode
			// nothing is released here.
			if( !m_isResult )
			{
				// ホーム画面起動時
				if ( HomeManager.Instance != null )
				{
					HomeManager.Instance.ClearChildBusy( );
				}
			}
		}

		// デイリーミッションを開く
		public void OnPushDailyMission()
		{
			StartCoroutine( co_daily_mission() );
		}
		
		// ポスターミッションを開く
		public void OnPushPosterMission()
		{
			StartCoroutine( co_poster_mission() );
		}

		IEnumerator co_daily_mission( )
		{
			// Each request gets its own SimServerComm component. The component is polled through
			// isCommunicating once per frame and removed after the request ends.
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();

			MissionListResponse = null;
			DailyMissionList.Clear();

			comm.RequestComm( Network.GameMissionListRequest.Create( ), ( bool success, ServerWebResponse response ) => {

				if( success ) {

					MissionListResponse = response as Network.GameMissionListResponse;
				}

				if ( MissionListResponse != null )
				{
					// リストを作成
					DailyMissionList.AddRange( MissionListResponse.daily_mission_list );

				}
				else
				{
					// ERROR
				}
			});
			
			while ( comm.isCommunicating ) {
				yield return null;
			}
			
			Destroy( comm );


            HomeMissionTop.eMissionType missionType = HomeMissionTop.eMissionType.Daily;
            // Passes the response and the list as they stand once the request has ended; the
            // response is null if the request did not succeed.
            UiWindowFactory.OpenMissionList( MissionListResponse, m_dailyMissionList, missionType );

		}

		IEnumerator co_poster_mission( )
		{
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();

			MissionListResponse = null;
			PosterDataList.Clear();

			comm.RequestComm( Network.GameMissionListRequest.Create( ), ( bool success, ServerWebResponse response ) => {

				if( success ) {

					MissionListResponse = response as Network.GameMissionListResponse;
				}

				if ( MissionListResponse != null )
				{
					// リストを作成
					PosterDataList.AddRange( MissionListResponse.poster_list );
				}
				else
				{
					// ERROR
				}
			});
			
			while ( comm.isCommunicating ) {
				yield return null;
			}
			
			Destroy( comm );

			// Pushes the poster mission prefab as an overlay once the request has ended.
			HomeManager.PushUiReq( m_posterMissionPrefab, Home.ePushUiAction.Overlay );

		}

		// チェック演出再生
		IEnumerator co_clear( )
		{
			yield return new WaitForSeconds( 0.5f );

			// Read after the delay. Each flag of 1 runs co_clear_mark to completion before the
			// next flag is checked, so several marks animate one after another rather than all at
			// once.
			int[] now_clear = SingletonBase<HomeResultManager>.Instance.firstMissionClearNowFlagList;

			for ( int i = 0; i < now_clear.Length; ++i )
			{
			    if( now_clear[i] == 1 )
			    {
			        yield return StartCoroutine( co_clear_mark( m_clearMark[i] ) );
			    }
			}
		}


		/// <summary>
		/// Activates the mark and fires the "in" trigger on the first Animator found in it or its
		/// children. It then waits until layer 0 passes 95% of its normalized time, plus a further
		/// 0.5 s, so callers that yield on it space out successive marks.
		/// </summary>
		IEnumerator co_clear_mark( GameObject in_gameObject )
		{
			in_gameObject.SetActive( true );

			Animator anim = in_gameObject.GetComponentInChildren<Animator>();
			anim.SetTrigger( "in" );

			while(anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f )
			{
				yield return null;
			}

			yield return new WaitForSeconds( 0.5f );

		}

	}

}
