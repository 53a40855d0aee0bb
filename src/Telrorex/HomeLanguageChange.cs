/*
 * Dialog for choosing the game language. Its toggles mirror the current language id, and each
 * language button that picks a different language disables the return button and sends the choice
 * to the server. On success the dialog closes, applies the language locally, refreshes URLs,
 * cached textures and login, and restarts home. On failure the toggles and the return button are
 * restored.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
    // ============================================================
    // 言語変更画面
    // ============================================================
	public class HomeLanguageChange : UiDialog
	{
        [SerializeField][Header( "-Return Button" )]
        private UIButton m_returnButton = null;

		/// <summary>
		/// Toggle i stands for language id i, so the array order must follow LocalizationManager's
		/// language ids.
		/// </summary>
		public UIToggle[] m_toggles;
        

		protected override void UiAwake()
		{
			base.UiAwake();
            UpdateToggles();
        }

		void UpdateToggles()
        {
			// 管理番号で比較
            int languageId = LocalizationManager.GetLanguageId();

            for( int i = 0 ; i < m_toggles.Length ; ++i )
			{
                m_toggles[i].value = (i == languageId);
            }
		}

		public void OnJapaneseClick()
		{
			string language = "japanese";

            // Picking the language already in use does nothing: no request is sent and the return
            // button stays enabled.
            if (LocalizationManager.GetLanguageId() != LocalizationManager.GetLanguageId(language))
            {
                // Return is blocked while the request runs; only the failure branch enables it
                // again.
                m_returnButton.isEnabled = false;
				StartCoroutine( Coroutine_SetSetting( language ,true) );
			}
		}

		public void OnEnglishClick()
		{
			string language = "english";

            if (LocalizationManager.GetLanguageId() != LocalizationManager.GetLanguageId(language))
            {
                m_returnButton.isEnabled = false;
				StartCoroutine( Coroutine_SetSetting( language ,true) );
			}
		}

		public void OnChineseClick()
		{
			string language = "simplified_chinese";
			
			if (LocalizationManager.GetLanguageId() != LocalizationManager.GetLanguageId(language))
            {
                m_returnButton.isEnabled = false;
				StartCoroutine( Coroutine_SetSetting( language ,true) );
			}
		}

		public void OnTaiwanClick()
		{
			string language = "traditional_chinese";
			
			if (LocalizationManager.GetLanguageId() != LocalizationManager.GetLanguageId(language))
            {
                m_returnButton.isEnabled = false;
                StartCoroutine(Coroutine_SetSetting(language,true));
			}
		}

		public void OnThaiClick()
		{
			string language = "thai";
			
			if (LocalizationManager.GetLanguageId() != LocalizationManager.GetLanguageId(language))
			{
                m_returnButton.isEnabled = false;
                StartCoroutine(Coroutine_SetSetting(language,true));
			}
		}

		/// <summary>
		/// The server receives the numeric id of in_language. The local language is switched only
		/// in the success callback, so a failed request leaves the running language untouched.
		/// </summary>
		public IEnumerator Coroutine_SetSetting( string in_language, bool in_isShowIndicator )
		{
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.showIndicator = in_isShowIndicator;

			comm.RequestComm( CommonSetSettingRequest.Create( LocalizationManager.GetLanguageId( in_language ) ), ( bool success, ServerWebResponse response ) => {

				if( success )
				{
					// 成功なら閉じる
					Close();
					// Inspector上で行うと言語切り替えが二回走ってしまうのでここに移動
                    LocalizationManager.SetLanguageNoBroadcast(in_language);
					// ビリング言語設定フラグ
					OnePF.OpenIAB.setGameUserId( LocalizationManager.GetLanguageCode() );
					// 取り込んだ言語設定を反映して、ダウンロードしなおす
					TelrorexComm.ForceUpdateURLs();
                    //言語を変更したら、キャッシュを消してダウンロードしなおす
                    WebTextureLoader.RemoveCachedTextures();

					// ログインリセット
					LoginManager.ResetLogin();

					// ホームリセット
					HomeManager.ChangeHome( Home.eStartup.Begin );
				} else {
					// 成功しなかったのでトグル状態を戻す
					UpdateToggles();
					m_returnButton.isEnabled = true;
				}
			} );
			
			// Waits for the request to end before removing its SimServerComm component.
			while ( comm.isCommunicating )
			{
				yield return null;
			}

			Destroy( comm );
		}
	}
}
