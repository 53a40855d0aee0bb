/*
 * Drives one gacha entry on the home gacha screen. Assigning Data picks the sprites, titles,
 * balloon and daily-free remaining-count display from the gacha type; SetPrice fills each of the
 * two purchase buttons; SetGachaEnable and EraseGachaSecond adjust which buttons can be used.
 * Presses are wired in Awake and routed through callBackOnClick, which stores this item's id and
 * button kind on the HomeGachaSelector singleton before raising onGachaRequestButtonClicked with
 * the price cached for that button. The gold reset button raises onGoldGachaResetButtonClicked and
 * stays disabled unless the handler reports failure.
 */
using UnityEngine;
using System;
using Framework;
using Framework.Generic;

namespace Telrorex
{
    /// <summary>
    /// ホーム画面のギャチャ画面のリストアイテム（ギャチャボタン）.
    /// </summary>
    public class HomeGachaListItem : MonoBehaviour
    {
        // Fields ------------------------------------------------

        public delegate void OnClickListItem(HomeGachaListItem item);
        /// <summary>
        /// Handlers set by the owner; each is checked for null before it is raised, so leaving one
        /// unset makes that button do nothing.
        /// </summary>
        public OnClickListItem					onShowListButtonClicked = null;
		public HomeGachaSelector.OnGachaRequest	onGachaRequestButtonClicked = null;
		public HomeGachaSelector.OnGoldGachaReset	onGoldGachaResetButtonClicked = null;

        [SerializeField][Header("- Base")]
        private UITexture	_base = null;
        [SerializeField]
        private UISprite	_gacha_bg = null;
        [SerializeField]
        private UISprite	_title_base = null;

        [SerializeField]
        private UILabel	_title1 = null;

        [SerializeField]
        private UILabel	_title2 = null;

        public enum eButtonKind : int
        {
            BtnFirst,
            BtnSecond,
        }

        /// <summary>
        /// Indexed by eButtonKind, so slot 0 is the first button and slot 1 the second; Awake and
        /// the other methods assume both slots exist.
        /// </summary>
        [SerializeField][ArrayEnumLabel(typeof(eButtonKind))]
        private UIButton[] _money_buttons;

        [SerializeField][ArrayEnumLabel(typeof(eButtonKind))]
        private UILabel[] _money_times;

        [SerializeField][ArrayEnumLabel(typeof(eButtonKind))]
        private UILabel[] _money_labels;

        [SerializeField][ArrayEnumLabel(typeof(eButtonKind))]
        private UISprite[] _money_icons;

        [SerializeField][ArrayEnumLabel(typeof(eButtonKind))]
        private GameObject[] _book_objects;

        [SerializeField][Header("- Hide 2nd Button")]
        private GameObject _money_btn_2nd_root = null;
        [SerializeField]
        private Transform _money_btn_1st_trns = null;

        [SerializeField][Header("- Cannot Gacha")]
        private UILabel	_cannot_2nd_gacha_label = null;
        [SerializeField]
        private GameObject	_2nd_gacha_money_obj = null;
        [SerializeField]
        private GameObject	_cannot_gacha_obj = null;

        [SerializeField][Header("- Baloon")]
        private GameObject	_baloon_obj = null;
        [SerializeField]
        private UISprite	_baloon_chara = null;
        [SerializeField]
        private	UILabel		_baloon_label = null;

        [SerializeField][Header("- Gold Gacha")]
        private GameObject _number_gold_gacha_root	= null;
        [SerializeField]
        private UILabel _gold_gacha_count_down		= null;
        [SerializeField]
        private GameObject _gold_gacha_reset_button_root	= null;
        [SerializeField]
        private UIButton _gold_gacha_reset_button	= null;

        /// <summary>
        /// One cached price per eButtonKind value (two slots), filled by SetPrice and read back
        /// when a button is pressed.
        /// </summary>
        private Network.GachaPrice[] _price = new Network.GachaPrice[System.Enum.GetValues(typeof(HomeGachaListItem.eButtonKind)).Length];

        private float     _count_down_start = 0.0f;
        const int INVALID_ID = Int32.MaxValue;


