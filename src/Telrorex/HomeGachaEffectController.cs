/*
 * Runs the reveal of one gacha result as a chain of steps. Update ticks a TinyMode each frame, and
 * the step last passed to Req runs until it requests the next: wait for the stage to ask for input
 * or for skip, show the action prompt and listen for swipe or tap, wait for that action, wait for
 * the stage effect to end, show the appearance and doll, then wait for the information card and
 * end the chain. Assigning UI hooks up the skip, share and doll-click handlers. SetParams should
 * run before StartEffect or DisplayNextGachaResult. Callbacks and coroutines talk to the steps
 * only through the _bAction, _bSkip and _bFinish flags.
 */
using System.Collections;
using Framework;
using Telrorex.Network;
using UnityEngine;

namespace Telrorex
{
    public class HomeGachaEffectController : MonoBehaviour
    {
        [SerializeField]
        private HomeGachaEffectUI _ui;

        /// <summary>
        /// The stage effect being driven; the steps poll its IsWaitingForInput and IsEffectEnd.
        /// </summary>
        public HomeGachaStage Stage { get; set; }

        public HomeGachaEffectUI UI
        {
            get
            {
                return this._ui;
            }
            set
            {
                this._ui = value;
                // Each assignment adds these handlers to the new UI's buttons and doll.
                this._ui.SkipButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.callbackOnSkipBtnClicked)));
                this._ui.ShareButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.callbackOnShareBtnClicked)));
                this._ui.Doll.onShowCharacterInfo += new System.Action(this.callbackOnShowCharacterInfo);
            }
        }

        /// <summary>
        /// Set only by Finish, cleared by Reset and DisplayNextGachaResult, and reported by
        /// isFinished.
        /// </summary>
        private bool _bFinish;

        /// <summary>
        /// Set by the swipe and tap callbacks or at the end of co_skip; seq_action_wait polls it.
        /// </summary>
        private bool _bAction;

        /// <summary>
        /// Set by the skip button; it lets both waiting steps move on without stage input or player
        /// action.
        /// </summary>
        private bool _bSkip;

        /// <summary>
        /// Holds the current step; the chain ends by requesting null.
        /// </summary>
        private TinyMode _seq_func = new TinyMode();

        private Telrorex.Network.GachaResultData _data;

        /// <summary>
        /// The running co_skip, kept so Reset can stop a skip still in progress.
        /// </summary>
        private Coroutine _skip_handle;

        /// <summary>
        /// True while co_share runs, so seq_appearance_wait does not bring the share button back
        /// during a post.
        /// </summary>
        private bool _bShareing;

        /// <summary>
        /// While set, seq_appearance_wait never shows the share button.
        /// </summary>
        private bool _bTutorial;

        public bool Tutorial
        {
            get
            {
                return this._bTutorial;
            }
            set
            {
                this._bTutorial = value;
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
            this._seq_func.Exec(Time.deltaTime);
        }

        /// <summary>
        /// Stores the result for callbackOnShowCharacterInfo and fills the information and
        /// appearance panels from it.
        /// </summary>
        public void SetParams(Telrorex.Network.GachaResultData data)
        {
            this._data = data;
            this.UI.Information.Set(data);
            this.UI.Apperance.Set(data);
        }

        public void StartEffect()
        {
            // Clears the flags, listeners and panels left by an earlier run before the first step
            // is requested.
            this.Reset();
            this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_wait_for_input_seq));
            // In the first-character sequences the effect cannot be skipped.
            if (HomeGacha.Sequence == HomeGacha.eSequence.GetFirstCharacter
            || HomeGacha.Sequence == HomeGacha.eSequence.GetFirstCharacterAtHome)
            {
                this.UI.SkipButton.Visible = false;
            }
            this.Stage.StartEffect();
        }

        /// <summary>
        /// Starts a later result at the last step. The stage and action steps are bypassed, and the
        /// card replays at speed 1.
        /// </summary>
        public void DisplayNextGachaResult()
        {
            this._bFinish = false;
            this.UI.Information.Play(1f);
            // Item prizes show no doll.
            this.UI.Doll.Visible = !this.UI.Doll.isItem;
            this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_appearance_wait));
        }

        public void Reset()
        {
            this._bAction = false;
            this._bFinish = false;
            this._bSkip = false;
            // Removes the listener that seq_action_play added for the current action type.
            if (UI.Action.Type == HomeGachaEffectAction.eType.Swipe)
            {
                SwipeDetector.Right -= new SwipeDetector.Callback(this.callbackOnSwipedRight);
            }
            else
            {
                UI.Action.TapButton.onClick.Remove(new EventDelegate(new EventDelegate.Callback(callbackOnTap)));
            }
            if (this._skip_handle != null)
            {
                base.StopCoroutine(this._skip_handle);
            }
            this.Stage.Reset();
            this.UI.Action.Stop();
            this.UI.Apperance.Stop();
            this.UI.Information.Stop();
            this.UI.Doll.Visible = false;
            this.UI.ShareButton.Visible = false;
        }

        /// <summary>
        /// A lighter reset that only hides the doll, share button and card; flags and stage are
        /// left as they are.
        /// </summary>
        public void ResetForNextGacha()
        {
            this.UI.Doll.Visible = false;
            this.UI.ShareButton.Visible = false;
            this.UI.Information.Stop();
        }

        /// <summary>
        /// Marks the result as done and stops the step chain. HomeGachaEffectInformation.OnClick_OK
        /// calls this.
        /// </summary>
        public void Finish()
        {
            this._bFinish = true;
            this._seq_func.Req(null);
        }

        public bool isFinished()
        {
            return this._bFinish;
        }

        private void callbackOnSkipBtnClicked()
        {
            this._bSkip = true;
            this.UI.SkipButton.Visible = false;
            // Fades out and back over 0.5 s each, and the stage is skipped in between.
            this._skip_handle = StartCoroutine(co_skip(0.5f));
        }

        private void callbackOnShareBtnClicked()
        {
            StartCoroutine(this.co_share());
        }

        private void callbackOnSwipedRight(SwipeDetector.SwipeInfo info)
        {
            this._bAction = true;
        }

        private void callbackOnTap()
        {
            this._bAction = true;
        }

        private void callbackOnShowCharacterInfo()
        {
            // A room item (prize type 1000) opens no character window.
            if (this._data.prize.prize_type != (int)GameDef.ePRIZE_TYPE.ROOMITEM)
            {
                // Relies on _data from SetParams; the window also gets the skill exp, exp needed,
                // level and max level.
                var window = UiWindowFactory.OpenCharaInfo(CharaInfoWindow.charaInfoType.gacha, null, this._data.character_id);
                window.InstanceAs<CharaInfoWindow>().SetSkillParamText(this._data.skill.exp, this._data.skill.need_exp, this._data.skill.lv, this._data.skill.max_lv);
            }
        }

        private void seq_wait_for_input_seq()
        {
            // Skipping goes past the wait even if the stage never asks for input.
            if (this.Stage.IsWaitingForInput || this._bSkip)
            {
                this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_action_play));
            }
        }

        /// <summary>
        /// Hides the skip and share buttons, starts the action prompt, and listens for the input
        /// the prompt uses.
        /// </summary>
        private void seq_action_play()
        {
            this.UI.SkipButton.Visible = false;
            this.UI.ShareButton.Visible = false;
            this.UI.Action.Play(this._bSkip);
            if (this.UI.Action.Type == HomeGachaEffectAction.eType.Swipe)
            {
                SwipeDetector.Right += new SwipeDetector.Callback(this.callbackOnSwipedRight);
            }
            else
            {
                this.UI.Action.TapButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.callbackOnTap)));
            }
            this.UI.Action.Play(this._bSkip);
            this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_action_wait));
        }

        private void seq_action_wait()
        {
            bool actionDone = false;
            // A real action advances the stage. A skip does not, because co_skip drives the stage
            // with Stage.Skip.
            if (this._bAction)
            {
                actionDone = true;
                this.Stage.AdvanceEffectSeq();
            }
            else if (this._bSkip)
            {
                actionDone = true;
            }
            if (actionDone)
            {
                this.UI.Action.Stop();
                this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_wait_for_end));
            }
        }

        private void seq_wait_for_end()
        {
            // Holds here until the stage effect, played or skipped, reports its end.
            if (this.Stage.IsEffectEnd)
            {
                this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_appearance_play));
            }
        }

        private void seq_appearance_play()
        {
            this.UI.Apperance.Play();
            HomeGacha.Notify(HomeGacha.eEvent.OnAppearCharacter);
            this.UI.Doll.Visible = !this.UI.Doll.isItem;
            // During the purchase tutorial the doll stays hidden even for a character.
            if (HomeManager.Instance != null && HomeManager.Instance.tutorialPurchaseGacha)
            {
                this.UI.Doll.Visible = false;
            }
            this._seq_func.Req(new TinyMode.ModeFuncDelegate(this.seq_appearance_wait));
        }

        /// <summary>
        /// Each frame, once the card is finished, shows the share button unless it is already
        /// shown, a post is under way, or a tutorial is running. The chain ends when the appearance
        /// is finished too. _bFinish stays false until Finish.
        /// </summary>
        private void seq_appearance_wait()
        {
            if (this.UI.Information.IsFinished())
            {
                if (!this.UI.ShareButton.Visible && !this._bShareing && !this.Tutorial)
                {
                    if (HomeManager.Instance == null || !HomeManager.Instance.tutorialPurchaseGacha)
                    {
                        this.UI.ShareButton.Visible = true;
                    }
                }
                if (this.UI.Apperance.IsFinished())
                {
                    this._seq_func.Req(null);
                }
            }
        }

        /// <summary>
        /// Fades to black, skips the stage and waits for it to end, then sets _bAction and fades
        /// back in. If seq_action_wait is still waiting, it then takes the action branch and
        /// advances the stage.
        /// </summary>
        private IEnumerator co_skip(float fade_time)
        {
            Fade.Start(Color.black, fade_time);
            while (!Fade.IsDone)
            {
                yield return null;
            }
            this.Stage.Skip();
            while (!this.Stage.IsEffectEnd)
            {
                yield return null;
            }
            this._bAction = true;
            Fade.Start(Color.clear, fade_time);
        }

        /// <summary>
        /// Hides the share button and the card's buttons while the post runs, then restores each
        /// button to the active state it had before.
        /// </summary>
        private IEnumerator co_share()
        {
            this._bShareing = true;
            bool activeBtnOK = UI.Information.OKButton.gameObject.activeSelf;
            bool activeBtnRetry = UI.Information.RetryButton.gameObject.activeSelf;
            bool activeBtnBack = UI.Information.BackButton.gameObject.activeSelf;
            UI.ShareButton.Visible = false;
            UI.Information.OKButton.gameObject.SetActive(false);
            UI.Information.RetryButton.gameObject.SetActive(false);
            UI.Information.BackButton.gameObject.SetActive(false);
            yield return StartCoroutine(
                SNSPostManager.Instance.Post(
                  "DIALOG_SHARE_GACHA_TITLE",
                  "DIALOG_SHARE_GACHA_MESSAGE",
                  "DIALOG_SHARE_GACHA_POST_MSG"));
            // The button was on screen to be pressed, so it is shown again unconditionally.
            UI.ShareButton.Visible = true;
            UI.Information.OKButton.gameObject.SetActive(activeBtnOK);
            UI.Information.RetryButton.gameObject.SetActive(activeBtnRetry);
            UI.Information.BackButton.gameObject.SetActive(activeBtnBack);
            this._bShareing = false;
        }
    }
}
