/*
 * Shows one banner texture and, on click, runs the action that the banner data's action code
 * selects: a gacha screen, a web view, an offer, or an external browser. The static IsActiveBanner
 * lets callers filter banners before they are shown.
 */
using UnityEngine;
using Telrorex;
using Telrorex.Network;

namespace Telrorex
{
public class UiBanner : MonoBehaviour {

	//-----------------------------------------------
	//		public field
	//---------------------------

	public UITexture m_uiTexture;

	//-----------------------------------------------
	//		private field
	//---------------------------

	BannerData m_bannerData;

	//-----------------------------------------------
	//		public function
	//---------------------------

	public BannerData bannerData 
	{
		// The setter is the only way in: it keeps the data for OnClick and fetches the texture for
		// it from the banner container.
		set
		{
			m_bannerData = value;
			m_uiTexture.mainTexture = CommonContainer.Banner.GetTexture(value);
		}
	}

	public void Show()
	{
		m_uiTexture.enabled = true;
	}

	public void Hide()
	{
		m_uiTexture.enabled = false;
	}

	public void OnClick()
	{
		// Clicks are ignored until data is set and a texture is present.
		if (m_bannerData == null || m_uiTexture.mainTexture == null) return;

		switch((GameDef.eBANNER_ACTION)m_bannerData.action)
		{
		case GameDef.eBANNER_ACTION.GACHA:
			// ガチャ画面に遷移.
			HomeManager.PushUiReq(HomeContainer.GetUiPrefab(Home.eUiPrefab.GachaSelector), 
			                      Home.ePushUiAction.CloseAllWindow);
			break;
		// EVENT and WEB_VIEW behave the same, opening a web view titled with the localized
		// information text and showing the banner's param.
		case GameDef.eBANNER_ACTION.EVENT:
			// イベント画面に遷移.
			UiWindowFactory.OpenWebView(Localization.Get("DIALOG_INFORMATION"), m_bannerData.param);
			break;
		case GameDef.eBANNER_ACTION.WEB_VIEW:
			UiWindowFactory.OpenWebView(Localization.Get("DIALOG_INFORMATION"), m_bannerData.param);
			break;
		// PARTY_REGIST and PARTY_FRIEND do nothing on click, and action codes not listed in the
		// switch do nothing either.
		case GameDef.eBANNER_ACTION.PARTY_REGIST:
			break;
			
		case GameDef.eBANNER_ACTION.NOAH_OFFER:
			// ノアオファー画面に遷移.
			SGNFW.Common.Singleton<SysNoahFacade>.Instance.Offer();
			break;
			
		case GameDef.eBANNER_ACTION.PARTY_FRIEND:
			break;
		case GameDef.eBANNER_ACTION.WEB_OPEN:
			// Webブラウザ画面に遷移.
			ExternalBrowser.OpenURL(m_bannerData.param);
			break;
		}
	}

	/// <summary>
	/// 受け取ったバナー情報に基づいてアクティブか否かを判定する
	/// </summary>
	/// <returns>アクティブなら<c>true</c>、そうでなければ<c>false</c>.</returns>
	/// <param name="banner_data">Banner data.</param>
	public static bool IsActiveBanner(BannerData banner_data)
	{		
		// Only NOAH_OFFER banners depend on a condition, the offer being enabled; every other
		// action counts as active.
		bool result = true;
		switch((GameDef.eBANNER_ACTION)banner_data.action)
		{
		case GameDef.eBANNER_ACTION.NOAH_OFFER:
			result = SysNoahFacade.IsOfferEnable;
			break;
		default:
			break;
		}
		return result;
	}
}
}
