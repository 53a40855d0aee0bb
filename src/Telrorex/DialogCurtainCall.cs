/*
 * Fills a result dialog when it starts, using network data and the score: the weekly high score,
 * the current expected score, the user's cp value and a localized time-extension message with its
 * cp cost. UiAwake initializes the story-progress parts, and onStartPreparing loads their
 * parameters before reporting the dialog prepared. UiStart writes the labels. If
 * isButtonActiveWait was set beforehand, it also keeps every button disabled until
 * m_buttonActiveDelay seconds have passed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;
using Telrorex.StoryProgression;

namespace Telrorex
{
	public class DialogCurtainCall : UiDialog 
	{
		[Header("- DialogCurtainCall")]
		public UILabel m_weeklyHighScoreLabel;
		public UILabel m_currentScoreLabel;

		[Space(8)]
		public UILabel m_havingDiaLabel;

		[Space(8)]
		public UILabel m_timeExtensionLabel;
		public Color m_timeExtensionColor;
		public UILabel m_timeExtensionDiaLabel;

		[Space(8)]
		public float m_buttonActiveDelay;
		public UIButton[] m_buttonArray;

		[Space(8)]
		public UiStoryProgressParts m_uiStoryProgressParts;

		private bool m_isButtonActiveWait = false;

		/// <summary>
		/// Write-only. It is read only in UiStart, so it must be set before the dialog starts or
		/// the button delay never happens.
		/// </summary>
		public bool isButtonActiveWait
		{
			set { m_isButtonActiveWait = value; }
		}

		protected override void UiAwake()
		{
			base.UiAwake();
			m_uiStoryProgressParts.Initialize();
		}

		protected override void onStartPreparing()
		{
			m_uiStoryProgressParts.LoadParameter(false);

			selfPrepared = true;
		}

		protected override void UiStart()
		{
			GameExtension gameExtension = TelrorexComm.networkData.gameExtension;

			// UIに反映
			m_weeklyHighScoreLabel.text = gameExtension.weekly_high_score.ToString("#,0");
			// The "#,0" format groups thousands and drops decimals, e.g. 1234567 becomes
			// "1,234,567".
			m_currentScoreLabel.text = UiScore.ExpectationValue.ToString("#,0");

			m_havingDiaLabel.text = "" + string.Format("{0:#,0}", TelrorexComm.networkData.userData.cp);
				
			// The label's inspector colour is saved before the label is forced to white. It is
			// then passed, encoded, into the localized format together with m_timeExtensionColor
			// and the extension span, so both colours appear inline in the text.
			Color defaultColor = m_timeExtensionLabel.color;
			m_timeExtensionLabel.color = Color.white;
			m_timeExtensionLabel.text = string.Format(LocalizationManager.Get("PUZZLE_CURTAINCALL_TIME_EXTENSION"), NGUIText.EncodeColor(defaultColor), NGUIText.EncodeColor(m_timeExtensionColor), RuleDefinition.curtainCall.m_span);
			m_timeExtensionDiaLabel.text = string.Format("{0}", gameExtension.extension_cp);

			if(m_isButtonActiveWait)
			{
				// The buttons are disabled here and re-enabled by the coroutine, so they stay
				// unusable for the whole delay.
				Array.ForEach(m_buttonArray, (b) => { b.isEnabled = false; });
				StartCoroutine(routine_button_active());
			}
		}
			
		private IEnumerator routine_button_active()
		{
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(m_buttonActiveDelay));

			Array.ForEach(m_buttonArray, (b) => { b.isEnabled = true; });
		}
	}
}
