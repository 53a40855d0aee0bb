/*
 * Keeps the game's saved settings behind static properties. Each property reads or writes one
 * fixed key through SystemFunction and returns a default when the key is missing. The login
 * account is central: its setter notifies onLoginAccountUpdated and unregisters push
 * notifications, and achievement progress is stored under a key built from it. The uuid must first
 * be saved by running the PrepareUUID coroutine, and ResetAccount clears the account-related keys
 * directly through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

namespace Framework
{
	public class SaveContext
	{
		#region constant
		private const string LOG_LABEL = "SaveContext";
		
		public static readonly string keyLoginAccount = "account_id";
		private static readonly string keyLoginWorld = "login_world";
		public static readonly string keyLanguage = "use_language";
		private static readonly string keyNoti = "notiEnable";

		// sts8のみ機種変時に引き継げない用にしたので、移行用に新規にuuidのkeyを作る
		private static readonly string keyUuid = "device_uuid";

		/*--------------------------------------------------
		 * リリース管理用
		----------------------------------------------------*/
		private static readonly string keyGameEnv       = "game_env";
		private static readonly string keyShowIntroMovie= "showIntroMovie";
		public static readonly string keySNAccount        = "sn_id";                   // SN
        public static readonly string keyAchievementPrefix   = "achievement_";               // 実績状態保存用
        public const string KeyRateUs                        = "has_rateus";               // レビューフラグ
        public static readonly string keyOptionString        = "option_string";            // オプション情報

		/// <summary>
		/// Invoked with the new value each time loginAccount is set.
		/// </summary>
		public static System.Action<string> onLoginAccountUpdated;

		#endregion
		#region member
		
		//-------------------------------------------------
		public static string loginAccount
		{
			get
			{
				return SystemFunction.LoadString( SaveContext.keyLoginAccount, string.Empty );
			}
			set
			{
				// Saves first, then notifies the listener and unregisters push notifications on
				// every assignment, whether or not the value changed.
				SystemFunction.SaveString( SaveContext.keyLoginAccount, value );
				if(onLoginAccountUpdated != null)
				{
					onLoginAccountUpdated(value);
				}
				Telrorex.Util.unregisterPushNotification();
			}
		}

		public static string SNAccount
		{
			get
			{
				return SystemFunction.LoadString( SaveContext.keySNAccount, string.Empty );
			}
			set
			{
				SystemFunction.SaveString( SaveContext.keySNAccount, value );
			}
		}

        //---------------------------------------------
        //----- 実績管理.
        // 実績の解除状態を記録.
        public static string achievementProgress
        {
            get
            {
                // Progress is stored per account under achievement_ plus the login id, for example
                // achievement_123. With no login the getter returns empty and the setter discards
                // the value.
                string loginID = loginAccount;
                if (string.IsNullOrEmpty(loginID))
                {
                    return string.Empty;
                }
                return SystemFunction.LoadString(SaveContext.keyAchievementPrefix + loginID, string.Empty);
            }
            set
            {
                string loginID = loginAccount;
                if (string.IsNullOrEmpty(loginID))
                {
                    return;
                }
                SystemFunction.SaveString(SaveContext.keyAchievementPrefix + loginID, value);
            }
        }

        // オプション情報を記録.
        public static string optionString
        {
            get
            {
                return SystemFunction.LoadString(SaveContext.keyOptionString, string.Empty);
            }
            set
            {
                SystemFunction.SaveString(SaveContext.keyOptionString, value);
            }
        }
		//---------------------------------------------
		
		//どの world でログインしたか
		public static int loginWorld
		{
			get
			{
				// -1 means no world has been saved yet.
				return SystemFunction.LoadInt( SaveContext.keyLoginWorld, -1 );
			}
			set
			{
				SystemFunction.SaveInt( SaveContext.keyLoginWorld, value );
			}
		}
		

		//-------------------------------------------------
		/// <summary>
		/// ユーザーを一意に識別するためのuuidです。<br/>
		/// プラットフォーム毎に管理します。<br/>
		/// 注意：必ず前もってPrepareUUIDを使用して保存しておいて下さい
		/// </summary>
		/// <returns>ユーザーを一意に識別する為のuuid</returns>
		public static string uuid
		{
			get
			{
				// Returns empty until PrepareUUID has saved a value.
				if (SystemFunction.HasKey (SaveContext.keyUuid))
				{
					return SystemFunction.LoadString (SaveContext.keyUuid, string.Empty);
				}

				return string.Empty;
			}
		}
		
		/// <summary>
		/// ユーザーを一意に識別するためのuuidを保存します。<br/>
		/// プラットフォーム毎に管理します。
		/// </summary>
		public static IEnumerator PrepareUUID()
		{
			// Asks for the uuid, then yields one frame at a time until GetUUID returns a non-empty
			// string. The coroutine does not finish, and nothing is saved, until that happens.
			BundleVersion.RequestUUID();

			while (string.IsNullOrEmpty(BundleVersion.GetUUID()))
				yield return null;		// まだuuidが入っていないため次のフレームで再度確認.

			SystemFunction.SaveString(SaveContext.keyUuid, BundleVersion.GetUUID());
		}
		
		//-------------------------------------------------
		public static int showIntroMovie
		{
			get
			{
				// An unsaved flag reads as 1.
				if( SystemFunction.HasKey( SaveContext.keyShowIntroMovie ) )
				{
					return SystemFunction.LoadInt( SaveContext.keyShowIntroMovie,1 );
				}
				else
					return 1;	// default. 
			}
			set
			{
				SystemFunction.SaveInt( SaveContext.keyShowIntroMovie, value );
			}
			
		}
		
		//-------------------------------------------------
		//言語
		public static int language
		{
			get
			{
				int playerLanguage = 0;
				// Both listed system languages and any other language leave playerLanguage at 0,
				// so an unsaved setting reads as 0.
				switch (Application.systemLanguage)
				{
				case SystemLanguage.English:
					playerLanguage = 0;
					break;
				case SystemLanguage.Japanese:
					playerLanguage = 0;
					break;
				}
				
				return SystemFunction.LoadInt( SaveContext.keyLanguage, playerLanguage );
			}
			set
			{
				SystemFunction.SaveInt( SaveContext.keyLanguage, value );
			}

		}

		//-------------------------------------------------
		public static string game_env
		{
			get
			{
				return SystemFunction.LoadString( SaveContext.keyGameEnv, string.Empty );
			}
			set
			{
				SystemFunction.SaveString( SaveContext.keyGameEnv, value );
			}
		}

		public static void ResetAccount()
		{
			// Removes the login, SN account and option keys directly through PlayerPrefs. Unlike
			// the loginAccount setter, it notifies no listener and does not touch push
			// notifications, and achievement progress stored under the account's key remains.
			if(PlayerPrefs.HasKey(keyLoginAccount))
			{
				PlayerPrefs.DeleteKey(keyLoginAccount);
			}

			if(PlayerPrefs.HasKey(keySNAccount))
			{
				PlayerPrefs.DeleteKey(keySNAccount);
			}

            if(PlayerPrefs.HasKey(keyOptionString))
            {
                PlayerPrefs.DeleteKey(keyOptionString);
            }

            // Also resets the shared puzzle play id and hiroba flag to 0 and false.
            Telrorex.PuzzleStatics.puzzlePlayId = 0;
            Telrorex.PuzzleStatics.puzzlePlayIsHiroba = false;
		}
		#endregion
	}
}
