/*
 * Drives one row of the money shop. The product lives in an integrated_data record, filled from
 * either a real-money product or a CP-priced prize, and the row's labels and icons show it. Awake
 * creates the record, so SetIntegratedData and UpdatePrice must be called after Awake. Start then
 * reads the record once to draw the row. UpdatePrice parses a store price string into the record
 * and the cost label, and OnPushExchange hands the record back to the parent HomeShopMoney.
 */
using System.Collections;
using UnityEngine;
using Telrorex.Network;

namespace Telrorex {
	public class HomeShopMoneyItem : MonoBehaviour {

		/// <summary>
		/// Both sources share one shape. price is a store price when use_real_money is true and a
		/// CP cost otherwise, and bonus_amount is the bonus share already counted in item_amount.
		/// </summary>
		public class integrated_data
		{
			public string			product_id;
			public int				platform_id;
			public int				store;
			public int				prize_id;
			public double			price;
			public int				item_amount;
			public int				bonus_percent;
			public int				bonus_amount;
			public GameDef.ePRIZE_TYPE	prize_type;
			public bool				is_sale;
			public string			sales_msg;
			public string			currency;
			public bool				use_real_money;
		};

		public	HomeShopMoney		m_parent;

		public	UILabel				m_labelProduct;
		public	UILabel				m_labelCost;
		public	UILabel				m_labelBonus;
		public	UISprite			m_productIcon;
		public	UITexture			m_productBanner;
		public	GameObject			m_diaIconObj;
		public	GameObject			m_moneyIconObj;
		public	GameObject			m_bonusObj;
		public	GameObject			m_saleObj;
		public	GameObject			m_buttonObj;

		public	integrated_data		m_integratedData;
		
		[HeaderAttribute("-Product Icon")]
		[SerializeField] private string[] 	m_diamondIconName;
		[SerializeField] private string[] 	m_lifeIconName;
		[SerializeField] private string[] 	m_moneyIconName;
	
		void Awake()
		{
			m_integratedData = new integrated_data();
		}

		void Start()
		{
			m_labelProduct.text = m_integratedData.item_amount.ToString();
			m_labelCost.text    = m_integratedData.price.ToString();

			bool isBonus = false;

			// Stamina rows show a percentage bonus. Every other shop type shows base and bonus
			// counts: item_amount 120 with bonus_amount 20 is formatted as 100 and 20.
			if( m_parent.m_shop_type == HomeShopMoney.eShopType.STAMINA ) {
				if( m_integratedData.bonus_percent > 0 ) {
					m_labelBonus.text = string.Format( Localization.Get("SHOP_ITEM_BONUS_PERCENT"), m_integratedData.bonus_percent );
					isBonus = true;
				}

				// チュートリアル時の特別仕様
				if (Framework.SingletonBase<Telrorex.HomeManager>.Instance != null &&
					Framework.SingletonBase<Telrorex.HomeManager>.Instance.tutorialPurchaseGacha &&
					!m_integratedData.use_real_money) {
					// Buttons under the parent are switched by Util.SetEnableButtons, then this
					// row's own collider is enabled again so it stays pressable during the
					// tutorial purchase step. Only rows not paid with real money take this path.
					Util.SetEnableButtons(m_parent.gameObject, false, true);
					m_buttonObj.GetComponent<Collider>().enabled = true;
					GameObject arrow = Framework.SingletonBase<Telrorex.HomeManager>.Instance.arrorObj;
					if (arrow != null) {
						arrow.SetActive(true);
						// Moves the tutorial arrow onto the cost label and tilts it 35 degrees
						// around Z.
						arrow.transform.position = m_labelCost.transform.position;
						arrow.transform.rotation = Quaternion.Euler(0f, 0f, 35f);
					}
				}
			}
			else {
				if( m_integratedData.bonus_amount > 0 ) {
					m_labelBonus.text = string.Format( Localization.Get("SHOP_ITEM_BONUS_AMOUNT"), m_integratedData.item_amount - m_integratedData.bonus_amount, m_integratedData.bonus_amount  );
					isBonus = true;
				}
			}

			m_bonusObj.SetActive(isBonus);

			// Real-money rows show the currency icon, whose label UpdatePrice fills; CP-priced
			// rows show the diamond icon.
			if (m_integratedData.use_real_money) {
				m_diaIconObj.SetActive(false);
				m_moneyIconObj.SetActive(true);
			} else {
				m_diaIconObj.SetActive(true);
				m_moneyIconObj.SetActive(false);
			}
			
			if( m_integratedData.is_sale ) {
				m_saleObj.SetActive(true);
				m_labelProduct.color = Color.red;
			}
			else {
				m_saleObj.SetActive(false);
			}

		}
		