        // Properties ------------------------------------------------
		public Network.GachaData	Data
		{
			get
			{
				return _data;
			}

			set
			{
				_data = value;

				// caution: ゴールドガチャのみに対応
				if (_data.gacha_type == (int)Network.GameDef.eGACHA_TYPE.DAILY_FREE && _data.limit_count > 0) {
                    // This block runs only for daily-free gachas with a positive limit. Example:
                    // limit 3 and used 1 shows "2/3" and keeps the buy button; used 5 clamps the
                    // remaining count to 0, shows "0/3" and swaps the buy button for the reset
                    // button.
                    _number_gold_gacha_root.SetActive(true);
                    int remaining_count = (_data.limit_count - _data.number_count);
                    remaining_count = remaining_count >= 0 ? remaining_count : 0;
                    _gold_gacha_count_down.text = string.Format("{0}/{1}",remaining_count, _data.limit_count);

                    // Once the used count reaches the limit, the reset button takes the place of
                    // the first purchase button.
                    if (_data.number_count < _data.limit_count) {
                        _gold_gacha_reset_button_root.SetActive(false);
                        _money_btn_1st_trns.gameObject.SetActive(true);
                    } else {
                        _gold_gacha_reset_button_root.SetActive(true);
                        _money_btn_1st_trns.gameObject.SetActive(false);
                    }

                    // Any price with a free ticket undoes that swap and brings the purchase button
                    // back, whatever the used count is.
                    for (int i=0; i<_data.price.Length; i++) {
                        var price = _data.price[i];
                        if (price.have_free_ticket_num > 0) {   // ゴールドガチャチケットがあるため
                            _gold_gacha_reset_button_root.SetActive(false);
                            _money_btn_1st_trns.gameObject.SetActive(true);
                            break;
                        }
                    }
				}


                // description
                if (_data.disp_image_id == 0) {
                    // A disp_image_id of 0 hides the balloon; any other id shows the info text
                    // with the middle icon looked up by that id.
                    _baloon_obj.SetActive(false);
                } else {
                    _baloon_obj.SetActive(true);
                    _baloon_label.text = _data.info;
                    Pair<UIAtlas, string> sprite_data = CommonContainer.FindMiddleIconSpriteData( _data.disp_image_id );
                    _baloon_chara.atlas 	= sprite_data.first;
                    _baloon_chara.spriteName = sprite_data.second;
                }


				// More than one price selects the second book object, otherwise the first; the
				// chosen one's UISprite is restyled per gacha type below.
				GameObject	book_obj = null;
				if ( _data.price.Length > 1 ) {
					_book_objects[0].SetActive( false );
					book_obj = _book_objects[1];
					book_obj.SetActive( true );
				} else {
					_book_objects[1].SetActive( false );
					book_obj = _book_objects[0];
					book_obj.SetActive( true );
				}
				UISprite	book_sprite	= book_obj.GetComponent<UISprite>();


				// Title2 defaults to the audition text and only the daily-free case replaces it.
				Title2			= LocalizationManager.Get("GACHA_SELECT_AUDITION");

				// Types outside these cases leave the background, title and book sprites as they
				// were.
				switch((Network.GameDef.eGACHA_TYPE)_data.gacha_type)
				{
				case Network.GameDef.eGACHA_TYPE.NORMAL:
					_gacha_bg.spriteName = "gacha_normal_base";
					_title_base.spriteName = "gacha_normal_pic";
					book_sprite.spriteName = "gacha_normal_book";
					Title1			= LocalizationManager.Get("GACHA_SELECT_NORMAL");
					break;

				case Network.GameDef.eGACHA_TYPE.PREMIUM:
					_gacha_bg.spriteName = "gacha_premium_base";
					_title_base.spriteName = "gacha_premium_pic";
					book_sprite.spriteName = "gacha_premium_book";
					Title1			= LocalizationManager.Get("GACHA_SELECT_PREMIUM");
					break;

				case Network.GameDef.eGACHA_TYPE.EVENT:
					_gacha_bg.spriteName = "gacha_premium_base";
					_title_base.spriteName = "gacha_event_pic";
					book_sprite.spriteName = "gacha_event_book";
					Title1			= LocalizationManager.Get("GACHA_SELECT_EVENT");
					break;

				case Network.GameDef.eGACHA_TYPE.DAILY_FREE:
					_gacha_bg.spriteName = "gacha_normal_base";
					_title_base.spriteName = "gacha_gold_pic";
					book_sprite.spriteName = "gacha_gold_book";
					Title1			= LocalizationManager.Get("GACHA_SELECT_GOLD_TXT");
					Title2			= LocalizationManager.Get("GACHA_SELECT_GACHA");
					break;

				case Network.GameDef.eGACHA_TYPE.PREMIUMX5:
					_gacha_bg.spriteName = "gacha_premium_x5_base";
					_title_base.spriteName = "gacha_premium_pic";
					book_sprite.spriteName = "gacha_premium_x5_book";
					Title1			= LocalizationManager.Get("GACHA_SELECT_SUPER_PREMIUM");
					break;

                default:
					break;
				}
			}
		}

