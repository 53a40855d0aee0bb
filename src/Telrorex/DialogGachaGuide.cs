/*
 * Gacha guide dialog that assigns the home banner data to its banner during preparation, or hides
 * the banner when there is none, and then marks itself prepared at once.
 */
using System.Collections;
using UnityEngine;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
    public class DialogGachaGuide : UiDialog
    {
		[Header( "- DialogGachaGuide" )]
		public UiBanner m_banner;

		protected override void onStartPreparing()
		{
			BannerData banner_data = SingletonBase<HomeStatics>.Instance.gachaGUideBannerData;
			if( banner_data != null )
			{
				m_banner.bannerData = banner_data;
			}else{

				//画像データがない場合は非表示。
				m_banner.gameObject.SetActive(false);
			}

			// Set on both paths, so preparation finishes in the same call.
			selfPrepared = true;
		}

		private IEnumerator routine_prepare()
		{
			BannerData banner_data = SingletonBase<HomeStatics>.Instance.gachaGUideBannerData;
			if( banner_data != null )
			{
				m_banner.bannerData = banner_data;
			}


			selfPrepared = true;
			yield break;
		}

	}
}