		/// <summary>
		/// The currency is guessed from price only when currency is null or empty. A supplied
		/// currency is kept, and only digits, dots and commas are taken from price.
		/// </summary>
		public void UpdatePrice( string price, string currency ) {
			// Step 1. Get currency symbol, and remove from price
			if( string.IsNullOrEmpty(currency) ) {
				int splitter = price.IndexOf(' ');
				// A space separates the symbol from the amount, on either side. For example,
				// "120 JPY" gives price "120" and currency "JPY".
				if( splitter >= 0 ) {	// round currency-symbol
					if( char.IsDigit(price[0]) || price[0] == '.' ) {
						currency = price.Substring(splitter + 1);
						price = price.Substring(0, splitter);
					}
					else {
						currency = price.Substring(0, splitter);
						price = price.Substring(splitter + 1);
					}
				}
				else {	// unround currency-symbol
					// Without a space, leading characters that are neither digits nor dots become
					// the symbol: "$1.99" gives currency "$" and price "1.99". If no digit or dot
					// appears, price stays whole and every character goes into currency.
					int index = 0;
					int len   = price.Length;
					while(index < len) {
						char ch = price[index];
						if (ch != '.' && !char.IsDigit(ch)) currency += ch;
						else {
							price = price.Substring(index);
							break;
						}
						++index;
					}
				}
			}

			// Step 2. Get price
			string priceText = string.Empty;
			int length = price.Length;
			for (int i = 0; i < length; ++i) {
				char ch = price[i];
				if (char.IsDigit(ch) || ch == '.' || ch == ',')
					// Consider 'Comma' as Russia has 19,000'.00$
					priceText += ch;
			}

			// Step 3. Remove meaningless characters
			priceText.TrimEnd(new char[] { ',', '.', ' ' });
			
			// Step 4. Parse and set local variables
			double.TryParse(priceText, out m_integratedData.price);

			// Step 5. Update UI
			m_moneyIconObj.GetComponent<UILabel>().text = currency;
			m_integratedData.currency = currency;
			// Formats with thousands grouping and up to two decimals, so 1234.5 shows as 1,234.5.
			// If TryParse failed above, price is 0 and the label shows 0.
			m_labelCost.text = m_integratedData.price.ToString ("#,0.##");
		}
				
		void Update()
		{

		}

		void OnDestroy()
		{

		}


