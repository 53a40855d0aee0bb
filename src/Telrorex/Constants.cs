/*
 * Collects fixed values used across the game: an invalid character id, wait times, the default
 * user name, localization keys for pre-release event progress rounds, a tutorial flag value,
 * first-mission kinds and a reference frame rate for swipe movement.
 */
using UnityEngine;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
    /*
        値自体は動的データからとれるものでも、実質的に固定値として運用して問題ないものを定義する
    */
    public class Constants
    {
        public const int c_invalidCharaId = 0;  // 無効なキャラID

        public const float c_tutorialWait = 0.5f;

		public static readonly string c_defaultUserName = "見習い舞台監督";

        public const float c_arrowWait = 2f;    // ステージ確定タップで矢印を出すまでの待ち時間

		public class Event {
			public class Prerelase{
           		/// <summary>
           		/// Indexed by casting the round to int. Index 0 holds null, so round 0 has no key,
           		/// and any round above 4 throws IndexOutOfRangeException.
           		/// </summary>
           		static readonly string[] c_progressLocalizeKeyArray = new string[]
            	{
                	null,
                	"EVENT_PRERELEASE_COMPLETION_PROGRESS_SCRIPT",		// 完成状況:脚本
                	"EVENT_PRERELEASE_COMPLETION_PROGRESS_STAGE_PROP", 	// 完成状況:舞台装置
                	"EVENT_PRERELEASE_COMPLETION_PROGRESS_HAND_PROP",	// 完成状況:小道具
                	"EVENT_PRERELEASE_COMPLETION_PROGRESS_COSTUME",		// 完成状況:衣装
            	};

            	public static string GetLocalizationKey(Network.GameDef.ePRE_RELEASE_EVENT_ROUND in_round)
            	{
                	return c_progressLocalizeKeyArray[(int)in_round];
            	}


            	public static string GetLocalizedMessage(Network.GameDef.ePRE_RELEASE_EVENT_ROUND in_round)
            	{
                	// Looks up the key for the round through LocalizationManager.Get.
                	return LocalizationManager.Get(GetLocalizationKey(in_round));
            	}
			}
        }


        public const long TutorialChallengeAllFlags = 110L;

        public enum eFirstMission
        {
            Beginner,

            /// <summary>
            /// 初めての陣中見舞い
            /// </summary>
            Daily,

            /// <summary>
            /// 初めての撮影
            /// </summary>
            Poster,
        }

		public const float c_swipeStandardFps	= 60.0f;	// フリック移動StageStandard値
    }
}
