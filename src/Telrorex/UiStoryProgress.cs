/*
 * Window that shows story progress through its UiStoryProgressParts. Awake freezes the cursor
 * animation, and preparation loads the text, icon and progress, then resets the bar to zero. Once
 * prepared, a coroutine waits half a second, plays the gauge fill and then sets
 * isAnimationFinished. Calling SetProgressParam before preparation replaces the values otherwise
 * taken from PuzzleCutScene.
 */
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;

namespace Telrorex
{
    /// <summary>
    /// ストーリー進捗表示UI
    /// </summary>
    public class UiStoryProgress : UiWindow
    {
        [Header("- UiStoryProgress")]
        public UiStoryProgressParts m_uiStoryProgressParts;

        bool m_isAnimationFinished = false;

        public bool isAnimationFinished
        {
            get { return m_isAnimationFinished; }
        }

        protected override void UiAwake()
        {
            base.UiAwake();
            m_uiStoryProgressParts.Initialize();
        }

        protected override void onStartPreparing()
        {
            m_uiStoryProgressParts.LoadParameter( true );
            selfPrepared = true;
        }

        protected override void onPrepared()
        {
            StartCoroutine( gauge_animation() );
        }

        public void SetProgressParam( float in_totalTime, float in_progressTime )
        {
            m_uiStoryProgressParts.SetProgressParam( in_totalTime, in_progressTime );
        }

        IEnumerator gauge_animation()
        {
            yield return new WaitForSeconds( 0.5f );
            yield return StartCoroutine( m_uiStoryProgressParts.RoutineGaugeAnimation() );
            m_isAnimationFinished = true;
        }
    }
}
