/*
 * One row of the gacha information list, showing a character, a prize item or a room item
 * depending on which setter the caller uses. Awake hides every section and the rate label. Each
 * data setter then shows its own root, while Probability and Rarity fill the shared rate label and
 * star sprites.
 */
using UnityEngine;
using Framework;
using Framework.Generic;
using Telrorex.Network;

namespace Telrorex
{
    public class HomeGachaListInformationItem : MonoBehaviour
    {
        [SerializeField]
        GameObject _characterRoot;
        [SerializeField]
        UISprite _character_sprite;
        [SerializeField]
        UILabel _stroy_name;
        [SerializeField]
        GameObject _roomItemRoot;
        [SerializeField]
        UISprite _roomItem_sprite;
        [SerializeField]
        UILabel _roomItem_desc;
        [SerializeField]
        UISprite[] _starSprites;
        [SerializeField]
        UILabel _name;

        [SerializeField]
        UILabel _probability;


        // 景品
        [SerializeField]
        GameObject _item_root;
        [SerializeField]
        UISprite _item_sprite;
        [SerializeField]
        UILabel _item_name;
        [SerializeField]
        UILabel _item_amount;


        // 景品キャラ
        [SerializeField]
        GameObject _charactorRoot = null;

        // ----------------------------------------
        // Properties
        // ----------------------------------------

        public int CharacterID
        {
            set
            {
                _characterRoot.SetActive(true);
                // _item_root may be unassigned in the prefab, so every toggle of it is
                // null-checked.
                if(_item_root != null) _item_root.gameObject.SetActive(false);

                Pair<UIAtlas, string> icon = CommonContainer.FindMiddleIconSpriteData(value);
                _character_sprite.atlas = icon.first;
                _character_sprite.spriteName = icon.second;

                CharacterBase chara = TelrorexComm.GetCharacterBase(value);
                // Names are indexed by the current language id, so the names array needs an entry
                // for that id.
                _name.text = chara.names[LocalizationManager.GetLanguageId()];
                _stroy_name.text = TelrorexComm.GetFairytaleNameByCharaID(value);
            }
        }

        // アイテムのデータをセットする
        public PrizeData Prize
        {
            set
            {
                _characterRoot.SetActive(false);
                _charactorRoot.SetActive(false);
                if (_item_root != null) _item_root.gameObject.SetActive(true);

                _item_sprite.spriteName = HomeGacha.PrizeDataToSpriteName(value.prize_type, value.prize_id, true);
                _item_name.text = HomeGacha.PrizeDataToName(value.prize_type, value.prize_id);
                // Prize rows always hide the amount label.
                _item_amount.gameObject.SetActive(false);
            }
        }

        // ルームアイテムデータをセットする
        public RoomItemBase RoomItemData
        {
          set
          {
            _roomItemRoot.SetActive(true);

            // The icon is set only when the sprite is assigned. Name and description are always
            // written, also by language id.
            if (_roomItem_sprite)
            {
              CommonContainer.SetRoomItemIconSprite(_roomItem_sprite, value.id);
            }
            _name.text = value.names[LocalizationManager.GetLanguageId()];
            _roomItem_desc.text = value.descs[LocalizationManager.GetLanguageId()];
            this.Rarity = value.rarity;
          }
        }

        // 排出確率を設定する
        public string Probability
        {
            set
            {
                _probability.gameObject.SetActive(true);
                // The rate string goes into the localized template as given, with no number
                // formatting here.
                _probability.text = string.Format(LocalizationManager.Get("GACHA_SELECT_PROBABILITY"), value);
            }
        }

        // レアリティ（1 - 5）を設定する
        public int Rarity
        {
            set
            {
                // Star i lights when value exceeds i. Example: value 3 with five stars gives
                // star_01 for indices 0 to 2 and star_00 for 3 and 4. A value of 0 or less lights
                // none.
                for (int i = 0; i < _starSprites.Length; i++)
                {
                    UISprite sprite = _starSprites[i];
                    string status;
                    if (value > i) { status = "01"; }   // Star ON
                    else { status = "00"; } // Star OFF
                    sprite.spriteName = string.Format("star_{0}", status);
                }
            }
        }

        // ========================================
        // MonoBehaviour
        // ========================================
        private void Awake()
        {
          // Rows start fully hidden, so a setter only needs to reveal its own root.
          _characterRoot.SetActive(false);
          _roomItemRoot.SetActive(false);
          _probability.gameObject.SetActive(false);

            if (_item_root != null) _item_root.gameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnDestroy()
        {
        }
    }
}
