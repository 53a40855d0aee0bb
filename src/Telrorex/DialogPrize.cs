/*
 * Reward dialog that exposes its yes and no buttons for callers to wire up. It sets the prize icon
 * from a prize type and id, and it shows the prize count as text.
 */
using UnityEngine;

namespace Telrorex {
	/// <summary>
	/// プレイル画面の報酬表示ダイアログ
	/// </summary>
	public class DialogPrize : Framework.UiDialog {

		//==== Member ========================================================
		[SerializeField]	private UISprite			m_prize;
		[SerializeField]	private UILabel				m_prize_num;
		[SerializeField]	private UIButton			m_button_no;
		[SerializeField]	private UIButton			m_button_yes;

		//==== Property ======================================================
		public UIButton buttonNo
		{
			get { return m_button_no; }
		}

		public UIButton buttonYes
		{
			get { return m_button_yes; }
		}

		//==== METHOD ========================================================

		/// <summary>
		/// 景品アイコンをセット。
		/// </summary>
		public void SetPrizeIcon( Telrorex.Network.GameDef.ePRIZE_TYPE in_type, int in_id )
		{
			if( m_prize != null )
			{
				// HomeStatics.PrizeNameToSpriteName maps the type and id pair to a sprite name;
				// nothing changes when no sprite is assigned.
				m_prize.spriteName = HomeStatics.PrizeNameToSpriteName( in_type, in_id );
			}
		}
		/// <summary>
		/// Write-only; the count is shown as a plain integer, so 1500 appears as "1500", and the
		/// setter does nothing when no label is assigned.
		/// </summary>
		public int prize_num
		{
			set
			{
				if( m_prize_num != null )
				{
					m_prize_num.text = value.ToString();
				}
			}
		}
	}

}
