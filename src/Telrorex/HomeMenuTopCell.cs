/*
 * One cell in the home menu list: it shows a localized label for its menu type, can show a notice
 * badge, and reports clicks to a listener. HomeMenuTopList creates the cells, calls SetCellInfo
 * with a menu type and subscribes to onMenuCellClicked. SetCellInfo stores the type and picks the
 * label through LocalizationManager. A click passes the cell itself to the listener, so the
 * listener can read both the type and the current Name.
 */
using UnityEngine;
using Framework;
using Telrorex;

namespace Telrorex
{
    public class HomeMenuTopCell : MonoBehaviour
    {
        /// <summary>
        /// Listener signature; the clicked cell is passed so one handler can serve every cell.
        /// </summary>
        public delegate void OnClickMenuCell(HomeMenuTopCell menuCell);

        [SerializeField]
        private TelrorexHome.notice_badge_t m_badge;

        [SerializeField]
        private UILabel _name;
        /// <summary>
        /// Reads and writes the label text directly, so SetName and the localized label replace
        /// each other: whichever runs last wins.
        /// </summary>
        public string Name
        {
            get { return _name.text; }
            set { _name.text = value; }
        }

        /// <summary>
        /// Defaults to Credit until SetCellInfo assigns the real type.
        /// </summary>
        private HomeMenuTopList.eMenuButton _menuButtonType = HomeMenuTopList.eMenuButton.Credit;
        public HomeMenuTopList.eMenuButton MenuButtonType
        {
            get { return _menuButtonType; }
            set { _menuButtonType = value; }
        }

        //////////////////////////////////////////////////////



        //////////////////////////////////////////////////////
        // Event
        public OnClickMenuCell onMenuCellClicked;
        //////////////////////////////////////////////////////

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Store the type before localizing, because the click handler branches on MenuButtonType,
        /// not on the label.
        /// </summary>
        public void SetCellInfo(HomeMenuTopList.eMenuButton in_menuButtonType)
        {
            MenuButtonType = in_menuButtonType;

            set_cell_ui_with_menu_type(in_menuButtonType);
        }

        public void OnCellClicked()
        {
            // No listener means the click is ignored.
            if (onMenuCellClicked != null)
            {
                onMenuCellClicked.Invoke(this);
            }
        }

        public void SetName(string name)
        {
            this.Name = name;
        }

        public void SetNotice(bool value)
        {
            // Forwards to the serialized badge; true shows the notice and false hides it.
            m_badge.SetNotice(value);
        }

        private void set_cell_ui_with_menu_type(HomeMenuTopList.eMenuButton in_menuButtonType)
        { // メニューのタイプによって、テキスト等を切り替える内部関数

            // Stays null for a value outside these cases, which leaves the label text null.
            string menu_name = null;

            switch (in_menuButtonType)
            {
                case HomeMenuTopList.eMenuButton.Credit:
                    menu_name = LocalizationManager.Get("MENU_CREDIT");
                    break;
                case HomeMenuTopList.eMenuButton.Event:
                    menu_name = LocalizationManager.Get("MENU_EVENT");
                    break;
                case HomeMenuTopList.eMenuButton.Help:
                    menu_name = LocalizationManager.Get("MENU_HELP");
                    break;
                case HomeMenuTopList.eMenuButton.HowToPlay:
                    menu_name = LocalizationManager.Get("MENU_HOW_TO_PLAY");
                    break;
                case HomeMenuTopList.eMenuButton.Info:
                    menu_name = LocalizationManager.Get("MENU_INFO");
                    break;
                case HomeMenuTopList.eMenuButton.Share:
                    menu_name = LocalizationManager.Get("MENU_SHARE");
                    break;
                case HomeMenuTopList.eMenuButton.NameChange:
                    menu_name = LocalizationManager.Get("MENU_NAME_CHANGE");
                    break;
                case HomeMenuTopList.eMenuButton.PurchaseInfo:
                    menu_name = LocalizationManager.Get("MENU_PURCHASE_INFO");
                    break;
                case HomeMenuTopList.eMenuButton.Config:
                    menu_name = LocalizationManager.Get("MENU_CONFIG");
                    break;
                case HomeMenuTopList.eMenuButton.Login:
                    menu_name = LocalizationManager.Get("MENU_LOGIN");
                    break;
                case HomeMenuTopList.eMenuButton.Language:
                    menu_name = LocalizationManager.Get("MENU_LANGUAGE");
                    break;
                case HomeMenuTopList.eMenuButton.Privacy:
                    menu_name = LocalizationManager.Get("MENU_PRIVACY");
                    break;
                // Terms of Service uses the MENU_EULA key, not a key named after the enum value.
                case HomeMenuTopList.eMenuButton.TermsOfService:
                    menu_name = LocalizationManager.Get("MENU_EULA");
                    break;
            }

            this.Name = menu_name;
        }

    }

}
