/*
 * Drives the item selection window shown before a puzzle. Each slot in m_itemDataArray, indexed by
 * GameDef.ePUZZLE_ITEM, shows either a ticket count or a coin price. Choosing a slot deducts its
 * price from a local coin balance, which is mirrored to HomeStatus without changing the stored
 * user coin. Chosen items collect in m_useItemList, with their puzzle item ids in m_buyItemList,
 * and OnPushStart hands both lists to RuleManager and TelrorexComm. Each choice is also saved in
 * PlayerPrefs, so toggle_item_with_history can reselect the same items later if the coins still
 * cover them.
 */
using Framework;
using Telrorex.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
	public class HomeSelectItemBase : UiWindow
	{
		/// <summary>
		/// Inspector widgets for one item slot, plus the server data last passed to Fill. The name,
		/// description, price and ticketNum getters read that data without a null check, so they
		/// are usable only after Fill; puzzleItemId returns 0 before it.
		/// </summary>
		[System.Serializable]
		public class item_data_t
		{
			public	UIToggle	m_toggle		= null;
			public	UILabel		m_number		= null;
			public	UISprite	m_tagPrice		= null;
			public	UISprite	m_saleIcon		= null;
			public	GameObject	m_cannotUseIcon	= null;

			private	PuzzleItemData m_puzzleItemData;

			/// <summary>
			/// Effective coin cost is zero while a free ticket is held, otherwise the listed price;
			/// with price 500, 2 tickets gives 0 and 0 tickets gives 500.
			/// </summary>
			public int		price { get { return m_puzzleItemData.have_free_ticket_num <= 0 ? m_puzzleItemData.price : 0; } }
			public int		ticketNum { get { return m_puzzleItemData.have_free_ticket_num; } }
			public int		puzzleItemId { get { return m_puzzleItemData != null ? m_puzzleItemData.puzzle_item_id : 0; } }
			public string	name { get { return m_puzzleItemData.name; } }
			public string	description { get { return m_puzzleItemData.description; } }

			public void Fill( PuzzleItemData in_puzzleItemData )
			{
				m_puzzleItemData = in_puzzleItemData;
				if( in_puzzleItemData.sale_flg == 1 ) m_saleIcon.gameObject.SetActive( true );
				else m_saleIcon.gameObject.SetActive( false );

				if( m_cannotUseIcon != null )
				{
					m_cannotUseIcon.SetActive( false );
				}
				// Ticket count takes precedence over price in the tag, matching the price getter.
				if( in_puzzleItemData.have_free_ticket_num > 0 )
				{
					m_tagPrice.spriteName = "ticket_item_icon";
					m_number.text = in_puzzleItemData.have_free_ticket_num.ToString("#,0");
				}
				else
				{
					m_tagPrice.spriteName = "money_icon";
					m_number.text = in_puzzleItemData.price.ToString("#,0");
					if( in_puzzleItemData.sale_flg == 1 ) m_number.color = Color.yellow;
				}
			}
		}
		[UnityEngine.Header("- HomeSelectItemBase")]
		[SerializeField] private	UILabel					m_itemName			= null;
		[SerializeField] private	UILabel					m_itemExplanation	= null;
		/// <summary>
		/// Indexed by the integer value of GameDef.ePUZZLE_ITEM, which get_item_data, fill and
		/// update_use_item all rely on; the attribute labels inspector entries with the enum names.
		/// </summary>
		[SerializeField]
		[ArrayEnumLabel( typeof(GameDef.ePUZZLE_ITEM) )]
		private	item_data_t[]			m_itemDataArray		= null;

		[Space(8)]
		[SerializeField]		private	HomeCommon.PieceSprite	m_leaderPiece		= null;
		[SerializeField]		private	HomeCommon.PieceSprite	m_startPiece		= null;

		[Space(8)]
		[SerializeField]	protected	Transform	m_boostCastIconRoot		= null;
							/// <summary>
							/// Working balance after paying for the currently chosen items; -1
							/// until set_coin_amount or CoinOwn assigns it.
							/// </summary>
							private	int						m_coinOwn			= -1;
							/// <summary>
							/// Set by OnPushStart so that UiOnDestroy keeps the values from
							/// SetHirobaParameter when a puzzle is starting.
							/// </summary>
							private	bool					m_startPushed		= false;
							/// <summary>
							/// Kept in step with m_buyItemList: an item enum and its puzzleItemId
							/// are added and removed together.
							/// </summary>
							private	List<GameDef.ePUZZLE_ITEM>	m_useItemList	= new List<GameDef.ePUZZLE_ITEM>();
							private	List<int>				m_buyItemList		= new List<int>();
							/// <summary>
							/// Every assignment also pushes the value to
							/// HomeStatus.ReflectCoinTemporary, so the displayed coins follow each
							/// choice.
							/// </summary>
							public		int						CoinOwn	{ get { return m_coinOwn; }
			set	{ m_coinOwn = value; HomeStatus.ReflectCoinTemporary( m_coinOwn ); } }
		protected override void UiAwake()
		{
			base.UiAwake ();
			m_leaderPiece.SetLeader();
			m_startPiece.SetLeader();
			set_item_text_empty();
			// Boost cast icons are created only when hirobaID is not positive and the play mode is
			// Event.
			if( HomeStatics.Instance.hirobaID <= 0 )
			{
				if( HomeManager.playMode == Home.ePlayMode.Event )
				{
					HomeContainer.CreateBoostCastIcon( m_boostCastIconRoot );
				}
			}
		}

		protected override void UiOnDestroy()
		{
			// Puts the displayed coins back to the stored user coin, dropping the temporary
			// deduction.
			HomeStatus.ReflectCoinTemporary( TelrorexComm.userData.coin );
			// Clearing on exit without starting means the next window reads hirobaID as 0.
			if( m_startPushed == false && HomeStatics.Instance != null ) // UiHomeSceneManager が消えてタイトルに戻っていったときは、HomeStatics.Instance は null になる
			{
				HomeStatics.Instance.SetHirobaParameter( 0, 0 );		// 必ずクリアするように
			}
		}

		/// <summary>
		/// Toggle callbacks, one per item; each reads UIToggle.current, so it must be invoked from
		/// that toggle's change event.
		/// </summary>
		public void	SetItemText_TimePlus()		{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.TIME_PLUS ); }
		public void	SetItemText_PieceMinus()	{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.PIECE_MINUS ); }
		public void	SetItemText_SPMatch()		{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.SP_MATCH ); }
		public void	SetItemText_ScoreUp()		{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.SCORE_UP ); }
		public void	SetItemText_ExpUp()			{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.EXP_UP ); }
		public void	SetItemText_CoinUp()		{ update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM.COIN_UP ); }

		/// <summary>
		/// m_buyItemList is handed over as the same list object, not a copy, before the Puzzle
		/// button request is sent.
		/// </summary>
		public void OnPushStart()
		{
			RuleManager.Instance.m_useItemArray = m_useItemList.ToArray();
			TelrorexComm.Instance.buyItemIdList = m_buyItemList;
			HomeManager.PushButtonIDReq( Home.eButtonID.Puzzle );
			m_startPushed = true;
		}

		/// <summary>
		/// Switches every button and item toggle collider on or off. When re-enabling with a
		/// nonzero hirobaID, COIN_UP and EXP_UP are locked again and their toggles unchecked.
		/// </summary>
		protected virtual void SetEnableButtonAll( bool in_enable )
		{
			Util.SetEnableButtons( this.gameObject, in_enable, true );
			HomeStatus.SetButtonEnable( in_enable, true );
			foreach( UIToggle item_toggle in this.GetComponentsInChildren<UIToggle>() )
			{
				activate_toggle( item_toggle, in_enable );
			}
			if( in_enable == true && HomeStatics.Instance.hirobaID != 0 )
			{
				disable_item_usage( GameDef.ePUZZLE_ITEM.COIN_UP );
				disable_item_usage( GameDef.ePUZZLE_ITEM.EXP_UP );
			}
		}
		/// <summary>
		/// Each entry goes to the slot at its base_puzzle_item_id; ids at or beyond the array
		/// length are ignored.
		/// </summary>
		protected void	fill( PuzzleItemData[] in_puzzle_item_data_array )
		{
			foreach( var puzzleItemData in in_puzzle_item_data_array )
			{
				if( puzzleItemData.base_puzzle_item_id < m_itemDataArray.Length )
				{
					var itemData = m_itemDataArray[puzzleItemData.base_puzzle_item_id];
					itemData.Fill( puzzleItemData );
				}
			}
		}

		protected item_data_t	get_item_data( GameDef.ePUZZLE_ITEM in_puzzleItem )
		{
			// No bounds check, so an enum value outside the array throws.
			return m_itemDataArray[(int)in_puzzleItem];
		}

		/// <summary>
		/// Reselects items recorded in PlayerPrefs, adding up coin prices in enum order. As soon as
		/// the running total exceeds CoinOwn, every pick is dropped and the history is wiped. For
		/// example, CoinOwn 800 with remembered items priced 300 and 600 gives a total of 900,
		/// which is over 800, so nothing is reselected.
		/// </summary>
		protected	void	toggle_item_with_history()
		{
			List<GameDef.ePUZZLE_ITEM> gotItems = new List<GameDef.ePUZZLE_ITEM>();
			{
				int payPrice = 0;
				// Starts at 1, so enum value 0 is never reselected.
				for( int i = 1; i < System.Enum.GetNames( typeof(GameDef.ePUZZLE_ITEM) ).Length; ++i )
				{
					if( i >= m_itemDataArray.Length )	break;

					GameDef.ePUZZLE_ITEM itemEnum = (GameDef.ePUZZLE_ITEM)i;
					if( HomeStatics.Instance.hirobaID != 0 && (itemEnum == GameDef.ePUZZLE_ITEM.COIN_UP || itemEnum == GameDef.ePUZZLE_ITEM.EXP_UP) ) continue;
					if( check_item_is_buy_before( itemEnum ) )
					{
						if( m_itemDataArray[i].ticketNum <= 0 )
						{
							payPrice += m_itemDataArray[i].price;
						}
						if( CoinOwn < payPrice )
						{
							gotItems.Clear();
							resetHistory();
							break;
						}
						gotItems.Add( itemEnum );
					}
				}
			}
			// Toggles are set only after the whole set has proved affordable; update_use_item then
			// deducts each price.
			for( int i = 0; i < gotItems.Count; ++i )
			{
				m_itemDataArray[(int)gotItems[i]].m_toggle.value = true;
				update_use_item( gotItems[i], true );
			}
		}

		protected	void	update_item_trigger_with_toggle( GameDef.ePUZZLE_ITEM in_puzzle_item )
		{
			update_use_item( in_puzzle_item, UIToggle.current.value );
		}

		/// <summary>
		/// Choosing an item not yet listed does one of two things. If m_coinOwn is below the price,
		/// it cancels the toggle and opens the coin shop. Otherwise it records the item in both
		/// lists and in PlayerPrefs and deducts its coins. Choosing an item that is already listed
		/// only refreshes the text. Unchoosing reverses the bookkeeping and refunds the coins.
		/// </summary>
		private void	update_use_item( GameDef.ePUZZLE_ITEM in_puzzle_item, bool in_isUseItem )
		{
			var itemData = m_itemDataArray[(int)in_puzzle_item];
			int buy_puzzle_item = itemData.puzzleItemId;
			int index = m_useItemList.FindIndex( (GameDef.ePUZZLE_ITEM item) => { return ( item == in_puzzle_item ); } );
			int buyIndex = m_buyItemList.FindIndex( (int item) => { return ( item == buy_puzzle_item ); } );
			if( in_isUseItem == true )
			{
				m_itemName.text = itemData.name;
				m_itemExplanation.text = itemData.description;
				if( index < 0 )
				{
					// コインが足りないのでトグルをキャンセルし、足りない旨を表示
					if( m_coinOwn < itemData.price )
					{
						UIToggle.current.Set( false );
						StartCoroutine( lacking_coin() );
					}
					else
					{
						m_useItemList.Add( in_puzzle_item );
						m_buyItemList.Add( buy_puzzle_item );
						set_item_buy_history( in_puzzle_item, true );
						process_coin_change_after_choose( in_puzzle_item, true );
					}
				}
			}
			else
			{
				if( index >= 0 )
				{
					m_useItemList.RemoveAt( index );
					m_buyItemList.RemoveAt( buyIndex );
					set_item_buy_history( in_puzzle_item, false );
					process_coin_change_after_choose( in_puzzle_item, false );
				}
				set_item_text_empty();
			}
		}

		private void	set_item_text_empty()
		{
			m_itemName.text = LocalizationManager.Get( "SELECT_ITEM_EMPTY_ITEM_NAME" );
			m_itemExplanation.text = LocalizationManager.Get( "SELECT_ITEM_EMPTY_ITEM_EXPLANATION" );
		}

		/// <summary>
		/// Ticket items never move the balance. With price 500 and no ticket, choosing takes
		/// CoinOwn from 1200 to 700, and unchoosing brings it back to 1200.
		/// </summary>
		private void	process_coin_change_after_choose( GameDef.ePUZZLE_ITEM in_puzzle_item, bool in_itemChoose )
		{
			int index = (int)in_puzzle_item;
			if( m_itemDataArray[index].ticketNum <= 0 )
			{
				if( in_itemChoose == true ) CoinOwn -= m_itemDataArray[index].price;
				else CoinOwn += m_itemDataArray[index].price;
			}
		}

		protected void	set_coin_amount()
		{
			CoinOwn = TelrorexComm.userData.coin;
		}

		private bool	check_item_is_buy_before( GameDef.ePUZZLE_ITEM in_puzzle_item )
		{
			// History is one PlayerPrefs int per item, keyed by the enum's integer value; 1 means
			// chosen last time, and a missing key reads as 0.
			string keyStr = "KEY_ITEM_IS_BUY" + ( (int)in_puzzle_item ).ToString();
			return ( PlayerPrefs.GetInt( keyStr ) == 1 ) ? true : false;
		}

		private void	set_item_buy_history( GameDef.ePUZZLE_ITEM in_puzzle_item, bool isItemBuy )
		{
			string keyStr = "KEY_ITEM_IS_BUY" + ( (int)in_puzzle_item ).ToString();
			PlayerPrefs.SetInt( keyStr, isItemBuy ? 1 : 0 );
		}

		/// <summary>
		/// Clears keys 0 through the enum name count minus one.
		/// </summary>
		protected void	resetHistory()
		{
			for( int i = 0; i < System.Enum.GetNames( typeof(GameDef.ePUZZLE_ITEM) ).Length; ++i )
			{
				string keyStr = "KEY_ITEM_IS_BUY" + i.ToString();
				PlayerPrefs.SetInt( keyStr, 0 );
			}
		}

		/// <summary>
		/// Disabling only the collider blocks taps but leaves the toggle visible and its value
		/// unchanged.
		/// </summary>
		private void	activate_toggle( UIToggle in_toggle, bool in_active )
		{
			Collider col = in_toggle.GetComponent<Collider>();
			if( col != null )
			{
				col.enabled = in_active;
			}
		}

		/// <summary>
		/// Unchecks the toggle whether enabling or disabling, and shows the cannot-use icon only
		/// when disabled.
		/// </summary>
		protected void	enable_item_usage( GameDef.ePUZZLE_ITEM in_puzzleItem, bool in_onoff)
		{
			var itemData	= get_item_data( in_puzzleItem );
			var toggle		= itemData.m_toggle;
			activate_toggle( toggle, in_onoff);
			toggle.value	= false;
			if( itemData.m_cannotUseIcon != null )
			{
				itemData.m_cannotUseIcon.SetActive( !in_onoff );
			}
		}

		private void	disable_item_usage( GameDef.ePUZZLE_ITEM in_puzzleItem )
		{
			enable_item_usage( in_puzzleItem, false );
		}

		/// <summary>
		/// When the stored coin changes while the shop is open, the amount already spent on chosen
		/// items stays deducted from the new total. For example, stored 1000 and CoinOwn 700 (300
		/// chosen); buying 500 makes stored 1500 and CoinOwn 1200.
		/// </summary>
		private IEnumerator	lacking_coin()
		{
			int coin_reserve = TelrorexComm.userData.coin;
			yield return StartCoroutine(ShopManager.Instance.OpenLackMoneyProcess( HomeShopMoney.eShopType.COIN, UiManager.ePanel.Middle ));
			while( ShopManager.IsShopActive() == true ) { yield return null; }
			if( coin_reserve != TelrorexComm.userData.coin )
			{
				int using_coin = coin_reserve - CoinOwn;
				CoinOwn = TelrorexComm.userData.coin - using_coin;
			}
		}
	}
}
