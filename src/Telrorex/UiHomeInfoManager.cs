/*
 * Drives the home screen's information ticker. One label drops from one view height above its
 * resting line, pauses, then scrolls left until fully off view, and repeats. Set localizes a key,
 * pushes the text currently shown onto a stack and displays the new one, and Pop restores the
 * previous entry, or INFO_DEFAULT when the stack is empty. Overwrite replaces the text without
 * pushing, and EarlyPop pops ahead so the owner's later Pop is absorbed. Every change stops the
 * running coroutine and restarts from the start position computed once in info_initialize.
 */
namespace Telrorex
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Framework;
    //Information スクロール表示クラス
    public class UiHomeInfoManager : SingletonBase<UiHomeInfoManager>
    {
        /// <summary>
        /// Its UIPanel view size, read once, sets both the drop distance and the horizontal exit
        /// margin.
        /// </summary>
        [SerializeField][Header("-Information")]
        private UIScrollView    m_infoScrollView;
        [SerializeField]
        
        private UILabel         m_infoLabel;
        /// <summary>
        /// Rate per second, since info_execute multiplies it by Time.deltaTime in Translate.
        /// </summary>
        [SerializeField]
        private float           m_infoScrollSpeed = 0.2f;
        [SerializeField]
        private float           m_infoDownSpeed = 0.1f;
        /// <summary>
        /// Seconds held at the resting line, counted down with Time.deltaTime.
        /// </summary>
        [SerializeField]
        private float           m_infoWaitTime = 2;
        /// <summary>
        /// Read once in info_initialize; a later panel resize is not picked up.
        /// </summary>
        private Vector2         m_scroll_size; //キャッシュ用サイズ
        /// <summary>
        /// Entries are texts as they were displayed, not keys, so info_pop hands them back without
        /// another Localization.Get.
        /// </summary>
        private Stack<string>   m_text_stack = new Stack<string>();
        /// <summary>
        /// Lets info_set stop the old loop before starting a new one; otherwise two coroutines
        /// would move the label at once.
        /// </summary>
        private Coroutine       m_info_execute;
        private Vector3         m_begin_pos;
        /// <summary>
        /// Label's authored position raised by the view height.
        /// </summary>
        private Vector3         m_start_pos;//文字開始位置
        /// <summary>
        /// Read when the text changes; the leftward scroll ends once x passes -(width + half the
        /// view width).
        /// </summary>
        private float           m_text_width;
        /// <summary>
        /// Set by EarlyPop, cleared by the next Pop instead of popping.
        /// </summary>
        private bool            m_early_pop;
        public int StackDepth { get { return m_text_stack.Count; } }
        /// <summary>
        /// Key that Reset localizes, and that info_pop returns unchanged when the stack is empty.
        /// </summary>
        private const string    INFO_DEFAULT = "INFO_MAIN";

        /// <summary>
        /// Must run before any info_set, because m_start_pos and m_scroll_size place and move the
        /// label.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            info_initialize();
        }

        private void Start()
        {
            Reset();
        }

        /// <summary>
        /// Silently ignored when there is no instance.
        /// </summary>
        public static void Set(string in_str)
        {
            if (Instance != null)
            {
                Instance.info_set(Localization.Get(in_str));
            }
        }
        /// <summary>
        /// Passes null to info_set to restore the previous text. If EarlyPop already popped, it
        /// only clears the flag. Example: Set(A), then EarlyPop, then the owner's Pop restores
        /// once, not twice.
        /// </summary>
        public static void Pop()
        {
            if (Instance != null)
            {
                if (!Instance.m_early_pop)
                {
                    Instance.info_set(null);                
                }
                else
                {
                    Instance.m_early_pop = false;
                }
            }
        }
        /// <summary>
        /// If the flag is already set, the inner Pop only clears it and the flag is set again, so
        /// nothing is popped.
        /// </summary>
        public static void EarlyPop()
        {
            if (Instance != null)
            {
                Pop();
                Instance.m_early_pop = true;
            }
        }
        /// <summary>
        /// After Clear, Set pushes whatever the label showed, so one stack entry remains
        /// afterwards.
        /// </summary>
        public static void Reset()
        {
            Instance.m_text_stack.Clear();
            Set(INFO_DEFAULT);
        }

        /// <summary>
        /// Nothing is pushed, so a later Pop returns to the text from before the last Set, not
        /// before this call.
        /// </summary>
        public static void Overwrite(string in_str)
        {
            if (Exists)
            {
                Instance.info_set(Localization.Get(in_str), true);
            }
        }

        //初期化
        void info_initialize()
        {
            UIPanel l_scroll_contents = m_infoScrollView.GetComponent<UIPanel>();
            m_scroll_size = l_scroll_contents.GetViewSize();
            m_start_pos = m_infoLabel.transform.localPosition;
            // Example: authored y of 0 and view height 40 give a start y of 40 and a resting y of
            // 0.
            m_start_pos.y += m_scroll_size.y;
        }

        void info_set(string in_text, bool in_overwrite = false)
        {
            // null means pop: take the previous text from the stack, or INFO_DEFAULT when it is
            // empty.
            if (null == in_text)
            {
                in_text = info_pop();
            }
            else if(!in_overwrite)
            {
                // Saves the on-screen text; overwrites skip this, so stack depth is unchanged.
                m_text_stack.Push(m_infoLabel.text);
            }

            if (m_info_execute != null)
            {
                StopCoroutine(m_info_execute);
            }
            m_infoLabel.text = in_text;
            // Each new text restarts from the top, even if the previous text was mid-scroll.
            m_infoLabel.transform.localPosition = m_start_pos;
            m_text_width = m_infoLabel.GetComponent<UIWidget>().width;
            m_info_execute = StartCoroutine(info_execute());
        }
        string info_pop()
        {
            string l_ret;
            if (m_text_stack.Count == 0)
            {
                l_ret = INFO_DEFAULT;
            }
            else
            {
                l_ret = m_text_stack.Pop();
            }
            return l_ret;
        }


        IEnumerator info_execute()
        {
            while (true)
            {
                // Drops until y reaches the resting line, one view height below the start.
                while (m_infoLabel.transform.localPosition.y > m_start_pos.y - m_scroll_size.y)
                {
                    m_infoLabel.transform.Translate(0, -m_infoDownSpeed * Time.deltaTime, 0);
                    yield return new WaitForEndOfFrame();
                }
                // Snaps y exactly to the resting line, since the last step can overshoot it.
                Vector3 end_pos = m_infoLabel.transform.localPosition;
                end_pos.y = m_start_pos.y - m_scroll_size.y;
                m_infoLabel.transform.localPosition = end_pos;
                float wait = m_infoWaitTime;

                while (wait > 0)
                {
                    wait -= Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }
                // Example: text width 300 and view width 200 keep scrolling until x falls to -400
                // or below.
                while (m_infoLabel.transform.localPosition.x > -(m_text_width + m_scroll_size.x * 0.5f))
                {
                    m_infoLabel.transform.Translate(-m_infoScrollSpeed * Time.deltaTime, 0, 0);
                    yield return new WaitForEndOfFrame();
                }
                // Returns to the start so the drop, wait and scroll repeat until info_set stops
                // the coroutine.
                m_infoLabel.transform.localPosition = m_start_pos;
            }
        }
    }
}
