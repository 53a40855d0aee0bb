/*
 * Shows the loading indicator only after a delay. A fade-in request just starts a one-second
 * timer, and Update calls the base fade-in when the timer expires. A fade-out that arrives before
 * then cancels the pending show and hides the indicator at once. In Tips mode, every fade-in fills
 * the title and message labels with localized text keyed by a randomly drawn tip number. Mode
 * changes wait until the collider is disabled before the animator controller is swapped.
 */
namespace Telrorex
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Framework;

	public class LoadingIndicatorFenvebex : LoadingIndicator {
		public enum eMode
		{
			Normal,
			Tips
		}

		/// <summary>
		/// Seconds a fade-in must stay requested before the indicator actually appears, counted
		/// with Time.deltaTime in Update.
		/// </summary>
		private const float delayFadeInTime = 1.0f;
		[Header("- LoadingIndicatorFenvebex")]
		[ArrayEnumLabel(typeof(eMode))]
		public UiAnimatorController[] m_rootAnimatorControllerArray;
		[Space(8)]
		public UILabel m_tipsTitleLabel;
		public UILabel m_tipsMessageLabel;
		[Space(8)]
		public string m_tipsTitleKeyFormat;
		public string m_tipsMessageKeyFormat;
		public int[] m_tipsKeyArray;

		private eMode m_mode;
		private Util.no_reappearance_random_t<int> m_randomTipsKey = new Util.no_reappearance_random_t<int>();
		private bool isFadingIn;
		private float currentDelayFadeInTime;

		protected override void OnSingletonAwake() {
			base.OnSingletonAwake();

			m_tipsTitleLabel.text = string.Empty;
			m_tipsMessageLabel.text = string.Empty;

			m_randomTipsKey.initialize(m_tipsKeyArray);
			set_mode(eMode.Normal);
		}

		public static void SetMode(eMode in_mode) {
                if (LoadingIndicator.Instance != null) {
				((LoadingIndicatorFenvebex)LoadingIndicator.Instance).set_mode(in_mode);
			}
		}

		protected override void fadeIn(){
			if (m_mode == eMode.Tips) {
				int key = m_randomTipsKey.value;
				string tipsTitleKey = string.Format(m_tipsTitleKeyFormat, key);
				string tipsMessageKey = string.Format(m_tipsMessageKeyFormat, key);
				m_tipsTitleLabel.text = LocalizationManager.Get(tipsTitleKey);
				m_tipsMessageLabel.text = LocalizationManager.Get(tipsMessageKey);
				// When maxIndex reaches 0, the generator is reloaded with every configured key
				// except the one just shown. For example, keys {3, 5, 7} after showing 5 give {3,
				// 7}.
				if (m_randomTipsKey.maxIndex == 0) {
					List<int> remainingKeys = new List<int>(m_tipsKeyArray);
					remainingKeys.Remove(key);
					m_randomTipsKey.initialize(remainingKeys.ToArray());
				}
			}
			// A repeated fade-in while one is already pending keeps the running timer instead of
			// restarting it.
			if (!isFadingIn) {
				isFadingIn = true;
				currentDelayFadeInTime = 0.0f;
			}
		}

		protected override void fadeOut() {
			// If the delayed show has not fired yet, nothing is on screen, so the pending show is
			// cancelled and the indicator is hidden without playing the base fade-out.
			if (!isFadingIn) {
				base.fadeOut();
			} else {
				isFadingIn = false;
				base.setInvisible();
			}
		}

		protected override bool isPlaying() {
			// Counts the delay period as playing, even though nothing is visible yet.
			return isFadingIn || _collider.enabled;
		}

		private void set_mode(eMode in_mode) {
			// Requests for the current mode are ignored. StopAllCoroutines cancels any switch
			// still waiting, so only the latest request takes effect.
			if (in_mode != m_mode) {
				StopAllCoroutines();
				StartCoroutine(coroutine_set_mode(in_mode));
			}
		}

		private IEnumerator coroutine_set_mode(eMode in_mode) {
			// The mode and animator controller change only once the collider is disabled.
			while (_collider.enabled) {
				yield return null;
			}

			m_mode = in_mode;
			_rootAnimatorController = m_rootAnimatorControllerArray[(int)in_mode];
		}

		private void set_tips(string in_message) {
			m_tipsMessageLabel.text = in_message;
		}

		private void Update(){
			if (isFadingIn) {
				currentDelayFadeInTime += Time.deltaTime;
				if (currentDelayFadeInTime >= delayFadeInTime) {
					// The flag is cleared before base.fadeIn, so a later fadeOut takes the base
					// path instead of the cancel path.
					isFadingIn = false;
					base.fadeIn();
					return;
				}
			}
		}
	}
}
