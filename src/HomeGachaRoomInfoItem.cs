/*
 * Shows one row of the gacha prize list in one of two modes: SetItemInfo shows the name and
 * probability labels and hides the header, and SetItemHeader does the reverse, so a row switched
 * between modes never shows both at once.
 */
using UnityEngine;

public class HomeGachaRoomInfoItem : MonoBehaviour {

    [SerializeField]
    UILabel _itemName;
    [SerializeField]
    UILabel _itemProbability;
    [SerializeField]
    UILabel _itemHeader;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetItemInfo(string itemName, string probability)
    {
        _itemName.gameObject.SetActive(true);
        _itemProbability.gameObject.SetActive(true);
        _itemHeader.gameObject.SetActive(false);

        _itemName.text = itemName;
        _itemProbability.text = probability;
    }

    public void SetItemHeader(string header)
    {
        _itemName.gameObject.SetActive(false);
        _itemProbability.gameObject.SetActive(false);
        _itemHeader.gameObject.SetActive(true);

        _itemHeader.text = header;
    }
}