		public void SetIntegratedData( Telrorex.Network.CpShopProductData in_cpData )
		{
			// Real-money product: the amount is the total granted, the bonus is the free share of
			// it, and the prize type is always CP.
			m_integratedData.product_id   = in_cpData.product_id;
			m_integratedData.platform_id  = in_cpData.platform_id;
			m_integratedData.store        = in_cpData.store;
			m_integratedData.price        = in_cpData.price;
			m_integratedData.item_amount  = in_cpData.add_cp_total;
			m_integratedData.prize_type   = GameDef.ePRIZE_TYPE.CP;
			m_integratedData.bonus_percent= in_cpData.bonus_percent;
			m_integratedData.bonus_amount = in_cpData.add_cp_free;
			m_integratedData.is_sale      = ( in_cpData.sale_flg == 1 ) ? true : false;
			m_integratedData.sales_msg    = in_cpData.sales_msg;
			m_integratedData.use_real_money = true;
		}

				
		public void SetIntegratedData( Telrorex.Network.ShopProductData in_prizeData )
		{
			// CP-priced prize: the CP cost goes into price, and the prize's own type and counts
			// are used.
			m_integratedData.product_id     = in_prizeData.product_id.ToString(); 
			// platform_id は プレゼント時のみに使用するのでセットしない
			m_integratedData.prize_id       = in_prizeData.prize_id;
			m_integratedData.price          = in_prizeData.price_cp;
			m_integratedData.item_amount    = in_prizeData.prize_num;
			m_integratedData.prize_type     = (GameDef.ePRIZE_TYPE)in_prizeData.prize_type;
			m_integratedData.bonus_percent  = in_prizeData.bonus_percent;
			m_integratedData.bonus_amount   = in_prizeData.prize_bonus_num;
			m_integratedData.is_sale        = ( in_prizeData.sale_flg == 1 ) ? true : false;
			m_integratedData.sales_msg      = in_prizeData.sales_msg;	
			m_integratedData.use_real_money = false;
		}

		/// <summary>
		/// Hides the tutorial arrow before handing this row's record to the parent's
		/// OnPushExchange.
		/// </summary>
		public void OnPushExchange()
		{
			// チュートリアル時の特別仕様
			if (Framework.SingletonBase<Telrorex.HomeManager>.Instance != null &&
				Framework.SingletonBase<Telrorex.HomeManager>.Instance.tutorialPurchaseGacha) {
				GameObject arrow = Framework.SingletonBase<Telrorex.HomeManager>.Instance.arrorObj;
				if (arrow != null) arrow.SetActive(false);
			}
			m_parent.OnPushExchange( m_integratedData );
		}


		/// <summary>
		/// Waits one frame before touching the widgets. A non-empty overrideIcon shows that banner
		/// texture at pixel-perfect size in place of the sprite and stops there. Otherwise the
		/// sprite comes from the serialized name lists, chosen by shop type.
		/// </summary>
		public IEnumerator UpdateProductIcon( HomeShopMoney.eShopType type, int item, string overrideIcon = null ) {
			yield return null;

			// バナー情報が指定されている場合は テクスチャや文字列など 汎用的な 
			if( !string.IsNullOrEmpty(overrideIcon) ) {
				m_productBanner.gameObject.SetActive(true ); 
				m_productIcon  .gameObject.SetActive(false); 
				Texture2D texture = CommonContainer.Banner.GetTexture(new BannerData{path=overrideIcon});
				m_productBanner.mainTexture = texture;
				m_productBanner.MakePixelPerfect();
				yield break;
			}

			m_productBanner.gameObject.SetActive(false); 
			m_productIcon  .gameObject.SetActive(true ); 

			switch( type ) {
			case HomeShopMoney.eShopType.CP:
				// item picks a diamond sprite and is clamped to the last name, so item 7 with five
				// names uses index 4. The sprite is then resized to its atlas size.
				if( item < m_diamondIconName.Length ) {
					m_productIcon.spriteName = m_diamondIconName[item];
				}
				else {
					m_productIcon.spriteName = m_diamondIconName[m_diamondIconName.Length-1];
				}
				m_productIcon.width  = m_productIcon.GetAtlasSprite().width;
				m_productIcon.height = m_productIcon.GetAtlasSprite().height;
				break;

			case HomeShopMoney.eShopType.COIN:
				// Coin and stamina rows always use the first name in their list, whatever item is.
				m_productIcon.spriteName = m_moneyIconName[0];
				break;

			case HomeShopMoney.eShopType.STAMINA:
				m_productIcon.spriteName = m_lifeIconName[0];
				break;
			}			
		}



	}
}
