/*
 * Fills a scrolling list of collapsible information entries when the object wakes. Awake runs
 * initialize_information, which creates one item prefab per entry in a fixed table of twenty title
 * and content pairs, writes each pair into that item's HomeInformationItem labels, then lays out
 * the grid and resets the scroll view. The rows come only from this table; nothing here reads them
 * from the network.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Framework;

namespace Telrorex {
    public class HomeInformation : MonoBehaviour {

        public GameObject m_infoPrefab = null;
        public Transform m_infoRoot = null;
        public UIScrollView m_scrollView = null;
        public UIGrid m_grid = null;


        /// <summary>
        /// One row of the list: the title and body text copied into a list item's labels.
        /// </summary>
        private struct tmp_information{
            public string title;
            public string content;
            public tmp_information(string in_title, string in_content){
                title = in_title;
                content = in_content;
            }            
        }
        /// <summary>
        /// Fixed rows shown in order; each one becomes one list item.
        /// </summary>
        private tmp_information[] m_tmp_information = new tmp_information[]{
            new tmp_information("インフォ1", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ2", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ3", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ4", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ5", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ6", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ7", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ8", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォ9", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォA", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォB", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォC", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォD", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォE", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォF", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォG", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォH", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォI", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォJ", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
            ,new tmp_information("インフォK", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト")
        };

        #region public functions
        #endregion

        #region private functions
        void Awake(){
            initialize_information();
        }
        // Use this for initialization
        void Start () {
        }
        // Update is called once per frame
        void Update () {
        }
        void OnDestroy() {
        }

        void initialize_information(){
            foreach(tmp_information info in m_tmp_information){
                // Each copy is created through the UiManager singleton with the default tag and
                // placed under m_infoRoot; the prefab must carry a HomeInformationItem, or the
                // next lines fail on a null item.
                GameObject go = SingletonBase<UiManager>.Instance.Instantiate(m_infoPrefab, UiManager.TAG_DEFAULT, m_infoRoot);
                HomeInformationItem item = go.GetComponent<HomeInformationItem>();
                item.m_title.text = info.title;
                item.m_content.text = info.content;
            }

            // The grid is laid out before the scroll view is reset, so the reset works against the
            // final positions of all twenty items.
            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }
        #endregion


    }
}
