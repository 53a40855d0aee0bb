/*
 * Dialog for choosing a login method. Each button handler stores its method on the SNManager
 * singleton, or NONE for return, and then sets IsDone, which callers can poll to learn that a
 * choice was made. On awake the Game Center button is hidden and the grid is laid out again, so
 * the remaining buttons close the gap.
 */
using UnityEngine;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
    public class DialogChooseLogin : Framework.UiDialog
    {
        public GameObject facebookBtn;
        public GameObject googlePlayBtn;
        public GameObject gameCenterBtn;
        public static bool isCanceledGameCenter = false;
        public UIGrid grid;
        public bool IsDone
        {
            get { return isDone; }
        }

        /// <summary>
        /// Becomes true after any button press, and nothing in this class sets it back to false.
        /// </summary>
        bool isDone;

        override protected void UiAwake()
        {
            base.UiAwake();

            bool hasInitiallyPressedGameCenterButton = false;

            gameCenterBtn.SetActive(false);
            hasInitiallyPressedGameCenterButton = true;

            // The flag was set just above, so this branch runs on every awake.
            if (hasInitiallyPressedGameCenterButton)
            {
                grid.repositionNow = true;
                grid.Reposition();
            }
        }

        public void OnPressFacebook()
        {
            var snManager = SingletonBase<SNManager>.Instance;
            snManager.LoginMethod = SNManager.LoginMethodType.FACEBOOK;
            isDone = true;
        }

        public void OnPressGooglePlay()
        {
            var snManager = SingletonBase<SNManager>.Instance;
            snManager.LoginMethod = SNManager.LoginMethodType.GOOGLE_PLAY;
            isDone = true;
        }

        public void OnPressGameCenter()
        {
            var snManager = SingletonBase<SNManager>.Instance;
            snManager.LoginMethod = SNManager.LoginMethodType.GAME_CENTER;
            isDone = true;
        }

        public void OnPressReturn()
        {
            var snManager = SingletonBase<SNManager>.Instance;
            // Return also completes the dialog, so a caller polling IsDone sees a cancel as done,
            // with NONE as the method.
            snManager.LoginMethod = SNManager.LoginMethodType.NONE;
            isDone = true;
        }
    }
}
