/*
 * One collapsible information row that opens and closes with an animation driven by a UIToggle.
 * Awake sets the toggle to start off, so the row begins closed. OnPulldownButtonPush compares the
 * toggle's current value with the cached m_disp and animates only when they differ, which keeps
 * repeated calls with an unchanged toggle from replaying the animation.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Framework;

namespace Telrorex {
    public class HomeInformationItem : MonoBehaviour {

        public UILabel m_title;
        public UILabel m_content;
        public Animator m_animator;
        public UIToggle m_toggle;

        /// <summary>
        /// Last open state acted on; starts false, so rows start closed.
        /// </summary>
        private bool m_disp = false;

        #region public functions
        #endregion

        #region private functions
        void Awake(){
            // Ties the toggle's initial state to m_disp so the toggle and the cached state agree
            // from the start.
            m_toggle.startsActive = m_disp;
        }
        // Use this for initialization
        void Start () {
        }
        // Update is called once per frame
        void Update () {
        }

        void OnDestroy() {
        }

        public void OnPulldownButtonPush(){
            // Example: toggle turns true while m_disp is false, so m_disp becomes true and the
            // open clip plays; a second call with the toggle still true does nothing.
            if(m_toggle.value != m_disp){
                m_disp = m_toggle.value;
                if (m_toggle.value){
                    // Opening plays the state directly, while closing goes through the Animator's
                    // "close" trigger.
                    m_animator.Play("pulldown_in");
                }else{
                    m_animator.SetTrigger("close");
                }
            }
        }
        #endregion


    }
}