		/// <summary>
		/// Write-only setters that pass text straight to the labels.
		/// </summary>
		public string		Title1
		{
			set {
				_title1.text = value;
			}
		}

		public string		Title2
		{
			set {
				_title2.text = value;
			}
		}

		


		// Methods ------------------------------------------------
		
		void Awake()
		{
			// NGUI EventDelegate binds by method name, so renaming CallBackOnClickFirst,
			// CallBackOnClickSecond or OnGoldGachaResetButtonClicked breaks these bindings.
			_money_buttons[0].onClick.Add(new EventDelegate(this, "CallBackOnClickFirst"));
			_money_buttons[1].onClick.Add(new EventDelegate(this, "CallBackOnClickSecond"));
            _gold_gacha_reset_button.onClick.Add(new EventDelegate(this, "OnGoldGachaResetButtonClicked"));
        }



		/// <summary>
		/// Caches the price for one button and fills its labels and icon. It reads Data.gacha_type,
		/// so Data must be assigned first. A positive free-ticket count shows that count with the
		/// ticket icon for the gacha type; otherwise the CP price is shown if above 0, else the
		/// coin price, e.g. price_cp 0 and price_coin 1500 shows "1,500" with the coin icon.
		/// </summary>
		public void	SetPrice( eButtonKind e_kind, Network.GachaPrice in_price )
		{
			int	i = ( int )e_kind;
			_price[i] = in_price;

			_money_times[i].text = string.Format( Localization.Get("GACHA_SELECT_TIMES"), in_price.count );
			if ( 0 < in_price.have_free_ticket_num ) {
				_money_labels[i].text = in_price.have_free_ticket_num.ToString("#,0");
				int item_id;
				switch (( Network.GameDef.eGACHA_TYPE )(Data.gacha_type)) {
					// Unknown types fall through to the normal ticket.
					default:
					case Network.GameDef.eGACHA_TYPE.NORMAL:			item_id = Network.ItemDef.NORMAL_GACHA_TICKET;	break;
					case Network.GameDef.eGACHA_TYPE.PREMIUM:			item_id = Network.ItemDef.PREMIUM_GACHA_TICKET;	break;
					case Network.GameDef.eGACHA_TYPE.EVENT:				item_id = Network.ItemDef.EVENT_GACHA_TICKET;	break;
					case Network.GameDef.eGACHA_TYPE.DAILY_FREE:		item_id = Network.ItemDef.GOLD_GACHA_TICKET;	break;
					case Network.GameDef.eGACHA_TYPE.PREMIUMX5:			item_id = Network.ItemDef.SUPER_PREMIUM_GACHA_TICKET;	break;
				}
				_money_icons[i].spriteName = HomeStatics.PrizeNameToSpriteName( Network.GameDef.ePRIZE_TYPE.ITEM, item_id );
			} else {
				_money_labels[i].text = (in_price.price_cp > 0 ? in_price.price_cp : in_price.price_coin).ToString("#,0");
				Network.GameDef.ePRIZE_TYPE	type = (in_price.price_cp > 0 ? Network.GameDef.ePRIZE_TYPE.CP : Network.GameDef.ePRIZE_TYPE.COIN);
					_money_icons[i].spriteName = HomeStatics.PrizeNameToSpriteName( type, 0 );
			}
		}



