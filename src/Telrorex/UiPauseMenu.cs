/*
 * Runs the in-game pause menu as a single instance. Opening it from the pause button, the Escape
 * key, or the app losing focus or going to the background does several things: it pauses the game,
 * closes the title or puzzle curtain if one is open, disables the pause button's collider and
 * fires the window's "in" animation. Closing is spread over frames. close() flips the state and
 * fires "out", then a LateUpdate callback waits for an animator state tagged "invisible".
 * routine_close then reopens the curtain if open() closed it, waits for the puzzle curtain, and
 * only after that unpauses and frees the pause button. set_mode picks the normal or event
 * sub-panel that every button, slider and volume handler reads from, so Start applies it before
 * the menu is used.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	//! ポーズメニュー.
	public class UiPauseMenu : SingletonBase<UiPauseMenu>
	{
		/// <summary>
		/// The integer value of each mode indexes m_quitButtonLocalizationKeyArray.
		/// </summary>
		public enum eMode
		{
			Puzzle,
			Player,
			Tutorial,
			Event,
		}

		public enum eState
		{
			Close,
			Open,
		}

		public GameObject m_menuRoot;
		public Animator m_windowAnimator;
		public UIWidget m_windowWidget;
		public UISprite m_spriteBg;

		/// <summary>
		/// One localization key per eMode, read by set_mode at index (int)mode, so the array needs
		/// an entry for each of the four modes.
		/// </summary>
		[ArrayEnumLabelAttribute(typeof(eMode))]
		[Space(8)]
		public string[] m_quitButtonLocalizationKeyArray;

		[Space(8)]
		public UiPauseMenuSubNormal m_menuSubNormal;

		public UiPauseMenuSubNormal m_menuSubEvent;

		/// <summary>
		/// Gate for every way of opening the menu: Escape, OnClickOpenButton, app pause and focus
		/// loss. Set through the static isEnabled.
		/// </summary>
		bool m_isEnabled;
		/// <summary>
		/// One-shot callback run by LateUpdate. close() installs the wait for the "out" animation,
		/// and open() clears it.
		/// </summary>
		System.Action m_onLateUpdate;
		eMode m_mode;
		/// <summary>
		/// Sub-panel chosen by set_mode. All button, slider and label access goes through it.
		/// </summary>
		UiPauseMenuSubNormal m_menuSub;
		eState m_state;
		/// <summary>
		/// True when closing must reopen the curtain. That is either because open() shut an open
		/// curtain or because it interrupted a close sequence that still owed a reopen.
		/// </summary>
		bool m_openCurtain;
		/// <summary>
		/// When true, opening and closing leave the curtain alone.
		/// </summary>
		bool m_isCurtainControlOff;
		/// <summary>
		/// Set by close() while the close sequence runs. It is cleared when routine_close finishes
		/// or when app pause or focus loss reopens the menu, and routine_close stops early once it
		/// turns false.
		/// </summary>
		bool isOpeningCurtain;


		public static bool isEnabled
		{
			set{ Instance.m_isEnabled = value; }
			get{ return Instance.m_isEnabled; }
		}
		public static bool isCurtainControlOff
		{
			set { Instance.m_isCurtainControlOff = value; }
			get { return Instance.m_isCurtainControlOff; }
		}

		//! 起動時のメソッド.
		protected override void OnSingletonAwake()
		{
			// Starts closed and hidden. Only open() shows the window.
			m_state = eState.Close;
			m_spriteBg.enabled = false;
			m_menuRoot.SetActive(false);
		}


		//! 破棄時のメソッド.
		protected override void OnSingletonDestroy()
		{
			// Being destroyed while open means the game was left paused, so paused sound effects
			// are stopped here.
			if(m_state == eState.Open)
			{
				SeManagerBase.StopPausedSE();
			}
		}

		//-------------------------------------------------------
		void Start()
		{
			// Reapplies m_mode, which is Puzzle by default or whatever SetMode stored earlier, so
			// m_menuSub is set before any handler reads it.
			set_mode(m_mode);
		}

		//! 毎フレーム呼ばれる
		void Update()
		{
			// Escape only toggles when the menu state and PauseManager agree. So it does nothing
			// while something else has paused the game, or while a close sequence is still waiting
			// to unpause.
			if(m_isEnabled && Input.GetKeyDown(KeyCode.Escape))
			{
				if(m_state == eState.Close && !PauseManager.isPaused)
				{
					OnClickOpenButton();
				}
				else if(m_state == eState.Open && PauseManager.isPaused)
				{
					OnClickContinueButton();
				}
			}
		}

		//! LateUpdateパック.
		void LateUpdate()
		{
			if(m_onLateUpdate != null) {
				m_onLateUpdate();
			}
		}
		//-------------------------------------------------------
		void OnApplicationPause(bool in_pauseStatus)
		{
			// Going to the background opens the menu so the game stays paused on return. A close
			// sequence still in progress counts even though the game is paused. OnClickOpenButton
			// reads isOpeningCurtain first to keep the curtain reopen owed, and clearing it
			// afterwards makes the pending routine_close stop without unpausing.
			if(in_pauseStatus) {
				if(m_isEnabled && m_state == eState.Close)
				{
					if (!PauseManager.isPaused || isOpeningCurtain) {
						OnClickOpenButton();
						isOpeningCurtain = false;
					}
				}
			}
		}

		void OnApplicationFocus(bool focusStatus)
		{
			// Same handling as OnApplicationPause, triggered by focus loss.
			if (!focusStatus) {
				if (m_isEnabled && m_state == eState.Close) {
					if (!PauseManager.isPaused || isOpeningCurtain) {
						OnClickOpenButton();
						isOpeningCurtain = false;
					}
				}
			}
		}
		
		//-------------------------------------------------------
		public static void SetMode(eMode in_mode)
		{
			Instance.set_mode(in_mode);
		}

		//! 強制的に閉じる
		public static void ForceClose()
		{
			Instance.force_close();
		}

		/// <summary>
		/// Turns off the colliders of the panel's buttons and sliders so taps are ignored. open()
		/// turns them back on.
		/// </summary>
		public void ClickGuard()
		{
			set_click_guard(true);
		}

		//! 開くボタンが押された.
		public void OnClickOpenButton()
		{
			if(m_isEnabled)
			{
				// Blocks the pause button itself while the menu is up. routine_close lifts the
				// PauseMenu bit again.
				UiPauseMenuButton.SetColliderDisable(UiPauseMenuButton.eColliderEnabledMask.PauseMenu, true);

				if(!m_isCurtainControlOff)
				{
					// An open curtain is closed now and reopened on close. If the curtain is
					// already shut but a close sequence was about to reopen it, the reopen is
					// still owed, so m_openCurtain stays true.
					if(curtain_is_open)
					{
						curtain_close();
						m_openCurtain = true;
					}
					else
					{
						m_openCurtain = false;
						if(isOpeningCurtain){
							m_openCurtain = true;
						}
					}
				}
				open();
			}
		}


		//! やめるボタンが押された
		public void OnClickQuitButton()
		{
			// Tutorial mode has no quit action. In other modes the quit is forwarded to both
			// sequences and to the tutorial skip request.
			if(m_mode != eMode.Tutorial){
				PuzzleSequence.OnClickMenuQuitButton();
				FairytalePlayerSequence.OnClickMenuQuitButton();
				PuzzleTutorialManager.SkipReq();
			}
		}


		//! 続けるボタンが押された
		public void OnClickContinueButton()
		{
			close();
		}
	

		//! BGM音量スライダー値が更新された
		public void OnUpdateVolumeBGM()
		{
			// The BGM preview plays only when the displayed step changes; see set_volume.
			set_volume(Framework.sound.eKind.BGM, m_menuSub.m_volumeLabelBGM, () => {
				CriBgmManager<Telrorex.sound.eBGM_ID>.Play(Telrorex.sound.eBGM_ID.volume_slider, 1.0f, 0.0f);
			});
		}

		//! SE音量スライダー値が更新された
		public void OnUpdateVolumeSE()
		{
			set_volume(Framework.sound.eKind.SE, m_menuSub.m_volumeLabelSE, () => {
				Util.PlayConfigSE(Framework.UiConfig.eSE.Select);
			});
		}

		//-------------------------------------------------------
		//! モード切替.
		void set_mode(eMode in_mode)
		{
			m_mode = in_mode;

			// Event mode shows the event sub-panel and every other mode shows the normal one. Both
			// expose the same button, slider and label fields.
			if(m_mode == eMode.Event)
			{
				m_menuSub = m_menuSubEvent;
				m_menuSubNormal.gameObject.SetActive(false);
				m_menuSubEvent.gameObject.SetActive(true);
			}
			else
			{
				m_menuSub = m_menuSubNormal;
				m_menuSubNormal.gameObject.SetActive(true);
				m_menuSubEvent.gameObject.SetActive(false);

			}

			m_menuSub.m_quitButtonLabel.text = LocalizationManager.Get( m_quitButtonLocalizationKeyArray[(int)in_mode] );
			// The tutorial quit button is disabled here, and set_click_guard skips it in Tutorial
			// mode so it stays disabled.
			if(m_mode == eMode.Tutorial){
				m_menuSub.m_quitButton.isEnabled = false;
			}
			// The sliders start from the sound manager's current volumes.
			m_menuSub.m_volumeSliderBGM.value = SoundManagerBase.GetKindVolume(Framework.sound.eKind.BGM);
			m_menuSub.m_volumeSliderSE.value  = SoundManagerBase.GetKindVolume(Framework.sound.eKind.SE);
		}

		void set_click_guard(bool in_onoff)
		{
			if(in_onoff)//! クリック無効状態にする
			{
				if(m_mode != eMode.Tutorial){
					m_menuSub.m_quitButton.GetComponent<Collider>().enabled = false;
				}
				m_menuSub.m_cotinueButton.GetComponent<Collider>().enabled = false;
				m_menuSub.m_volumeSliderBGM.GetComponentInChildren<Collider>().enabled = false;
				m_menuSub.m_volumeSliderSE.GetComponentInChildren<Collider>().enabled = false;
			}
			else//! クリック有効状態にする
			{
				if(m_mode != eMode.Tutorial){
					m_menuSub.m_quitButton.isEnabled = true;
				}
				m_menuSub.m_cotinueButton.isEnabled = true;
				m_menuSub.m_volumeSliderBGM.GetComponentInChildren<Collider>().enabled = true;
				m_menuSub.m_volumeSliderSE.GetComponentInChildren<Collider>().enabled = true;
			}
		}


		//! 開く
		void open()
		{
			// Does nothing if already open. Both widget alphas are set to 0 before the "in"
			// trigger fires.
			if(m_state == eState.Close)
			{
				pause();
				m_state = eState.Open;
				m_spriteBg.enabled = true;
				m_windowAnimator.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
				m_menuRoot.SetActive(true);
				m_windowWidget.alpha = 0.0f;
				m_windowAnimator.SetTrigger("in");

				set_click_guard(false);

				// Drops any pending close callback, so an interrupted "out" animation never hides
				// the root or starts routine_close.
				m_onLateUpdate = null;

				m_menuSub.OnOpen();
			}
		}

		//! 閉じる
		public void close()
		{
			// Unpausing is deferred to routine_close, which runs once the "out" animation reaches
			// a state tagged "invisible".
			if(m_state == eState.Open)
			{
				m_state = eState.Close;
				m_spriteBg.enabled = false;
				m_windowAnimator.SetTrigger("out");
				isOpeningCurtain = true;
				m_onLateUpdate = () =>
				{
					// If the menu was reopened before the animation ended, the callback removes
					// itself.
					if(m_state == eState.Open){
						m_onLateUpdate = null;
					}else{
						if( m_windowAnimator.GetCurrentAnimatorStateInfo(0).IsTag("invisible") ){
							m_menuRoot.SetActive(false);
							m_windowAnimator.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
							m_onLateUpdate = null;
							StartCoroutine(routine_close());
						}
					}
				};
			}
		}

		/// <summary>
		/// Does nothing if the sequence was cancelled. When a reopen is owed, it reopens the
		/// curtain and, in puzzle scenes, waits frame by frame for PuzzleCurtain.isOpenAll, giving
		/// up if isOpeningCurtain is cleared meanwhile. It then unpauses, frees the pause button
		/// and ends any cursor action unless the cursor is under fake control.
		/// </summary>
		private System.Collections.IEnumerator routine_close()
		{
			if(!isOpeningCurtain){
				yield break;
			}
			if(m_openCurtain && !m_isCurtainControlOff){
				curtain_open();
				if(SingletonBase<PuzzleCurtain>.Instance != null){
					while(!PuzzleCurtain.isOpenAll){
						if(!isOpeningCurtain){
							yield break;
						}
						yield return null;
					}
				}
			}
			isOpeningCurtain = false;
			unpause();

			UiPauseMenuButton.SetColliderDisable(UiPauseMenuButton.eColliderEnabledMask.PauseMenu, false);

			if(SingletonBase<PuzzleCursor>.Instance != null && !PuzzleCursor.isFakeControl){
				PuzzleCursor.ForceEndAction();
			}
		}

		//! 強制的に閉じる
		void force_close()
		{
			// Unpauses and reopens the curtain at once rather than after the animation. close()
			// then still fires "out" and schedules routine_close.
			if(m_state == eState.Open)
			{
				unpause();
				if(m_openCurtain && !m_isCurtainControlOff)
				{
					curtain_open();
				}
				close();
			}
		}

		//! カーテンを開く
		void curtain_open()
		{
			// The title curtain takes precedence when both exist. With neither present nothing
			// happens, and curtain_is_open reports false.
			if (SingletonBase<TitleCurtain>.Instance != null) {
				TitleCurtain.Open();
			} else if (SingletonBase<PuzzleCurtain>.Instance != null) {
				PuzzleCurtain.Open();
			}
		}

		//! カーテンを閉じる
		void curtain_close()
		{
			if (SingletonBase<TitleCurtain>.Instance != null) {
				TitleCurtain.Close();
			} else if (SingletonBase<PuzzleCurtain>.Instance != null) {
				PuzzleCurtain.Close();
			}
		}
		
		//! カーテンは開いているか
		bool curtain_is_open
		{
			get
			{
				if (SingletonBase<TitleCurtain>.Instance != null) {
					return TitleCurtain.isOpen;
				} else if (SingletonBase<PuzzleCurtain>.Instance != null) {
					return PuzzleCurtain.isOpen;
				}
				return false;
			}
		}

		//! 音量を設定する
		void set_volume(Framework.sound.eKind in_soundKind,  UILabel in_label, System.Action in_onChangeValue)
		{
			// UIProgressBar.current is the slider whose change event is running. When it is null
			// nothing happens.
			var slider = UIProgressBar.current;
			if(slider != null){
				string preText = in_label.text;
				// Volume is applied and saved only while the menu is open. Otherwise only the
				// label is refreshed.
				if(m_state == eState.Open){
					SoundManagerBase.SetKindVolume(in_soundKind, slider.value);
					SoundManagerBase.SaveKindVolume(in_soundKind, slider.value);
				}
				// Converts the 0..1 value to a step index. With numberOfSteps 11 and value 0.5,
				// step = (int)(0.5 * 10) = 5, shown as "5".
				int step = (int)(slider.value * ((float)(slider.numberOfSteps - 1)));
				string postText = step.ToString();
				in_label.text = postText;

				// The preview plays only if the label text changed. For example, 0.52 and 0.54
				// both give step 5, so moving between them plays nothing.
				if(m_state == eState.Open){
					if(in_onChangeValue != null){
						if(string.Compare(preText, postText) != 0){
							in_onChangeValue();
						}
					}
				}
			}
		}

		//! ポーズする
		void pause()
		{
			// Also hides the swipe sign through the Pause bit of its hide mask, which unpause
			// clears.
			Util.Pause();
			if(SingletonBase<PuzzleCutScene>.Instance != null){
				PuzzleCutScene.Pause();	// カットシーンもポーズスール
			}
			UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.Pause, true);
		}

		//! ポーズ解除する
		void unpause()
		{
			// Saves both current volumes before resuming.
			SoundManagerBase.SaveKindVolume(Framework.sound.eKind.BGM);
			SoundManagerBase.SaveKindVolume(Framework.sound.eKind.SE);

			Util.Unpause();
			if(SingletonBase<PuzzleCutScene>.Instance != null){
				PuzzleCutScene.Resume();	// カットシーンも解除
			}
			if(SingletonBase<PuzzleRiver>.Instance != null){
				PuzzleRiver.ResetSwipePaging();
			}
			UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.Pause, false);
		}
	}
}
