/*
 * Styles the header of the gacha information window from GachaData. SetUp picks the localized
 * titles and description, plus the base, title plate and book sprites, by gacha type. It runs two
 * switches over the same type. The first sets only Description. The second sets sprites and titles
 * and, for most types, sets Description again, so the second switch decides the final text. The
 * title and description properties only write through to their labels.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
    public class HomeGachaListInformationHeader : MonoBehaviour
    {
        [SerializeField]
        private UISprite _base;
        [SerializeField]
        private UISprite _book;

        [SerializeField]
        private UISprite _title_base;

        [SerializeField]
        private UILabel _title1;
        [SerializeField]
        private UILabel _title2;
        [SerializeField]
        private UILabel _description;

        public string Title1 { set { _title1.text = value; } }
        public string Title2 { set { _title2.text = value; } }
        public string Description { set { _description.text = value; } }

        // ----------------------------------------
        // MonoBehaviour
        // ----------------------------------------
        private void Awake() { }

        private void Start() { }

        private void Update() { }

        private void OnDestroy() { }

        public void SetUp(GachaData data)
        {
            // A positive now_step blanks the description here. NORMAL, PREMIUM, EVENT, DAILY_FREE
            // and PREMIUMX5 get it set again below, so the blank stays only for ROOM_ITEM and
            // unlisted types.
            if (data.now_step > 0)
            {
              Description = string.Empty;
            }
            else
            {
              switch ((GameDef.eGACHA_TYPE)data.gacha_type)
              {
                case GameDef.eGACHA_TYPE.NORMAL:
                  Description = LocalizationManager.Get("GACHA_SELECT_NORMAL_DESCRIPTION");
                  break;
                case GameDef.eGACHA_TYPE.PREMIUM:
                  Description = LocalizationManager.Get("GACHA_SELECT_PREMIUM_DESCRIPTION");
                  break;
                case GameDef.eGACHA_TYPE.EVENT:
                  Description = LocalizationManager.Get("GACHA_SELECT_EVENT_DESCRIPTION");
                  break;
                case GameDef.eGACHA_TYPE.DAILY_FREE:
                  Description = LocalizationManager.Get("GACHA_SELECT_GOLD_DESCRIPTION");
                  break;
                case GameDef.eGACHA_TYPE.PREMIUMX5:
                  Description = LocalizationManager.Get("GACHA_SELECT_SUPER_PREMIUM_DESCRIPTION");
                  break;
                case GameDef.eGACHA_TYPE.ROOM_ITEM:
                  Description = LocalizationManager.Get("GACHA_SELECT_ROOM_ITEM_DESCRIPTION");
                  break;
                default:
                  break;
              }
            }
            // Default second title, which only DAILY_FREE replaces below.
            Title2 = LocalizationManager.Get("GACHA_SELECT_AUDITION");

            switch ((GameDef.eGACHA_TYPE)data.gacha_type)
            {
                case GameDef.eGACHA_TYPE.NORMAL:
                    _base.spriteName = "gacha_normal_base";
                    _title_base.spriteName = "gacha_normal_pic";
                    _book.spriteName = "gacha_normal_book";

                    Title1 = LocalizationManager.Get("GACHA_SELECT_NORMAL");
                    Description = LocalizationManager.Get("GACHA_SELECT_NORMAL_DESCRIPTION");
                    break;
                case GameDef.eGACHA_TYPE.PREMIUM:
                    _base.spriteName = "gacha_premium_base";
                    _title_base.spriteName = "gacha_premium_pic";
                    _book.spriteName = "gacha_premium_book";

                    Title1 = LocalizationManager.Get("GACHA_SELECT_PREMIUM");
                    Description = LocalizationManager.Get("GACHA_SELECT_PREMIUM_DESCRIPTION");
                    break;
                case GameDef.eGACHA_TYPE.EVENT:
                    _base.spriteName = "gacha_premium_base";
                    _title_base.spriteName = "gacha_event_pic";
                    _book.spriteName = "gacha_event_book";

                    Title1 = LocalizationManager.Get("GACHA_SELECT_EVENT");
                    Description = LocalizationManager.Get("GACHA_SELECT_EVENT_DESCRIPTION");
                    break;
                case GameDef.eGACHA_TYPE.DAILY_FREE:
                    _base.spriteName = "gacha_normal_base";
                    _title_base.spriteName = "gacha_gold_pic";
                    _book.spriteName = "gacha_gold_book";

                    Title1 = LocalizationManager.Get("GACHA_SELECT_GOLD_TXT");
                    Title2 = LocalizationManager.Get("GACHA_SELECT_GACHA");
                    Description = LocalizationManager.Get("GACHA_SELECT_GOLD_DESCRIPTION");
                    break;

                case GameDef.eGACHA_TYPE.PREMIUMX5:
                    _base.spriteName = "gacha_premium_x5_base";
                    _title_base.spriteName = "gacha_premium_pic";
                    _book.spriteName = "gacha_premium_x5_book";

                    Title1 = LocalizationManager.Get("GACHA_SELECT_SUPER_PREMIUM");
                    Description = LocalizationManager.Get("GACHA_SELECT_SUPER_PREMIUM_DESCRIPTION");
                    break;
                case GameDef.eGACHA_TYPE.ROOM_ITEM:
                  // The banner art depends on the language. The codes sc, tc and th each pick
                  // their own sprite, and any other code keeps the en banner.
                  string lang_code = LocalizationManager.GetLanguageCode();
                  string base_sprite = "banner_backstage_audition_en";
                  switch (lang_code)
                  {
                    case "sc":
                      base_sprite = "banner_backstage_audition_cs";
                      break;
                    case "tc":
                      base_sprite = "banner_backstage_audition_ct";
                      break;
                    case "th":
                      base_sprite = "banner_backstage_audition_thai";
                      break;
                  }
                    _base.spriteName = base_sprite;
                  // Room item headers show only the banner and hide the title plate and book.
                  // Title1 is not set for this type, so its label keeps whatever text it already
                  // had.
                  _title_base.gameObject.SetActive(false);
                  _book.gameObject.SetActive(false);
                  break;
                // Unlisted types leave the sprites and Title1 untouched and keep only the default
                // Title2.
                default:
                  break;
            }


        }
    }
}
