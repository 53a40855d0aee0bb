/*
 * Serializable group of NGUI parts showing progress toward a time goal: a progress bar, a cursor
 * slid between two marker transforms, a face icon and two labels. LoadParameter fills the labels
 * and icon and sets the bar from the total and progress times. It uses PuzzleCutScene's values
 * unless SetProgressParam supplied them, and with animation it then resets the bar to zero.
 * RoutineGaugeAnimation refills the bar over time. Any touch jumps it to the final state, which
 * also starts the cursor animation that Initialize froze.
 */
using UnityEngine;
using System.Collections;

namespace Telrorex
{
    [System.Serializable]
    public class UiStoryProgressParts
    {
        public UIProgressBar m_progressBar;

        [Space( 8 )]
        public Transform m_cursorTransform;
        public Transform m_cursorPos000;
        public Transform m_cursorPos100;
        public Animator m_cursorAnimator;

        [Space( 8 )]
        public UISprite m_faceIconSprite;

        [Space( 8 )]
        public UILabel m_messageLabel;
        public UILabel m_explanationLabel;

        [Space( 8 )]
        public float m_gaugeSpeed;

        bool m_isProgressTimeInitialized;
        float m_totalTime;
        float m_progressTime;

        public void Initialize()
        {
            if( m_cursorAnimator != null )
            {
                m_cursorAnimator.speed = 0.0f;
            }
        }

        public void SetProgressParam( float in_totalTime, float in_progressTime )
        {
            m_totalTime = in_totalTime;
            m_progressTime = in_progressTime;

            m_isProgressTimeInitialized = true;
        }

        public void LoadParameter( bool in_isAnimation )
        {
            if( !m_isProgressTimeInitialized )
            {
                // This is the fallback when SetProgressParam wasn't called first. The flag is
                // never cleared, so explicit values win for the object's lifetime.
                PuzzleCutScene.CalcProgressParam( out m_totalTime, out m_progressTime );
            }

            string explanation = Framework.LocalizationManager.Get( "PUZZLE_PROGRESS_REVUE_EXPLANATION" );
            string explanationEx = string.Format( explanation, RuleDefinition.act.GetScoreRatio( PuzzleCutScene.eAct.Revue ) );
            set_text( m_explanationLabel, explanationEx );

            int sprite_id = CommonContainer.GetSpriteId( Telrorex.TelrorexComm.currentCharaId );
            CommonContainer.SetSpriteName( m_faceIconSprite, sprite_id );
            
            set_progress( m_totalTime, m_progressTime );
            if( in_isAnimation )
            {
                // The labels keep the real values; only the bar and cursor restart from empty for
                // RoutineGaugeAnimation to fill.
                set_progress_bar_and_cursor( 0.0f );
            }
        }

        public IEnumerator RoutineGaugeAnimation()
        {
            var start_time = Time.realtimeSinceStartup;
            // A half-second hold in real time, during which a touch already skips to the end.
            while( Time.realtimeSinceStartup < start_time + 0.5f )
            {
                //タッチされた場合はゲージがスキップされる
                if( Input.GetMouseButton( 0 ) )
                {
                    set_progress_bar_and_cursor_finish();
                    yield break;
                }
                yield return null;
            }

            float current_progress_time = 0.0f;
            while( current_progress_time < m_progressTime )
            {
                // The fill rate doesn't depend on total time: with m_gaugeSpeed 20, reaching 10
                // seconds of progress takes 10 / 20 = 0.5 of accumulated Util.deltaTime.
                float delta_speed = m_gaugeSpeed * Util.deltaTime;
                current_progress_time += delta_speed;

                //タッチされた場合はゲージがスキップされる
                if( current_progress_time >= m_progressTime || Input.GetMouseButton( 0 ) )
                {
                    set_progress_bar_and_cursor_finish();
                    break;
                }
                set_progress_bar_and_cursor( m_totalTime, current_progress_time );
                yield return null;
            }
        }

        void set_progress( float in_totalTime, float in_progressTime )
        {
            //ゲージアニメーション
            set_progress_bar_and_cursor( in_totalTime, in_progressTime );

            //ラベルの文字列
            if( in_progressTime >= in_totalTime )
            {
                m_messageLabel.text = Framework.LocalizationManager.Get( "PUZZLE_PROGRESS_REVUE_ACHIEVEMENT" );
            }
            else
            {
                string format = Framework.LocalizationManager.Get( "PUZZLE_PROGRESS_ANOTHER_SECONDS_FORMAT" );
                // Remaining seconds round up and show at least 1: total 60 and progress 58.2 give
                // ceil(1.8) = 2.
                int time = Mathf.CeilToInt( in_totalTime - in_progressTime );
                set_text( m_messageLabel, string.Format( format, time > 0 ? time : 1 ) );
            }
        }

        void set_progress_bar_and_cursor( float in_totalTime, float in_progressTime )
        {
            // A bar below the goal is capped at 0.99 so it never looks full: total 60 and progress
            // 59.9 give 0.998, drawn as 0.99. A non-positive total with unmet progress draws 0.
            if( in_progressTime >= in_totalTime )
            {
                set_progress_bar_and_cursor( 1.0f );
            }
            else
            {
                float progress_ratio;
                if( in_totalTime > 0.0f )
                {
                    progress_ratio = Mathf.Clamp( in_progressTime / in_totalTime, 0.0f, 0.99f );
                }
                else
                {
                    progress_ratio = 0.0f;
                }
                set_progress_bar_and_cursor( progress_ratio );
            }
        }

        void set_progress_bar_and_cursor( float in_ratio )
        {
            //プログレスゲージ
            m_progressBar.value = in_ratio;

            //カーソル
            Vector3 pos = m_cursorTransform.position;
            // Cursor x is interpolated between the 0% and 100% markers in world space; y and z
            // keep their current values.
            pos.x = Mathf.Lerp( m_cursorPos000.transform.position.x, m_cursorPos100.position.x, in_ratio );
            m_cursorTransform.position = pos;
        }

        void set_progress_bar_and_cursor_finish()
        {
            set_progress_bar_and_cursor( m_totalTime, m_progressTime );
            if( m_cursorAnimator != null )
            {
                m_cursorAnimator.speed = 1.0f;
            }
        }

        static void set_text( UILabel in_label, string in_str )
        {
            // The label's tint moves into an NGUI color tag inside the text and the label itself
            // is set to white, so the encoded color shows unmodified.
            Color color = in_label.color;
            in_label.color = Color.white;
            in_label.text = NGUIText.EncodeColor( in_str, color );
        }
    }
}
