/*
 * Shows a prize and a live hours:minutes:seconds countdown in a dialog. When the countdown reaches
 * zero, it selects No on the dialog and tells HomeGachaSelector that the reset timed out. Set
 * time_remain, time_remain_time_got and time_countdown_msg before calling StartCountTime, because
 * the coroutine reads the start time on its first step and formats every tick with the message.
 */
using UnityEngine;

namespace Telrorex
{
    public class DialogResetGoldGacha : Framework.UiDialog
    {
        #region define variable

        [SerializeField]
        UISprite	m_prize;
        [SerializeField]
        UILabel		m_prize_num;
        [SerializeField]
        UIButton	m_button_no;
        [SerializeField]
        UIButton	m_button_yes;

        [SerializeField]
        UILabel		m_time_countdown_lable;
        Coroutine m_routine_countdown = null;
        string _time_countdown_msg;

        int m_time_remain;
        /// <summary>
        /// Unity unscaled time, in whole seconds, at which m_time_remain was obtained; elapsed time
        /// is measured from this point.
        /// </summary>
        int m_time_remain_time_got;
        #endregion


        public UIButton buttonNo
        {
            get { return m_button_no; }
        }

        public UIButton buttonYes
        {
            get { return m_button_yes; }
        }


        public void SetPrizeIcon(Telrorex.Network.GameDef.ePRIZE_TYPE in_type ,int in_id)
        {
            if ( m_prize != null )
                m_prize.spriteName = HomeStatics.PrizeNameToSpriteName(in_type,in_id);
        }
		public int prize_num
		{ set {
            if ( m_prize_num != null )
	            m_prize_num.text = value.ToString();
            }
        }

        public string time_countdown_msg
        {
            // The message is a format string whose {0} slot receives the hh:mm:ss text, and it is
            // stored only when the countdown label exists.
            set { if (m_time_countdown_lable != null) _time_countdown_msg = value; }
        }

        public int time_remain
        {
            set { m_time_remain = value; }
        }

        public int time_remain_time_got
        {
            set { m_time_remain_time_got = value; }
        }

        public void StartCountTime()
        {
            // The handle is never cleared, so once a countdown has started, later calls do
            // nothing.
            if (m_routine_countdown == null)
                m_routine_countdown = StartCoroutine(
                    coroutine_CountDownGoldGacha());
        }

        System.Collections.IEnumerator coroutine_CountDownGoldGacha( )
        {
            int _count_down_start = m_time_remain_time_got;
            bool is_counting = true;

            while (is_counting)
            {
                // For example, time_remain 3725 obtained at 100 with unscaled time 110.4 gives
                // 3725 - 10 = 3715 seconds, shown as 01:01:55.
                int _next_time = m_time_remain - (int) (Time.unscaledTime - _count_down_start);
                int sec, min ,hour;
                if (_next_time > 0)
                {
                    sec = _next_time % 60;
                    min = (_next_time / 60) % 60;
                    hour = (_next_time / 3600);
                }
                else
                {
                    sec = 0;
                    min = 0;
                    hour = 0;

                    // At zero the label shows 00:00:00 on this last pass, and the loop ends after
                    // the following half-second wait.
                    is_counting = false;
                    OnSelectNo();

                    HomeGachaSelector.Instance.OnGachaResetTimeOut();
                }

                string msg = string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);
                m_time_countdown_lable.text = string.Format(_time_countdown_msg, msg);
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
