/*
 * Account-link dialog that records the pressed button, relink, switch or return, in the public
 * choice field for a caller to read; the field starts at NONE, the enum's zero value.
 */
using Framework;

namespace Telrorex {

	/// <summary>
	/// SNアカウント連携ダイアログ
	/// </summary>
	public class DialogLinkSN : Framework.UiDialog
    {
        // UI操作では一つのボタンのみ反応が可能なため、Choice.NONEは"利用されない可能性がある"という点に注意
        public enum Choice
        {
            NONE,
            RELINK,
            SWITCH,
            CANCELLED,
        }
        /// <summary>
        /// Each handler overwrites this value, so the last button pressed wins.
        /// </summary>
        public Choice choice;

        public void OnPressRelink()
        {
            choice = Choice.RELINK;
        }

        public void OnPressSwitch()
        {
            choice = Choice.SWITCH;
        }

        public void OnPressReturn()
        {
            choice = Choice.CANCELLED;
        }
    }
}
