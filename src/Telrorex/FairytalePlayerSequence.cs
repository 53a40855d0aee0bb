/*
 * Runs the fairytale player scene as a singleton. It makes sure the user is logged in, fetches the
 * story text from the server, and loads asset bundles and the cut scene. It then plays the
 * audience, curtain and cut scene before fading out and returning home. The story text and a
 * scroll position are kept here for DialogStory to read and write while the scene lives, and
 * leaving early through the menu goes through the same change_home path.
 */
using UnityEngine;
using System.Collections;
using Framework;
using System.Collections.Generic;

namespace Telrorex
{
	public class FairytalePlayerSequence : SingletonBase<FairytalePlayerSequence>
	{
		#region Private members

		float	m_scrollValue;
		string	m_story = string.Empty;

		#endregion
		#region Public properties

		public static string story { get { return Instance.m_story; } }
		public static float scrollValue { get { return Instance.m_scrollValue; } set { Instance.m_scrollValue = value; } }

		#endregion
		#region SingletonBase methods

		protected override void	OnSingletonAwake()		{}
		protected override void	OnSingletonDestroy()	{}

		#endregion
		#region MonoBehaviour methods

		IEnumerator Start()
		{
			LoadingIndicatorFenvebex.SetMode( LoadingIndicatorFenvebex.eMode.Tips );
			Util.SetFadeImmediate( Color.black );

			// If the first communication still does not log the user in, the scene switches to the
			// opening movie and the sequence stops.
			if ( LoginManager.isLoggedIn == false )
			{
				yield return TelrorexComm.FirstCommAndDownload( false , null );
				if ( LoginManager.isLoggedIn == false )
				{
					OpeningMovieMainFenvebex.ChangeOpeningMovie( );
					yield break;
				}
			}

			// ストーリーをセットする
			int fairytale_id = SceneManager.CurrentScene.GetArgValue<int>( "fairtytaleId" , 1 );
			// The id is read under the key that ChangeFairytalePlayer writes, defaulting to 1.
			yield return StartCoroutine( routine_load_story( fairytale_id ) );

			// アセットバンドルから各種リソースを読み込む
			PuzzleContainer.AssetBundleLoadReq();
			PuzzleCutScene.LoadRequestByFairyTale( fairytale_id );
			// Loads or downloads whatever the two requests above queued, so those requests have to
			// come first.
			yield return StartCoroutine( Framework.AssetBundleManager.LoadStorageOrDownloadExec( null , null , true ) );
			yield return PuzzleContainer.Initialize();

			// メニューの設定
			UiPauseMenu.SetMode( UiPauseMenu.eMode.Player );

			// タイトルの設定
			UiPuzzle.storyTitle = TelrorexComm.GetFairytaleName( fairytale_id );

			// 仕方ないので姫の予選シーンのを流用する(パラメータ編集していない)
			PuzzleCurtain.HideStoryBoard();
			UiPuzzleBottom.HideShadow();

			// 観客の人数を設定する
			int audience_num = 0;
			audience_num = 100;
			// 姫の予選シーンのを流用する(パラメータ編集していない)
			UiAudience.InitActiveAudience( audience_num );
			yield return PuzzleCutScene.Initialize();

			// ストリームを解放してもいい
			PuzzleContainer.AssetBundle.ReleaseWebStream();

			// フェードを解く
			Framework.Fade.Start( Color.clear );

			// メニュー有効
			UiPauseMenu.isEnabled = true;

			UiAudience.Begin();
			yield return new WaitForSeconds( 1.0f );

			PuzzleCurtain.Open();
			yield return new WaitForSeconds( 0.5f );

			PuzzleCutScene.Begin();
			// Waits for the cut scene to reach its last act (Revue), then holds 10 seconds before
			// closing the curtain.
			while( PuzzleCutScene.currentAct < PuzzleCutScene.eAct.Revue )
			{
				yield return null;
			}

			yield return new WaitForSeconds( 10.0f );

			PuzzleCurtain.Close();
			yield return new WaitForSeconds( 0.5f );
			UiPauseMenu.isEnabled = false;
			Framework.Fade.Start( Color.black , 0.5f );
			while(!Framework.Fade.IsDone)
			{
				yield return null;
			}

			change_home();
		}

		void Update()
		{}

		#endregion
		#region Public methods

		/// <summary>
		/// The fairytale id travels as a scene argument, which Start reads back.
		/// </summary>
		public static void ChangeFairytalePlayer( int in_fairytaleId = 1 )
		{
			SceneManager.ChangeScene( "fairytale_player" , SceneManager.Type.Level , true , 0.5f , false, true, true, true ,
				new KeyValuePair<string, object>( "fairtytaleId" , in_fairytaleId )
				);
		}

		public static void OnClickMenuQuitButton()
		{
			if ( FairytalePlayerSequence.Instance != null )
			{
				FairytalePlayerSequence.Instance.on_click_menu_quit_button();
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// ユーザーがメニューから離脱ボタンを押したときに呼ばれます
		/// </summary>
		private void on_click_menu_quit_button()
		{
			change_home();
		}

		private void change_home()
		{
			// Stopping coroutines ends the Start sequence when quitting from the menu, so it
			// cannot run on and call change_home a second time.
			StopAllCoroutines();
			// プレイヤーのBGMを止める
			BgmManager.Stop();
			PuzzleCommon.DoFinalization();

			HomeManager.ChangeHome( Home.eStartup.CharaList );
		}

		IEnumerator routine_load_story( int in_fairytaleId )
		{
			// A temporary SimServerComm is added, polled until it stops communicating, then
			// destroyed. If the request fails, m_story keeps its earlier value, which is empty on
			// first load.
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(
				Telrorex.Network.GameFairytailStoryRequest.Create( in_fairytaleId ),
				( in_isSucceeded , in_response ) =>
				{
					if ( in_isSucceeded )
					{
						var res = in_response as Telrorex.Network.GameFairytailStoryResponse;
						m_story = res.story;
					}
				},
				null , null , false
			);
			while ( comm.isCommunicating )
			{
				yield return null;
			}
			Destroy( comm );
		}

		#endregion
	}
}
