/*
 * Drives the home-screen status bar: player name, level and experience gauge, CP and coin, sale
 * badges, stamina icons, the recovery timer, and buttons that open shops and the profile. A static
 * Instance is set in UiAwake and cleared in UiOnDestroy, and the static Reflect and Set methods do
 * nothing while it is null. Each frame, UiUpdate counts down the recovery time held in the shared
 * TelrorexComm.staminaData. When the countdown reaches zero, RequestStamina fetches fresh values
 * from the server and writes them back into that shared data. isUpdatingStamina stops a second
 * request from starting while one is in flight.
 */
using UnityEngine;
using System.Collections;
using Framework;
using UTASAction;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeStatus : UiWindow {

		//----------------------
		// type
		//----------------------

		[System.Serializable]
		public class player_t
		{
			public UILabel	m_nameLabel;
			public UILabel	m_levelLabel;
			public UISprite	m_expGauge;
			public Transform	m_lvupEfcGoalPos;
		}

		[System.Serializable]
		public class money_t
		{
			public UILabel	m_cpLabel;
			public UILabel	m_coinLabel;
		}

		[System.Serializable]
		public class stamina_t
		{
			public GameObject	m_iconPrefab;
			public Transform[]	m_iconPositions;
			public UILabel		m_recoveryTimeLabel;
			public UIButton		m_buyHeartButton;
		}

		[System.Serializable]
		public class shop_t
		{
			public GameObject	m_coinSaleObj;
			public GameObject	m_cpSaleObj;
			public GameObject	m_heartSaleObj;
		}

		//----------------------
		// member
		//----------------------

		public player_t		m_player;
		public money_t		m_money;
		public stamina_t	m_stamina;
		public Transform	m_buyGoldButton;
		public Transform	m_buyDiamondButton;
		public shop_t		m_shop;

		[SerializeField] [Header("- PersonalData")]
		private GameObject	m_personalDataPrefab;

		private GameObject[]	m_staminaIcons	=	null;
		private bool	isUpdatingStamina	=	false;

		private static HomeStatus _instance = null;

		/// <summary>
		/// 100 * 60 * 1000 = 6,000,000 ms, which is 100 minutes. Remaining times at or above this
		/// display as 99:59.
		/// </summary>
		private int recovery_time_limit_for_display = 100 * 60 * 1000;

		//----------------------
		// method
		//----------------------

		static public HomeStatus Instance
		{
			get{return _instance;}
			set
			{
				_instance	=	value;
			}
		}

		static public Transform lvupEfcGoalPos
		{
			get
			{
				return (Instance != null) ? Instance.m_player.m_lvupEfcGoalPos : null;
			}
		}

		protected override void UiAwake()
		{
			base.UiAwake();
			Instance = this;
			// Creates one hidden icon per configured position; set_stamina later turns on the
			// first N of them.
			m_staminaIcons = new GameObject[ m_stamina.m_iconPositions.Length ];
			for( int i = 0; i < m_stamina.m_iconPositions.Length; ++i )
			{
				GameObject obj = UiManager.Instance.Instantiate( m_stamina.m_iconPrefab, UiManager.TAG_DEFAULT, m_stamina.m_iconPositions[ i ] );
				obj.SetActive( false );
				m_staminaIcons[ i ] = obj;
			}
		}

		protected override void UiOnDestroy()
		{
			Instance = null;
		}
		
		// 準備開始
		protected override void onStartPreparing()
		{
			selfPrepared	=	true;
		}
		

		protected override void UiUpdate()
		{
			base.UiUpdate();

			if( TelrorexComm.Instance == null )
			{
				return;
			}

			// The countdown pauses while HomeManager's tutorialBuyHeart flag is set.
			if( TelrorexComm.staminaData != null
				&&
				!HomeManager.Instance.tutorialBuyHeart )
			{
                update_stamina(TelrorexComm.staminaData);
            }
        }

        /// <summary>
        /// スタミナ(心)数値のみ取得したい場合に使用
        /// (最大数+1 の場合は回復時間を表示する為)
        /// </summary>
        /// <param name="stamina"></param>
        public void UpdateStamina(int stamina)
        {
            // Updates only the icons; the recovery label is left as it was.
            set_stamina(stamina);
        }

		static public void ReflectParameters()
		{
			// Instance無いと動かない
			if( Instance != null )
			{
				Instance.reflect_parameters();
			}
			// ホーム画面のインスタンスがあるならそちらも書き換えてしまう
			TelrorexHome.ReflectParametersAtHome();
		}

		static public void ReflectStamina()
		{
			if( Instance != null )
			{
				Instance.reflect_stamina();
			}
		}
		static public void ReflectCoinTemporary( int in_coin )
		{
			if( Instance != null )
			{
				Instance.reflect_coin_temporary( in_coin );
			}
		}

		static public void SetLevel( int in_level, float in_fillAmount )
		{
			if( Instance != null )
			{
				Instance.set_level( in_level, in_fillAmount );
			}
		}

		/// <summary>
		/// Converts raw experience to a gauge fraction. For example, 30 of 120 gives 0.25, an exp
		/// above the need clamps to 1, and a need of 0 or less gives 0.
		/// </summary>
		static public void SetLevel( int in_level, int in_exp, int in_needExp )
		{
			float	fillAmount	=	0.0f;

			// 0除算回避
			if( in_needExp > 0 )
			{
				fillAmount	=	Mathf.Clamp01( (float)in_exp / (float)in_needExp );
			}
			SetLevel( in_level, fillAmount );
		}

		static public void SetButtonEnable( bool in_onoff, bool in_not_fade = false )
		{
			if( Instance != null )
			{
				Util.SetEnableButtons( Instance.gameObject, in_onoff, in_not_fade );
			}
		}

		static public void SetButtonBuyHeartEnable( bool in_onoff, bool in_not_fade = false )
		{
			if( Instance != null )	//見えなくすんな
			{
				// With in_not_fade, only the collider is toggled, which blocks taps while the
				// button keeps its current look. Otherwise UIButton.isEnabled handles the change.
				if( in_not_fade ){
					Instance.m_stamina.m_buyHeartButton.gameObject.GetComponent<Collider>().enabled  = in_onoff;
				}
				else{
					Instance.m_stamina.m_buyHeartButton.isEnabled = in_onoff;
				}
			}
		}
		
		//--------------------
		// ---　コールバック　---
		//--------------------
		
		//	ｺｲﾝ購入画面へ
		public void OnPush_ShopMoney()
		{
			ShopManager.OpenShop( HomeShopMoney.eShopType.CP, UiManager.ePanel.Middle, true );
		}
		
		//	スタミナ購入画面へ
		public void OnPush_ShopHeart()
		{
			ShopManager.OpenShop( HomeShopMoney.eShopType.STAMINA, UiManager.ePanel.Middle, true );
		}
		
		//	ｺｲﾝ購入画面へ
		public void OnPush_ShopCoin()
		{
			ShopManager.OpenShop( HomeShopMoney.eShopType.COIN, UiManager.ePanel.Middle, true );
		}
		
		//プロフィール開く
		public void OnPush_PersonalData()
		{
			HomeManager.PushUiReq( m_personalDataPrefab, Home.ePushUiAction.ClosePreviousWindow );
		}


        //-------------------
        // ---　内部処理　---
        //-------------------

        private void reflect_parameters()
		{
			UserData		userData	=	TelrorexComm.userData;
			NetworkData		networkData	=	TelrorexComm.networkData;
			
			// ユーザー名
			m_player.m_nameLabel.text = FontUtil.ReplaceUndrawable( m_player.m_nameLabel.trueTypeFont, userData.name, '?' );

			// レベルとゲージ
			SetLevel( userData.player_rank, userData.player_exp, userData.player_need_exp );
			
			// CP
			m_money.m_cpLabel.text = userData.cp.ToString( "#,0" );
			
			// 金
			m_money.m_coinLabel.text = userData.coin.ToString( "#,0" );

			// セール
			m_shop.m_coinSaleObj.SetActive( networkData.isCoinSale );
			m_shop.m_cpSaleObj  .SetActive( networkData.isCpSale   );
			m_shop.m_heartSaleObj.SetActive( networkData.isHeartSale );

			// Stamina is refreshed along with the other parameters.
			reflect_stamina();
		}

		private void reflect_stamina()
		{
			StaminaData stamina_data = TelrorexComm.staminaData;
			
			// 現在のスタミナ
			set_stamina( stamina_data.stamina );

			set_stamina_recovery_time( stamina_data );
		}
		
		private void reflect_coin_temporary( int in_coin )
		{
			m_money.m_coinLabel.text = in_coin.ToString( "#,0" );
		}

		
		private void set_level( int in_level, float in_fillAmount )
		{
			m_player.m_levelLabel.text = in_level.ToString();
			m_player.m_expGauge.fillAmount = in_fillAmount;
		}

		private void update_stamina(StaminaData in_stamina_data)
		{
			// Counts down only while stamina is below the recovery maximum. Unscaled time is used,
			// so time scale does not slow the timer. For example, a 0.016 s frame subtracts 16 ms
			// from the shared data.
			if (in_stamina_data.stamina < in_stamina_data.stamina_recovery_max)
			{
				in_stamina_data.recovery_rest_time -= (int)(Time.unscaledDeltaTime * 1000);
				// The icons here still show the old value; the new value arrives in the request
				// callback. If the request fails, the time stays at or below zero, so a later
				// frame starts another request.
				if (in_stamina_data.recovery_rest_time <= 0 && !isUpdatingStamina)
				{
					this.StartCoroutine(RequestStamina(false));
					set_stamina(in_stamina_data.stamina);
				}
				
				set_stamina_recovery_time( in_stamina_data );
			}
		}

		public IEnumerator RequestStamina(bool in_isShowIndicator)
		{
			isUpdatingStamina = true;
			// A fresh SimServerComm component is added for each request and destroyed once it
			// stops communicating.
			SimServerComm comm = this.gameObject.AddComponent<SimServerComm>();
			comm.showIndicator = in_isShowIndicator;
			comm.RequestComm(
				GameStaminaRequest.Create(),
				(bool success, ServerWebResponse response) =>
				{
					// On failure or a response of another type, the stamina data and display are
					// left unchanged.
					if( success )
					{	// 成功
						GameStaminaResponse game_stamina_response	=	response as GameStaminaResponse;
						
						// レスポンスチェック
						if( game_stamina_response != null )
						{
							TelrorexComm.staminaData.stamina						=	game_stamina_response.stamina.stamina;
							TelrorexComm.staminaData.recovery_rest_time			=	game_stamina_response.stamina.recovery_rest_time;
							TelrorexComm.staminaData.recovery_time_max			=	game_stamina_response.stamina.recovery_time_max;
							TelrorexComm.staminaData.stamina_recovery_max		=	game_stamina_response.stamina.stamina_recovery_max;
							
							
							set_stamina( TelrorexComm.staminaData.stamina );
							set_stamina_recovery_time( TelrorexComm.staminaData );
						}
					}
				});
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Destroy(comm);
			isUpdatingStamina = false;
		}

		// スタミナバー操作
		private void set_stamina( int in_stamina )
		{
			// アイコンを出す数算出
			int icon_num			=	Mathf.Clamp( in_stamina, 0, m_staminaIcons.Length );

			// 出す数表示
			for( int i = 0; i < icon_num; ++i )
			{
				m_staminaIcons[ i ].SetActive( true );
			}

			// 消す数表示
			for( int i = icon_num; i < m_staminaIcons.Length; ++i )
			{
				m_staminaIcons[ i ].SetActive( false );
			}
		}

		// 回復時間の表示
		private void set_stamina_recovery_time( StaminaData in_staminaData )
		{
			// 現在のスタミナが回復limitを超えていた場合、+記号付き数字として扱う。
			int	overflow = in_staminaData.stamina - in_staminaData.stamina_recovery_max;
			
			if( overflow > 0 )
			{
				m_stamina.m_recoveryTimeLabel.text = overflow.ToString( "+#,0" );
			}
			else
			{
				int		recovery_rest_time	=	in_staminaData.recovery_rest_time;	// 残り回復時間
				int		min;	// 分
				int		sec;	// 秒
				
				if( recovery_rest_time < recovery_time_limit_for_display )
				{
					// For example, 754,321 ms becomes 754 s, which splits into 12 min 34 s and
					// displays as "12:34".
					int		recovery_rest_sec	=	recovery_rest_time / 1000;
					
					// 変換
					min		=	recovery_rest_sec / 60;
					sec		=	recovery_rest_sec % 60;
				}
				else
				{	// 99:59は表示上限です
					min		=	99;
					sec		=	59;
				}
				
				
				m_stamina.m_recoveryTimeLabel.text = string.Format( "{0:00}:{1:00}", min, sec );
			}
		}

		private void set_button_enable( bool in_onoff, bool in_not_fade )
		{
		}
	}
}
