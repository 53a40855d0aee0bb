/*
 * Fills a scrolling prize list for a gacha room. The Data setter walks rarities 4 down to 1,
 * adding a star header row for each and then one row per prize with its localized name and rate.
 * Each row is a fresh copy of the _RoomInfoItem template, parented to the scroll view grid by
 * AddRoomInfoItem, and the vertical scroll bar is reset to the top after filling. Caution sets the
 * bottom label, and makeText builds the same listing as two aligned text columns.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Framework.Generic;

namespace Telrorex
{
    /// <summary>
    /// ギャチャー画面の景品一覧.
    /// </summary>
    public class HomeGachaRoomItemList : UiWindow
    {
        //=========================================================================
        // SERIALIZE FIELD
        //=========================================================================
        [SerializeField]
        UILabel _LText;
        [SerializeField]
        UILabel _RText;
        [SerializeField]
        UILabel _BText;
        [SerializeField]Framework.UIScrollViewController _scrollViewController;
        [SerializeField]GameObject _RoomInfoItem;

        public Dictionary<int,List<Pair<Network.RoomItemBase,Network.GachaLineup>>> Data
        {
            set
            {
                // Rarities are listed highest first, and value must hold a key for each of 4, 3, 2
                // and 1 because it is indexed directly. Rows are appended to the grid without
                // clearing earlier ones.
                foreach (int rarity in new int[] {4,3,2,1} )
                {
                    string header = string.Empty;
                    switch (rarity)
                    {
                        case 1:
                            header = "----★----";
                            break;

                        case 2:
                            header = "----★★----";
                            break;

                        case 3:
                            header = "----★★★----";
                            break;

                        case 4:
                            header = "----★★★★----";
                            break;
                    }

                    HomeGachaRoomInfoItem item = AddRoomInfoItem();
                    item.SetItemHeader(header);

                    List<Pair<Network.RoomItemBase,Network.GachaLineup>> list = value[rarity];

                    for (int i = 0; i < list.Count; ++i)
                    {
                        Pair<Network.RoomItemBase, Network.GachaLineup> pair = list[i];

                        // names is indexed by the current language id, and spaces are removed from
                        // the rate, e.g. "1.5 %" becomes "1.5%".
                        string name = pair.first.names[LocalizationManager.GetLanguageId()];
                        string probability = string.Format("{0}", pair.second.rate.Replace(" ",string.Empty));

                        HomeGachaRoomInfoItem roomInfoItem = AddRoomInfoItem();
                        roomInfoItem.SetItemInfo(name, probability);
                    }
                }

                // A value of 0 puts the scroll bar at the top, and only when the scroll view has a
                // vertical bar.
                if(_scrollViewController.ScrollView.verticalScrollBar)
                {
                    _scrollViewController.ScrollView.verticalScrollBar.value = 0;
                }
            }
        }

        public HomeGachaRoomInfoItem AddRoomInfoItem()
        {
            // The copy is activated here, so the template itself may stay inactive in the scene.
            GameObject goRoomInfoItem = SingletonBase<UiManager>.Instance.Instantiate(_RoomInfoItem);
            goRoomInfoItem.SetActive(true);
            _scrollViewController.Grid.AddChild(goRoomInfoItem.transform);
            HomeGachaRoomInfoItem item = goRoomInfoItem.GetComponent<HomeGachaRoomInfoItem>();

            return item;
        }

        public string Caution
        {
            set
            {
                _BText.text = string.Format("{0}", value);
            }
        }

        protected override void UiAwake()
        {
            base.UiAwake();
        }

        protected override void UiStart()
        {
        }

        /// <summary>
        /// Appends one rarity block to two parallel builders: the left gets the padded star header
        /// and then the names, the right a blank line for the header and then the rates, so line n
        /// of each refers to the same prize.
        /// </summary>
        void makeText(int rarity, List<Pair<Network.RoomItemBase, Network.GachaLineup>> list, ref System.Text.StringBuilder LText, ref System.Text.StringBuilder RText)
        {
            string header = null;
            switch (rarity)
            {
                case 1:
                    header = "                             ----★----";
                    break;

                case 2:
                    header = "                            ----★★----";
                    break;

                case 3:
                    header = "                           ----★★★----";
                    break;

                case 4:
                    header = "                          ----★★★★----";
                    break;
            }

            LText.AppendLine(header);
            RText.AppendLine();

            foreach (Pair<Network.RoomItemBase, Network.GachaLineup> pair in list)
            {
                LText.AppendLine(pair.first.names[LocalizationManager.GetLanguageId()]);
                RText.AppendLine(string.Format("{0}", pair.second.rate.Replace(" ",string.Empty) ));
            }
        }
    }
}
