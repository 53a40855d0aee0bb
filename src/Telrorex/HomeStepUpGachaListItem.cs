using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// A step-up gacha in the gacha list: its name, the step the player is on and the price of
	/// that step (the price entry whose step is now_step). The draw button hands the gacha type
	/// and that price to the selector's request handler; it is disabled when the step cannot be
	/// drawn.
	/// </summary>
	public class HomeStepUpGachaListItem : MonoBehaviour
	{
		[SerializeField] private UILabel m_nameLabel;
		[SerializeField] private UILabel m_stepLabel;
		[SerializeField] private UILabel m_priceLabel;
		[SerializeField] private UISprite m_priceIconSprite;
		[SerializeField] private UIButton m_drawButton;

		private GachaData m_data;
		private GachaPrice m_price;
		private HomeGachaSelector.OnGachaRequest m_onGachaRequest;

		public void Initialize(GachaData in_gachaData, HomeGachaSelector.OnGachaRequest in_onGachaRequest)
		{
			m_data = in_gachaData;
			m_onGachaRequest = in_onGachaRequest;

			m_price = null;
			if (in_gachaData.price != null)
			{
				m_price = System.Array.Find(in_gachaData.price, p => p.step == in_gachaData.now_step);
			}

			m_nameLabel.text = in_gachaData.name ?? string.Empty;
			m_stepLabel.text = in_gachaData.now_step.ToString();

			if (m_price != null)
			{
				// A CP price is shown before a coin price, as in the other gacha cells.
				bool is_cp = m_price.price_cp > 0;
				m_priceLabel.text = (is_cp ? m_price.price_cp : m_price.price_coin).ToString("#,0");
				m_priceIconSprite.spriteName = HomeStatics.PrizeNameToSpriteName(is_cp ? GameDef.ePRIZE_TYPE.CP : GameDef.ePRIZE_TYPE.COIN, 0);
			}
			else
			{
				m_priceLabel.text = string.Empty;
			}

			m_drawButton.isEnabled = (m_price != null && m_price.enable != 0);
			m_drawButton.onClick.Add(new EventDelegate(OnClickDraw));
		}

		public void OnClickDraw()
		{
			if (m_price != null && m_price.enable != 0 && m_onGachaRequest != null)
			{
				m_onGachaRequest((GameDef.eGACHA_TYPE)m_data.gacha_type, m_price);
			}
		}
	}
}
