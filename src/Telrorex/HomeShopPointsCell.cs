/*
 * Shows one points-shop item (icon, name, price and new badge) and passes clicks back to the
 * window that created it, through the callback given to Initialize.
 */
using UnityEngine;
using Telrorex.Network;

namespace Telrorex {
// Parent: HomeShopPoints

public class HomeShopPointsCell : MonoBehaviour {

	public UISprite		m_iconSprite;
	public UILabel		m_itemNameLabel;
	public UILabel		m_pointsLabel;
	public GameObject	m_newObj;
	
	PointShopItemData	m_itemData;
	System.Action<HomeShopPointsCell>	m_onClickFunc;

	public PointShopItemData itemData {
		get { return m_itemData; }
	}

	void Awake() {
	}
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy() {
	}

	/// <summary>
	/// Must run before itemData is read; the new badge shows for any non-zero new_item_flg.
	/// </summary>
	public void Initialize( PointShopItemData in_itemData, System.Action<HomeShopPointsCell> in_onClickFunc ) {
		m_itemData   = in_itemData;
		m_onClickFunc= in_onClickFunc;

		m_iconSprite .spriteName = HomeStatics.PrizeDataToSpriteName(m_itemData.prize_data);
		m_itemNameLabel.text     = m_itemData.item_name; 
		m_pointsLabel.text       = m_itemData.price.ToString("#,0");
		m_newObj.SetActive( m_itemData.new_item_flg != 0 );
	}

	public void OnClick() {
		// Before Initialize the callback is null and clicks do nothing.
		if(m_onClickFunc != null) m_onClickFunc(this);
	}

} // class

} // namespace