		/// <summary>
		/// For BtnFirst, enable 0 shows the cannot-gacha overlay and disables both purchase
		/// buttons; a nonzero value only hides the overlay and leaves button states as they are.
		/// For BtnSecond, enable 0 swaps the second price for the cannot label and disables that
		/// button; nonzero swaps them back without touching isEnabled.
		/// </summary>
		public		void	SetGachaEnable( eButtonKind e_kind, int enable )
		{
			if ( e_kind == eButtonKind.BtnFirst ) {
				_cannot_gacha_obj.SetActive( enable == 0 );
				if ( enable == 0 ) {
					foreach ( UIButton button in _money_buttons ) {
						button.isEnabled = false;
					}
				}
			} else if ( e_kind == eButtonKind.BtnSecond ) {
				if ( enable == 0 ) {
					_cannot_2nd_gacha_label.gameObject.SetActive( true );
					_2nd_gacha_money_obj.SetActive( false );
					_money_buttons[(int)e_kind].isEnabled = false;
				} else {
					_cannot_2nd_gacha_label.gameObject.SetActive( false );
					_2nd_gacha_money_obj.SetActive( true );
				}
			}
		}



        //  UI callback:

        public void OnShowListButtonClicked()
        {
            if (onShowListButtonClicked != null) {
                onShowListButtonClicked(this);
            }
        }


		public	void	CallBackOnClickFirst()
		{
			callBackOnClick( eButtonKind.BtnFirst );
		}
		public	void	CallBackOnClickSecond()
		{
			callBackOnClick( eButtonKind.BtnSecond );
		}



		public void EraseGachaSecond()
		{
			// Hides the second button and moves the first to local x 60.
			_money_btn_2nd_root.SetActive(false);
			Vector3 vec = _money_btn_1st_trns.localPosition;
			vec.x = 60.0f;
			_money_btn_1st_trns.localPosition = vec;
		}


		/// <summary>
		/// Storing the id and kind on the selector first lets the request handler read which entry
		/// and button were used; the price comes from the slot SetPrice filled for that kind.
		/// </summary>
		public	void	callBackOnClick( eButtonKind in_button_kind )
		{
			// callback
            HomeGachaSelector.Instance.m_curGachaListItemId = m_itemId;
            HomeGachaSelector.Instance.m_curGachaListItemKind = in_button_kind;

            Network.GachaPrice price = _price[(int)in_button_kind];



            if (onGachaRequestButtonClicked != null) {
                onGachaRequestButtonClicked(
                    (Network.GameDef.eGACHA_TYPE)_data.gacha_type,
                    price);
            }
        }



		private Network.GachaData	_data;
        /// <summary>
        /// Copied to HomeGachaSelector.m_curGachaListItemId on each purchase press; assigned by the
        /// owner.
        /// </summary>
        public	int		m_itemId;

		/// ゴールドガチャリセット
		public	void	OnGoldGachaResetButtonClicked()
		{
			// Reset always sends the first button's cached price with a single pull (loop 1),
			// along with the reset cost, message and next-free timing from Data.reset.
			Network.GachaPrice	price = _price[0];
			int	loop = 1;

			if ( onGoldGachaResetButtonClicked != null ) {

				if ( _gold_gacha_reset_button != null ) {
					_gold_gacha_reset_button.isEnabled = false;	// 連続呼び出し禁止
				}

	            // The callback re-enables the reset button only when in_success is false; on
	            // success the button stays disabled.
	            onGoldGachaResetButtonClicked( (Network.GameDef.eGACHA_TYPE)_data.gacha_type, (Network.GameDef.ePRIZE_TYPE)_data.reset.prize_type, price.gacha_id, loop, _data.reset.prize_num, _data.reset.prize_id, _data.reset.msg, _data.reset.next_free_seconds, _data.reset.next_free_seconds_time_got, new Action<bool>( (in_success) => {
					if ( !in_success ) {
						if ( _gold_gacha_reset_button != null ) {
							_gold_gacha_reset_button.isEnabled = true;	// 失敗なら連続呼び出し可能に戻す
						}
					}
				}));
			}
		}
    }
}
