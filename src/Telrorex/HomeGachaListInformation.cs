/*
 * Builds the gacha lineup information window. Initialize fills the header, then adds rows to a
 * scroll view grid in call order: listed entries first, then a caution line, then prize rows.
 * HomeGachaFactory creates each row under the grid, and the row's own component fills it. For room
 * item gachas, lineup entries are grouped by rarity into _roomItemDic and only rarity 5 is listed
 * here. A button row then opens a pushed window that receives the whole dictionary, so Initialize
 * must run before showOtherRoomItemList.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Framework.Generic;
using Telrorex.Network;

namespace Telrorex
{
    public class HomeGachaListInformation : UiWindow
    {
        [SerializeField, Header("- HomeGachaListInformation")]
        GameObject _RoomItemListWindowPrefab;
        [SerializeField]
        UILabel _title;
        [SerializeField]
        HomeGachaListInformationHeader _header;
        [SerializeField]
        UIScrollViewController _scrollViewController;

        /// <summary>
        /// Room item lineup grouped by rarity, each list in lineup order. Initialize only adds to
        /// it and nothing here clears it, so a second call appends to the same lists.
        /// </summary>
        Dictionary<int, List<Pair<RoomItemBase, GachaLineup>>> _roomItemDic = new Dictionary<int, List<Pair<RoomItemBase, GachaLineup>>>();

        // ------------------------------
        // Properties
        // ------------------------------
        public HomeGachaListInformationHeader Header
        {
          get
          {
            return this._header;
          }
        }

        // ------------------------------
        // UiWindow interfaces
        // ------------------------------
        protected override void UiAwake()
        {
            base.UiAwake();
        }

        protected override void onStartPreparing()
        {
        }

        public void Initialize(GachaData data)
        {
            this.selfPrepared = true;

            _header.SetUp(data);

            // The room item and character listings and the caution line all run only when
            // lineup_character_id_list is non-null, even though the room item branch reads only
            // lineup_list.
            if (data.lineup_character_id_list != null)
            {
              var gacha_type = (GameDef.eGACHA_TYPE)data.gacha_type;
              switch (gacha_type)
              {
                case GameDef.eGACHA_TYPE.ROOM_ITEM:
                  _title.text = LocalizationManager.Get("GACHA_SELECT_ROOM_ITEM_TITLE_LIST");
                  // Example: entries with rarities 5, 3, 5 give {5: [first, third], 3: [second]}.
                  // Two rows are listed and, since key 3 exists, the button is added.
                  foreach (GachaLineup gachaLineup in data.lineup_list)
                  {
                    RoomItemBase roomItemBase = MasterDataManagerFenvebex.FindRoomItemBase(gachaLineup.prize_id);
                    if (!_roomItemDic.ContainsKey(roomItemBase.rarity))
                    {
                      _roomItemDic.Add(roomItemBase.rarity, new List<Pair<RoomItemBase, GachaLineup>>());
                    }
                    var list = this._roomItemDic[roomItemBase.rarity];
                    list.Add(new Pair<RoomItemBase, GachaLineup>(roomItemBase, gachaLineup));
                  }
                  List<Pair<RoomItemBase, GachaLineup>> rarity5Pairs;
                  //レア度5を先に表示
                  rarity5Pairs = _roomItemDic.ContainsKey(5) ? _roomItemDic[5] : new List<Pair<RoomItemBase, GachaLineup>>();
                  foreach (var pair in rarity5Pairs)
                  {
                    this.addItem(pair.first, pair.second);
                  }
                  //5以外があれば他ボタンを追加
                  if (this._roomItemDic.ContainsKey(1) || this._roomItemDic.ContainsKey(2) || this._roomItemDic.ContainsKey(3) || this._roomItemDic.ContainsKey(4))
                  {
                    addShowOtherRoomItemListButton();
                  }

                  
                  break;
                default:
                  _title.text = LocalizationManager.Get("GACHA_SELECT_TITLE_LIST");

                  // キャラクター
                  for (int i = 0; i < data.lineup_character_id_list.Length; i++)
                  {
                    this.addItem(data.lineup_character_id_list[i], data.lineup_list[i]);
                  }
                  break;
              }
              // The caution row goes after the listed rows. DAILY_FREE, PREMIUMX5 and any other
              // type get none, and EVENT uses the step-up text whenever now_step is positive.
              switch (gacha_type)
              {
                case GameDef.eGACHA_TYPE.NORMAL:
                  addText(LocalizationManager.Get("GACHA_SELECT_NORMAL_CAUTION"), new Vector3(0, -25, 0));
                    break;
                case GameDef.eGACHA_TYPE.PREMIUM:
                  addText(LocalizationManager.Get("GACHA_SELECT_NORMAL_CAUTION"), new Vector3(0, -25, 0));
                    break;
                case GameDef.eGACHA_TYPE.EVENT:
                    if (data.now_step > 0)
                    {
                      addText(LocalizationManager.Get("GACHA_SELECT_STEP_UP_CAUTION"), new Vector3(0, -25, 0));
                    }
                    else
                    {
                      addText(LocalizationManager.Get("GACHA_SELECT_EVENT_CAUTION"), new Vector3(0, -25, 0));
                    }
                    break;
                case GameDef.eGACHA_TYPE.ROOM_ITEM:
                    addText(LocalizationManager.Get("GACHA_SELECT_ROOM_ITEM_CAUTION"), new Vector3(0, -25, 0));
                    break;
                default:
                    break;
              }
            }

            // Prize rows come after everything else and do not depend on the character list check.
            // Null entries are skipped.
            if (data.lineup_item_list != null)
            {
                for (int i = 0; i < data.lineup_item_list.Length; i++)
                {
                    PrizeData prize = data.lineup_item_list[i];
                    if (prize != null)
                    {
                        this.addItem(prize);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the button row is clicked. Pushes the room item list window and hands it the
        /// whole rarity dictionary, rarity 5 included, plus the caution text shown here.
        /// </summary>
        public void showOtherRoomItemList()
        {
          UiHandle handle = UiManager.CommandReq(UiManager.eCommand.Push, _RoomItemListWindowPrefab, null);

          HomeGachaRoomItemList roomItemList = handle.InstanceAs< HomeGachaRoomItemList >();
          roomItemList.Data = _roomItemDic;
          roomItemList.Caution = LocalizationManager.Get("GACHA_SELECT_ROOM_ITEM_CAUTION");
        }

        /// <summary>
        /// The addItem overloads and addText follow the same steps: create the row under the grid,
        /// activate it, fill its component, then register it with the grid so it follows the
        /// existing rows.
        /// </summary>
        public void addItem(int character_id, GachaLineup data)
        {
            GameObject obj = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.Information, this._scrollViewController.Grid.transform);
            obj.SetActive(true);
            HomeGachaListInformationItem item = obj.GetComponent<HomeGachaListInformationItem>();
            item.CharacterID = character_id;
            item.Probability = data.rate;

            this._scrollViewController.Grid.AddChild(obj.transform);
        }

        // アイテム
        public void addItem(PrizeData prize)
        {
            GameObject obj = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.Information, this._scrollViewController.Grid.transform);
            obj.SetActive(true);
            HomeGachaListInformationItem item = obj.GetComponent<HomeGachaListInformationItem>();
            item.Prize = prize;

            this._scrollViewController.Grid.AddChild(obj.transform);
        }

        /// <summary>
        /// Rarity stars come from RoomItemData and the rate text from the lineup entry.
        /// </summary>
        public void addItem(RoomItemBase roomItemBase, GachaLineup data)
        {
            GameObject obj = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.Information, this._scrollViewController.Grid.transform);
            obj.SetActive(true);
            HomeGachaListInformationItem item = obj.GetComponent<HomeGachaListInformationItem>();
            item.RoomItemData = roomItemBase;
            item.Probability = data.rate;

            this._scrollViewController.Grid.AddChild(obj.transform);
        }

        // ひとこと
        public void addText(string text, Vector3 offset)
        {
            GameObject obj = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.InformationText, this._scrollViewController.Grid.transform);
            obj.SetActive(true);
            HomeGachaListInformationText item = obj.GetComponent<HomeGachaListInformationText>();
            // The offset moves the row's inner root, not the row itself, so the grid still places
            // the row. Initialize always passes (0, -25, 0).
            item.Root.transform.localPosition = offset;
            item.Text = text;

            this._scrollViewController.Grid.AddChild(obj.transform);
        }

        // 他ボタン
        public void addShowOtherRoomItemListButton()
        {
          GameObject obj = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.InformationButton, this._scrollViewController.Grid.transform);
          obj.SetActive(true);
          HomeGachaListInformationButton  item = obj.GetComponent<HomeGachaListInformationButton >();
          item.Text = LocalizationManager.Get("GACHA_SELECT_SHOW_OTHER_ROOM_ITEM_LIST");
          // Subscribed with +=, so each button row created adds one more call to
          // showOtherRoomItemList.
          item.onButtonClicked += showOtherRoomItemList;
        }
    }
}
