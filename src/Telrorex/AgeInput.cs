/*
 * Birth year and month picker built from two wrapping drum rolls. On preparation, initialize
 * creates one entry per year from m_beginYear to m_endYear and one per month, names them so
 * alphabetical sorting sets their order, and registers centering callbacks. Each callback copies
 * the centered entry's value into m_year or m_month, which the read-only year and month properties
 * expose.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    /// <summary>
    /// 生年月日入力モーダル
    /// </summary>
    public class AgeInput : UiDialog
    {
        /* ---- Property ---- */	
        public int year { get { return m_year;} }
        public int month { get { return m_month;} }
        
        
        /* ---- Editor operation ---- */
        [Header("- ItemPrefab")]
        [SerializeField]
        private GameObject m_yearPrefab;
        [SerializeField]
        private GameObject m_monthPrefab;
        
        [Header("- DrumRoll")]
        [SerializeField]
        private UIScrollView m_yearScrollView;
        [SerializeField]
        private GameObject m_yearWrapObject;
        [SerializeField]
        private UIScrollView m_monthScrollView;
        [SerializeField]
        private GameObject m_monthWrapObject;
        
        [Header("- DefaultValue")]
        [SerializeField]
        private int m_beginYear = 1900;
        [SerializeField]
        private int m_endYear = 2016;
        [SerializeField]
        private int m_startYear = 1990;
        

        /* ---- UiDialog ---- */

        protected override void onStartPreparing()
        {
            initialize();
            selfPrepared = true;
        }


        /* ---- inner methods ---- */
        
        // 初期化処理
        void initialize()
        {
            // Defaults match the entries named 000 and 01, which sort first in each drum.
            m_year = m_startYear;
            m_month = 1;
						
	        string monthFormat = Localization.Get("DIALOG_AGE_CONFIRM_MONTH");
            string yearFormat = Localization.Get("DIALOG_AGE_CONFIRM_YEAR");
            for (int i = m_beginYear; i <= m_endYear; ++i)
            {
                var setupObject = UiManager.Instance.Instantiate(m_yearPrefab, UiManager.TAG_DEFAULT, m_yearWrapObject.transform);
                // Names encode each year's offset from m_startYear so the sorted drum begins at
                // the start year and wraps; with 1900 to 2016 and start 1990, 1990 becomes 0, 2016
                // becomes 26, and 1900 becomes -90 + 117 = 27.
                int childName = i - m_startYear;
                if (childName < 0)
                {
                    childName += m_endYear - m_beginYear + 1;
                }
                // Three-digit padding keeps alphabetical order equal to numeric order only while
                // the range has at most 1000 years.
                setupObject.name = childName.ToString("D3");

                var content = setupObject.GetComponent<AgeDrumContent>();
                content.label = string.Format(yearFormat, i);
                content.value = i;
            }
            var wrapContent = m_yearWrapObject.GetComponent<UIWrapContent>();
            var centerOnChild = m_yearWrapObject.GetComponent<UICenterOnChild>();
            // Sorting must run after every child exists and before WrapContent positions them.
            wrapContent.SortAlphabetically();
            wrapContent.WrapContent();
            centerOnChild.onCenter = OnCenterYear;

            for (int i = 1; i <= 12; ++i)
            {
                var setupObject = UiManager.Instance.Instantiate(m_monthPrefab, UiManager.TAG_DEFAULT, m_monthWrapObject.transform);
                // Two-digit names sort months 01 to 12 in calendar order.
                setupObject.name = i.ToString("D2");
                
                var content = setupObject.GetComponent<AgeDrumContent>();
                content.label = string.Format(monthFormat, i);
                content.value = i;
            }
            wrapContent = m_monthWrapObject.GetComponent<UIWrapContent>();
            centerOnChild = m_monthWrapObject.GetComponent<UICenterOnChild>();
            wrapContent.SortAlphabetically();
            wrapContent.WrapContent();
            centerOnChild.onCenter = OnCenterMonth;
        }

        // CenterOnChildで年を選択した際のCALLBACK
        void OnCenterYear(GameObject go)
        {
            // Assumes every centered child carries an AgeDrumContent, which both prefabs must
            // provide.
            var content = go.GetComponent<AgeDrumContent>();
            m_year = content.value;
        }

        // CenterOnChildで月を選択した際のCALLBACK
        void OnCenterMonth(GameObject go)
        {
            var content = go.GetComponent<AgeDrumContent>();
            m_month = content.value;
        }


        /* ---- private property ---- */
        private int m_year;
        private int m_month;
    }
}
