/*
 * Links the player's game account to a social network account (Facebook, Google Play Games or Game
 * Center), keeps that network's achievements in step with local progress, and turns referral links
 * into invite rewards. Login coroutines sign in to the network, build a prefixed social id such as
 * "facebook_…", compare it with the saved SaveContext.SNAccount, and then link, relink or switch
 * accounts through the game server. Update runs every frame through three phases. It loads the
 * network's achievements, then posts one pending achievement at a time, then uploads achievement
 * progress to the game server. Each phase has its own busy flag and countdown. ResetGameLogin and
 * ResetSNLogin bump two login counters, and network callbacks compare them with the value captured
 * when the request went out, so results that arrive after a re-login are ignored. The LoginMethod
 * setter also switches Social.Active, so it must point at the right platform before any Social.*
 * call runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

namespace Telrorex
{

    //*======================================
    //  SN VALIDATE CONTROLLER
    //*======================================
    public class SNManager : Framework.SingletonBase<SNManager> 
    {
        //*-----------------------------------
        // Const
        //*-----------------------------------
        private const float c_loadAchievementDelayTime = 5.0f;
        /// <summary>
        /// Seconds Update waits before posting the next achievement. It is re-armed after every
        /// post callback, after a successful load, and whenever AchievementManager has no id to
        /// post.
        /// </summary>
        private const float c_postAchievementDelayTime = 5.0f;
        /// <summary>
        /// Seconds Update waits before retrying the server progress sync. It is re-armed after each
        /// sync response that still belongs to the current game login, whether the sync succeeded
        /// or failed.
        /// </summary>
        private const float c_syncAchievementDelayTime = 5.0f;

        //*-----------------------------------
        // Param
        //*-----------------------------------
        private string m_sn_id = string.Empty;          // sn account id
        /// <summary>
        /// Game account id returned by the server from the set-id and lookup requests.
        /// Coroutine_SwitchAccountID sends it, and Coroutine_ChangeAccount writes it to
        /// SaveContext.loginAccount.
        /// </summary>
        private string m_account_id = string.Empty;     // game account id
        private string m_email = string.Empty;          // my email
        /// <summary>
        /// Backing field for LoginMethod. Write through the property so that Social.Active and
        /// m_isValidLogin stay in step with it.
        /// </summary>
        private LoginMethodType m_loginMethod;          // login method
        /// <summary>
        /// Null while a Facebook app invite is pending. It is empty after a failure or cancel, and
        /// holds the SDK's raw result text on success.
        /// </summary>
        private string m_inviteResult = string.Empty;   // invite result
        /// <summary>
        /// Written only by FBHandleFeedShare: empty on a null, failed, cancelled or empty result,
        /// otherwise the raw result text.
        /// </summary>
        private string m_feedShareResult = string.Empty;// feed share result
        /// <summary>
        /// Null while Coroutine_GPGetUserId is polling for an access token, and empty when none
        /// came. Coroutine_UpdateGPFriend does nothing while it is null or empty.
        /// </summary>
        private string m_googleToken = string.Empty;    // google token
        /// <summary>
        /// Set from the current Facebook token's permission list. Update requires it before posting
        /// Facebook achievements, PostLeaderboard requires it before posting a Facebook score, and
        /// the image share asks for it when it is false.
        /// </summary>
        private bool m_hasFacebookPublishPermission;    // has facebook publish permission or not
        /// <summary>
        /// Null while a photo upload is pending; Coroutine_Share_Image_Facebook polls for that. It
        /// becomes empty after a failed upload and holds the photo id from the Graph response after
        /// a successful one.
        /// </summary>
        private string m_photo_id = string.Empty;       // photo post result

        /// <summary>
        /// Switching the login method also switches the Unity social platform, because
        /// Social.LoadAchievements, ReportProgress, ReportScore and localUser all go through
        /// Social.Active.
        /// </summary>
        public LoginMethodType LoginMethod
        {
            get { return m_loginMethod; }
            set 
            {
                // Assigning the current value does nothing. Re-assigning GOOGLE_PLAY does not call
                // Activate again, and assigning NONE while already NONE leaves m_isValidLogin as
                // it is.
                if(value != m_loginMethod)
                {
                    m_loginMethod = value;
                    // Dropping to NONE always withdraws login validity, so every failure path that
                    // sets NONE also stops Update's load and post phases.
                    if(m_loginMethod == LoginMethodType.NONE)
                    {
                        m_isValidLogin = false;
                    }
                    if(m_loginMethod == LoginMethodType.GOOGLE_PLAY)
                    {
                        // Makes the Play Games platform Social.Active, so that Social.localUser is
                        // a PlayGamesLocalUser from then on.
                        GooglePlayGames.PlayGamesPlatform.Activate();
                    }
                    else
                    {
                        // Restores the platform that Start recorded before any switch to Play
                        // Games. Facebook, Game Center and NONE all use that platform.
                        Social.Active = defaultSocialPlatform;
                    }
                }
            }
        }
        /// <summary>
        /// Prize pack id from the last successful invite reward response. It is static, so it
        /// survives independently of this instance.
        /// </summary>
        public static int inviteRewardID = 0;
        /// <summary>
        /// Info message from the last successful invite reward response, stored alongside
        /// inviteRewardID.
        /// </summary>
        public static string inviteInfoMsg = string.Empty;

        //*-----------------------------------
        // Param for Login Status
        //*-----------------------------------
        private int m_login_status;      // sn login status

        //*-----------------------------------
        // Param for achievements
        //*-----------------------------------
        public int LoginStatus
        {
            // Raw status: -1 while an authentication coroutine is waiting, otherwise a
            // LoginStatusType value cast to int.
            get { return m_login_status; }
        }

        /// <summary>
        /// True only once the signed-in network id has matched SaveContext.SNAccount or the server
        /// has linked it. Update's load and post phases, GetEmail and PostLeaderboard all require
        /// it.
        /// </summary>
        private bool m_isValidLogin;                    // sn login validity
        public bool IsValidLogin
        {
            get { return m_isValidLogin; }
        }

        /// <summary>
        /// Set by Coroutine_CheckSnPreLogin when the signed-in network id differs from the saved
        /// one. Coroutine_CheckSnPostLogin then runs Coroutine_SetSnID, once a game login exists.
        /// </summary>
        private bool m_shouldChangeSnId;                // post login sn change flag

        /// <summary>
        /// True after one successful achievement load for the current network login. Update keys on
        /// it to switch from the load phase to the post phase, and both resets clear it.
        /// </summary>
        private bool m_hasAchievements;                 // sn achievements loaded
        /// <summary>
        /// Stops Update from starting a second load while one is in flight. The load handlers clear
        /// it, and so do both resets.
        /// </summary>
        private bool m_isLoadingAchievements;           // sn achievements loading flag
        /// <summary>
        /// Countdown in seconds before the next load. A reset leaves it at 0, so the first eligible
        /// frame loads at once; a failed load sets it to 5.0.
        /// </summary>
        private float m_loadAchievementWaitTime;        // sn achievements loading waiting count
        private bool m_isPostingAchievements;           // sn achievements posting flag
        private float m_postAchievementWaitTime;        // sn achievements posting waiting count
        private bool m_isSyncingAchievements;           // sn achievements syncing flag
        private float m_syncAchievementWaitTime;        // sn achievements syncing waiting count
        /// <summary>
        /// Starts paused, so no server sync happens until ResumeAchievementSync is called. Pausing
        /// does not stop the network load and post phases.
        /// </summary>
        private bool m_isPauseAchievementSync = true;

        /// <summary>
        /// Last AchievementManager.achievementSyncVersion that was uploaded, or that needed no
        /// upload. Update syncs only while this differs from the current counter.
        /// </summary>
        private int m_achievementSyncVersion;           // sn achievement sync counter ( last )
        /// <summary>
        /// Incremented by ResetGameLogin only. The server sync callback compares it with the value
        /// it captured and discards results from an earlier game login.
        /// </summary>
        private int m_achievementGameLoginId = 0;       // sn achievement game login counter
        /// <summary>
        /// Incremented by both resets. Load and post callbacks compare it with the value captured
        /// when the request started, so a stale result cannot mark achievements loaded or posted.
        /// </summary>
        private int m_achievementSNLoginId = 0;         // sn achievement game sn login counter

        //Invite
        public enum InviteState
        {
            /// <summary>
            /// WAIT_FOR_INIT lasts until the Branch session callback. GET_REWARD means an inviter
            /// was found, WAIT_FOR_REWARD means the reward request is running, and IDLE means there
            /// is nothing left to do.
            /// </summary>
            WAIT_FOR_INIT,
            GET_REWARD,
            WAIT_FOR_REWARD,
            IDLE,
        }

        public enum LoginMethodType
        {
            /// <summary>
            /// NONE means no social network is in use. The other values match the id prefixes
            /// "facebook_", "google_" and "gamecenter_", which the check and link coroutines map
            /// back to a method.
            /// </summary>
            NONE,
            FACEBOOK,
            GOOGLE_PLAY,
            GAME_CENTER,
        }

        /// <summary>
        /// Set to WAIT_FOR_INIT in Start. The Branch callback moves it to GET_REWARD or IDLE, and
        /// Update carries GET_REWARD through to IDLE.
        /// </summary>
        private InviteState inviteState;
        /// <summary>
        /// Value of the "inviter" key in the latest Branch referring parameters. The reward
        /// callback clears it.
        /// </summary>
        private string inviter;
        /// <summary>
        /// Callback for the invite reward request. The server response handler reads this field
        /// rather than its own argument, so a later GetInviteReward call replaces the callback an
        /// earlier request will fire.
        /// </summary>
        private System.Action<bool> inviteResultCallback;

        /// <summary>
        /// Social.Active as Start found it, before the LoginMethod setter can switch to Play Games.
        /// The setter restores it for every method other than GOOGLE_PLAY.
        /// </summary>
        private ISocialPlatform defaultSocialPlatform;

        //*-----------------------------------
        // Unity Methods
        //*-----------------------------------
        protected override void OnSingletonAwake()
        {
        }

        /// <summary>
        /// Gives the email only for a validated Facebook or Game Center login. Google Play returns
        /// empty here even though Coroutine_GPGetUserId stores the account email.
        /// </summary>
        public string GetEmail()
        {
            if(LoginMethod == LoginMethodType.FACEBOOK || LoginMethod == LoginMethodType.GAME_CENTER)
            {
                if(m_isValidLogin)
                    return m_email;
            }
            return string.Empty;
        }

        public InviteState GetInviteState()
        {
            return inviteState;
        }

        /// <summary>
        /// Null while an upload is pending, empty after a failure, otherwise the Graph photo id.
        /// Callers can tell all three apart.
        /// </summary>
        public string GetPostPhotoResult()
        {
            return m_photo_id;
        }

        /// <summary>
        /// Stops only the game-server sync phase in Update. Network achievement loading and posting
        /// keep running.
        /// </summary>
        public void PauseAchievementSync()
        {
            m_isPauseAchievementSync = true;
        }

        /// <summary>
        /// Lets the server sync phase run. It still waits for a game login and for a version
        /// change.
        /// </summary>
        public void ResumeAchievementSync()
        {
            m_isPauseAchievementSync = false;
        }

        /// <summary>
        /// Starts a fresh game session. It clears the state of all three achievement phases and
        /// sets the synced version to -1, so the next unpaused Update compares the versions again.
        /// It drops the login method and bumps both counters, so every callback still in flight is
        /// ignored.
        /// </summary>
        public void ResetGameLogin()
        {
            m_hasAchievements = false;
            m_isLoadingAchievements = false;
            m_loadAchievementWaitTime = 0.0f;
            m_isPostingAchievements = false;
            m_postAchievementWaitTime = 0.0f;
            m_isSyncingAchievements = false;
            m_syncAchievementWaitTime = 0.0f;

            // -1 makes Update's version test see a difference unless AchievementManager's counter
            // is also -1.
            m_achievementSyncVersion = -1;
            // Because the setter ignores same-value writes, this clears m_isValidLogin only if a
            // method was set.
            LoginMethod = LoginMethodType.NONE;
            m_achievementGameLoginId++;
            m_achievementSNLoginId++;
        }

        /// <summary>
        /// Used when only the network link changes while the game session continues. It clears the
        /// load and post state and bumps only the network counter, so any server sync in flight and
        /// its game counter stay valid.
        /// </summary>
        public void ResetSNLogin()
        {
            m_hasAchievements = false;
            m_isLoadingAchievements = false;
            m_loadAchievementWaitTime = 0.0f;
            m_isPostingAchievements = false;
            m_postAchievementWaitTime = 0.0f;

            m_achievementSNLoginId++;
        }

        /// <summary>
        /// Order matters here. The reset comes first, then Branch starts the referral session that
        /// drives inviteState, then Facebook is initialised or activated, then Play Games is
        /// configured. Social.Active is recorded last, before any LoginMethod change can switch it.
        /// </summary>
        void Start()
        {
            ResetGameLogin();
            inviteState = InviteState.WAIT_FOR_INIT;
            Branch.setDebug();
            Branch.initSession(BranchCallbackWithParams);

            // Init FB
            if(FB.IsInitialized)
            {
                // On the device models listed in isForceWebLogin, the Android Facebook SDK is told
                // to use web login before the app is activated.
                if(isForceWebLogin())
                {
                    forceWebLogin();
                }
                // The SDK was already initialised, so there is no init callback; the app is
                // activated directly.
                FB.ActivateApp();
            }
            else
            {
                // Asynchronous. OnFacebookInitComplete then does the same force-web check and
                // ActivateApp that the already-initialised branch does.
                FB.Init(OnFacebookInitComplete, OnFacebookHideUnity, null);
            }

            // Init Google Play
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().RequireGooglePlus().Build();
            // Only registers the configured Play Games instance. Activation as Social.Active waits
            // until LoginMethod becomes GOOGLE_PLAY.
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            // At this point the LoginMethod setter has not switched platforms, because
            // ResetGameLogin's NONE matched the default NONE.
            defaultSocialPlatform = Social.Active;
        }

        void OnFacebookInitComplete()
        {
            // Same device check as the already-initialised branch in Start, run once the SDK
            // reports that init is done.
            if(isForceWebLogin())
            {
                forceWebLogin();
            }
            FB.ActivateApp();
        }

        void OnFacebookHideUnity(bool isGameShown)
        {
        }

        /// <summary>
        /// Ends Branch's startup wait: any error gives IDLE. Otherwise it searches the latest
        /// referring parameters for an "inviter" key, and a non-empty value moves the state to
        /// GET_REWARD for Update to act on.
        /// </summary>
        private void BranchCallbackWithParams(Dictionary<string, object> parameters, string error)
        {
            if(error != null)
            {
                inviteState = InviteState.IDLE;
            }
            else
            {
                // Cleared first, so a missing key, or a value whose ToString is empty, leads to
                // IDLE.
                inviter = null;
                // The dictionary passed to the callback is replaced by the latest referring
                // parameters, and only those are searched.
                parameters = Branch.getLatestReferringParams();
                foreach(KeyValuePair<string, object> item in parameters)
                {
                    var key = item.Key;
                    // Exact, case-sensitive key match. The value is stored through ToString, so a
                    // non-string value becomes its text form.
                    if(key.Equals("inviter")) {
                        inviter = item.Value.ToString();
                    }
                }

                if(!string.IsNullOrEmpty(inviter))
                {
                    inviteState = InviteState.GET_REWARD;
                }
                else
                {
                    inviteState = InviteState.IDLE;
                }
            }
        }

        /// <summary>
        /// Runs each frame. The invite state machine goes first, then three independent achievement
        /// phases, and each phase may start at most one asynchronous request per frame.
        /// </summary>
        private void Update()
        {
            // Only GET_REWARD does work here. WAIT_FOR_INIT waits for Branch, WAIT_FOR_REWARD
            // waits for the reward callback, and IDLE is final.
            switch(inviteState)
            {
            case InviteState.WAIT_FOR_INIT:
                break;
            case InviteState.GET_REWARD:
                if(!string.IsNullOrEmpty(inviter))
                {
                    // The callback ignores the result, so success or failure alike ends in IDLE
                    // with no retry.
                    GetInviteReward(inviter, (bool transactionComplete) => {
                        inviter = null;
                        inviteState = InviteState.IDLE;
                    });
                    // Moving out of GET_REWARD stops the next frame from starting a second reward
                    // request.
                    inviteState = InviteState.WAIT_FOR_REWARD;
                }
                else
                {
                    inviteState = InviteState.IDLE;
                }
                break;
            default:
                break;
            }

            // Load phase: needs a game login, no achievements loaded yet and no load running. The
            // branch is picked by LoginMethod. Game Center skips IsLoggedIn because that method
            // always returns true for it.
            if(LoginManager.isLoggedIn && !m_hasAchievements && !m_isLoadingAchievements)
            {
                // Check achievement loaded
                if(LoginMethod == LoginMethodType.GOOGLE_PLAY &&
                    m_isValidLogin && IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                {
                    // Wait for delay
                    m_loadAchievementWaitTime -= Time.deltaTime;
                    // Counts down in real frame time. After a failed load the value is 5.0, so at
                    // 60 fps about 300 frames pass before the next attempt.
                    if (m_loadAchievementWaitTime <= 0.0f)
                    {
                        // Clamped to 0 so that a negative remainder does not shorten the next
                        // delay.
                        m_loadAchievementWaitTime = 0.0f;
                        // Start load achievement
                        m_isLoadingAchievements = true;

                        // Start load achievement ( Google Play )
                        int snLoginId = m_achievementSNLoginId;
                        // Goes through Social.Active, which the LoginMethod setter made the Play
                        // Games platform. The callback repeats every entry condition and also
                        // checks the captured network counter; if any of them fails, the result is
                        // dropped.
                        Social.LoadAchievements(delegate(IAchievement[] achievements)
                        {
                            if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.GOOGLE_PLAY &&
                                m_isValidLogin && IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                            {
                                GPHandleLoadAchievements(achievements);
                            }
                        });
                    }
                }
                else if(LoginMethod == LoginMethodType.GAME_CENTER &&
                    m_isValidLogin)
                {
                    // Wait for delay
                    m_loadAchievementWaitTime -= Time.deltaTime;
                    if (m_loadAchievementWaitTime <= 0.0f)
                    {
                        m_loadAchievementWaitTime = 0.0f;
                        // Start load achievement
                        m_isLoadingAchievements = true;

                        // Start load achievement ( Game Center )
                        int snLoginId = m_achievementSNLoginId;
                        // Same guarded load as Google Play, but through the default platform that
                        // Start recorded, with Game Center's handler.
                        Social.LoadAchievements(delegate(IAchievement[] achievements)
                        {
                            if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.GAME_CENTER &&
                                m_isValidLogin)
                            {
                                GCHandleLoadAchievements(achievements);
                            }
                        });
                    }
                }
                else if(LoginMethod == LoginMethodType.FACEBOOK &&
                    m_isValidLogin && IsLoggedIn(LoginMethodType.FACEBOOK))
                {
                    // Wait for delay
                    m_loadAchievementWaitTime -= Time.deltaTime;
                    if (m_loadAchievementWaitTime <= 0.0f)
                    {
                        m_loadAchievementWaitTime = 0.0f;
                        // Start load achievement
                        m_isLoadingAchievements = true;

                        // Start load achievement ( Facebook )
                        int snLoginId = m_achievementSNLoginId;
                        // Graph API GET of the player's achievements. The guarded callback passes
                        // the whole result to FBHandleLoadAchievements, which hands its raw JSON
                        // to AchievementManager.
                        Facebook.Unity.FB.API("/me/achievements", HttpMethod.GET, delegate(IGraphResult result)
                        {
                            if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.FACEBOOK &&
                                m_isValidLogin && IsLoggedIn(LoginMethodType.FACEBOOK))
                            {
                                FBHandleLoadAchievements(result);
                            }
                        });
                    }
                }
            }
        
            // Post phase: starts only after a successful load and with no post running. Each cycle
            // posts at most one id, which AchievementManager chooses, and every outcome re-arms
            // the 5 second delay.
            if(LoginManager.isLoggedIn && m_hasAchievements && !m_isPostingAchievements)
            {
                // Check achievement posted
                if(LoginMethod == LoginMethodType.GOOGLE_PLAY && 
                    m_isValidLogin && IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                {
                    // Wait for delay
                    m_postAchievementWaitTime -= Time.deltaTime;
                    // Counts down from the value set by the load handler, so the first post comes
                    // 5 seconds after a successful load.
                    if (m_postAchievementWaitTime <= 0.0f)
                    {
                        m_postAchievementWaitTime = 0.0f;
                        // Start post achievement
                        m_isPostingAchievements = true;

                        // Start post achievement ( Google Play )
                        string id = AchievementManager.GetGPSyncId();
                        // An empty id means nothing is waiting to post. The busy flag is cleared
                        // and the check runs again in 5 seconds, without any request.
                        if (!string.IsNullOrEmpty(id))
                        {
                            int snLoginId = m_achievementSNLoginId;
                            // Progress 100.0 reports the achievement as fully complete. The
                            // guarded callback then records success or failure.
                            Social.ReportProgress(id, 100.0f, delegate(bool success)
                            {
                                if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.GOOGLE_PLAY &&
                                    m_isValidLogin && IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                                {
                                    GPHandlePostAchievement(id, success);
                                }
                            });
                        }
                        else
                        {
                            m_isPostingAchievements = false;
                            // Same effect as a finished post: the next id is asked for in 5
                            // seconds.
                            m_postAchievementWaitTime = c_postAchievementDelayTime;
                        }
                    }
                }
                else if (LoginMethod == LoginMethodType.GAME_CENTER && 
                    m_isValidLogin)
                {
                    // Wait for delay
                    m_postAchievementWaitTime -= Time.deltaTime;
                    if (m_postAchievementWaitTime <= 0.0f)
                    {
                        m_postAchievementWaitTime = 0.0f;
                        // Start post achievement
                        m_isPostingAchievements = true;

                        // Start post achievement ( Game Center )
                        string id = AchievementManager.GetGCSyncId();
                        if (!string.IsNullOrEmpty(id))
                        {
                            int snLoginId = m_achievementSNLoginId;
                            // Same one-at-a-time post as Google Play, through the default
                            // platform, using AchievementManager's Game Center id.
                            Social.ReportProgress(id, 100.0f, delegate(bool success)
                            {
                                if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.GAME_CENTER &&
                                    m_isValidLogin)
                                {
                                    GCHandlePostAchievement(id, success);
                                }
                            });
                        }
                        else
                        {
                            m_isPostingAchievements = false;
                            m_postAchievementWaitTime = c_postAchievementDelayTime;
                        }
                    }
                }
                else if(LoginMethod == LoginMethodType.FACEBOOK && 
                    m_isValidLogin && m_hasFacebookPublishPermission && IsLoggedIn(LoginMethodType.FACEBOOK))
                {
                    // Wait for delay
                    m_postAchievementWaitTime -= Time.deltaTime;
                    if (m_postAchievementWaitTime <= 0.0f)
                    {
                        m_postAchievementWaitTime = 0.0f;
                        // Start post achievement
                        m_isPostingAchievements = true;

                        // Start post achievement ( Facebook )
                        string id = AchievementManager.GetFBSyncId();
                        if (!string.IsNullOrEmpty(id))
                        {
                            int snLoginId = m_achievementSNLoginId;
                            // The Graph POST sends the achievement id in the form field
                            // "achievement".
                            var fd = new Dictionary<string, string>();
                            fd.Add("achievement", id);
                            Facebook.Unity.FB.API("/me/achievements", HttpMethod.POST, delegate(IGraphResult result)
                            {
                                if (LoginManager.isLoggedIn && snLoginId == m_achievementSNLoginId && LoginMethod == LoginMethodType.FACEBOOK &&
                                    m_isValidLogin && IsLoggedIn(LoginMethodType.FACEBOOK))
                                {
                                    FBHandlePostAchievement(result, id);
                                }
                            }, fd);
                        }
                        else
                        {
                            m_isPostingAchievements = false;
                            m_postAchievementWaitTime = c_postAchievementDelayTime;
                        }
                    }
                }
            }

            // Server sync phase: independent of the social network. It needs a game login, an
            // unpaused sync, a local version different from the last synced one, and no sync
            // running.
            if(LoginManager.isLoggedIn && !m_isPauseAchievementSync && m_achievementSyncVersion != AchievementManager.achievementSyncVersion && !m_isSyncingAchievements)
            {
                // Check achievement synced
                if(AchievementManager.NeedSyncServerAchievement())
                {
                    // Wait for delay
                    m_syncAchievementWaitTime -= Time.deltaTime;
                    // After a response the wait is 5 seconds; after a reset it is 0, so the first
                    // sync is immediate.
                    if (m_syncAchievementWaitTime <= 0.0f)
                    {
                        m_syncAchievementWaitTime = 0.0f;
                        // Set before the request, so later frames skip this block until the
                        // response clears it.
                        m_isSyncingAchievements = true;

                        // Sync achievements to server.
                        Framework.SimServerComm sync_comm = gameObject.AddComponent<Framework.SimServerComm>();
                        // Background sync, so no loading indicator is shown.
                        sync_comm.showIndicator = false;
                        // The version and the progress text are captured when the request is sent.
                        // If progress changes while it is in flight, for example from version 7 to
                        // 8, success records 7, which still differs from 8, and another sync
                        // follows.
                        int nextSyncVersion = AchievementManager.achievementSyncVersion;
                        int gameLoginId = m_achievementGameLoginId;
                        string progress = Framework.SaveContext.achievementProgress;
                        sync_comm.RequestComm(
                            Telrorex.Network.GameAchievementSetRequest.Create(progress),
                            delegate(bool success, Framework.ServerWebResponse response) {
                                if(LoginManager.isLoggedIn && m_achievementGameLoginId == gameLoginId) { // make sure player didn't re-login before sync complete
                                    if(success)
                                    {
                                        m_achievementSyncVersion = nextSyncVersion;
                                        // The uploaded text becomes the server copy that
                                        // AchievementManager compares against.
                                        AchievementManager.serverAchievement = progress;
                                    }
                                    // Runs after success and failure alike, so a failed upload is
                                    // retried 5 seconds later. A stale response skips this and the
                                    // version update.
                                    m_syncAchievementWaitTime = c_syncAchievementDelayTime;
                                }
                                // Cleared even for a stale response, so the new session's sync is
                                // never blocked.
                                m_isSyncingAchievements = false;
                            },
                            null, null, true);
                    }
                }
                else
                {
                    // No upload is needed for this version. Recording it stops the check until the
                    // counter changes again.
                    m_achievementSyncVersion = AchievementManager.achievementSyncVersion;
                }
            }
        }

        //*-----------------------------------
        // Invite Methods
        //*-----------------------------------
        public void GetInviteReward(string inviter, System.Action<bool> resultCallback)
        {
            // The field, not the argument, is what the server response handler calls.
            inviteResultCallback = resultCallback;
            // The request itself starts only once the game login exists; see the coroutine below.
            StartCoroutine(Couroutine_GetInviteReward(inviter, resultCallback));
        }

        IEnumerator Couroutine_GetInviteReward(string inviter, System.Action<bool> resultCallback)
        {
            // The request needs a game login, so the coroutine waits here frame by frame. A
            // referral found at startup is therefore redeemed after login.
            while(LoginManager.isLoggedIn == false)
            {
                yield return null;
            }

            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = false;
            // The reward request carries the inviter value from the referral link and the fixed
            // argument 2.
            comm.RequestComm(
                Telrorex.Network.GameInviteRequest.Create(inviter, 2),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        Telrorex.Network.GameInviteResponse invite_response = response as Telrorex.Network.GameInviteResponse;
                        // Stored in statics for other screens to read before the callback reports
                        // success.
                        inviteRewardID = invite_response.prizepack_id;
                        inviteInfoMsg = invite_response.info_msg;
                        if(inviteResultCallback != null)
                        {
                            inviteResultCallback(true);
                        }
                    }
                    else
                    {
                        // Only connection errors and internal reward errors report false. Any
                        // other failure code reports true, so the caller treats the invite as
                        // finished.
                        switch(response.res_code)
                        {
                        case Telrorex.Network.ResCode.ATOM_SERVER_CONNECTION_ERROR:
                        case Telrorex.Network.ResCode.ATOM_REWARD_INTERNAL_ERROR:
                            if(inviteResultCallback != null)
                            {
                                inviteResultCallback(false);
                            }
                            break;
                        default:
                            if(inviteResultCallback != null)
                            {
                                inviteResultCallback(true);
                            }
                            break;
                        }
                    }
                },
                null, null, false);

            // The component must stay alive until the request ends. It is removed afterwards so
            // repeated requests do not pile up on the GameObject.
            while (comm.isCommunicating == true)
            {
                yield return null;
            }
            Destroy(comm);
        }

        //*-----------------------------------
        // Facebook Achievement Methods
        //*-----------------------------------
        protected void FBHandleLoadAchievements(IResult result)
        {
            // A null, failed or cancelled result counts as a failed load: the busy flag is cleared
            // and another try follows in 5 seconds.
            if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled)
            {
                m_loadAchievementWaitTime = c_loadAchievementDelayTime;
                m_isLoadingAchievements = false;
                return;
            }
            // The raw Graph JSON goes to AchievementManager, which decides what still needs
            // posting.
            AchievementManager.SyncFBStatus(result.RawResult);
            m_isLoadingAchievements = false;

            m_hasAchievements = true;
            // Posting starts 5 seconds after the load completes.
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        protected void GPHandleLoadAchievements(IAchievement[] achievements)
        {
            // Only a null array counts as failure; an empty array is a successful load with no
            // achievements.
            if (achievements == null)
            {
                m_loadAchievementWaitTime = c_loadAchievementDelayTime;
                m_isLoadingAchievements = false;
                return;
            }
            AchievementManager.SyncGPStatus(achievements);
            m_isLoadingAchievements = false;

            m_hasAchievements = true;
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        /// <summary>
        /// Same as the Google Play handler, except that the array goes to AchievementManager's Game
        /// Center sync.
        /// </summary>
        protected void GCHandleLoadAchievements(IAchievement[] achievements)
        {
            if (achievements == null)
            {
                m_loadAchievementWaitTime = c_loadAchievementDelayTime;
                m_isLoadingAchievements = false;
                return;
            }
            AchievementManager.SyncGCStatus(achievements);
            m_isLoadingAchievements = false;

            m_hasAchievements = true;
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        /// <summary>
        /// After a failure AchievementManager is not updated, so its next sync id is its own
        /// decision. After success the id is marked posted and an unlock event is tracked. Both
        /// paths free the post phase for 5 seconds.
        /// </summary>
        protected void FBHandlePostAchievement(IResult result, string id)
        {
            if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled)
            {
            }
            else
            {
                AchievementManager.UpdateFBStatus(id);
                // Dots in the id become underscores for the tracking event, so "a.b.c" is sent as
                // "a_b_c".
                TrackingManager.onEvent(TrackingType.ACHIEVEMENT_UNLOCK, "GAMEPLAY", new string[] { id.ToString().Replace('.', '_') });
            }
            m_isPostingAchievements = false;
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        /// <summary>
        /// Same bookkeeping as the Facebook handler, driven by ReportProgress's bool instead of a
        /// Graph result.
        /// </summary>
        protected void GCHandlePostAchievement(string id, bool success)
        {
            if (success)
            {
                AchievementManager.UpdateGCStatus(id);
                TrackingManager.onEvent(TrackingType.ACHIEVEMENT_UNLOCK, "GAMEPLAY", new string[] { id.ToString().Replace('.', '_') });
            }
            m_isPostingAchievements = false;
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        /// <summary>
        /// Google Play version of the same bookkeeping, which updates AchievementManager's Google
        /// Play status.
        /// </summary>
        protected void GPHandlePostAchievement(string id, bool success)
        {
            if (success)
            {
                AchievementManager.UpdateGPStatus(id);
                TrackingManager.onEvent(TrackingType.ACHIEVEMENT_UNLOCK, "GAMEPLAY", new string[] { id.ToString().Replace('.', '_') });
            }
            m_isPostingAchievements = false;
            m_postAchievementWaitTime = c_postAchievementDelayTime;
        }

        /// <summary>
        /// Reports a score once to whichever network is validated. Facebook also needs the publish
        /// permission. Nothing is retried, and the callbacks keep no state.
        /// </summary>
        public void PostLeaderboard(long score)
        {
            if(LoginManager.isLoggedIn)
            {
                if(LoginMethod == LoginMethodType.GOOGLE_PLAY && 
                    m_isValidLogin && IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                {
                    Social.ReportScore(score, "YOUR_GOOGLE_PLAY_LEADERBOARD_ID", 
                        delegate(bool success)
                        {
                        });
                }
                else if (LoginMethod == LoginMethodType.GAME_CENTER && 
                    m_isValidLogin)
                {
                    Social.ReportScore(score, "YOUR_GAME_CENTER_LEADERBOARD_ID",
                        delegate(bool success)
                        {
                        });
                }
                else if(LoginMethod == LoginMethodType.FACEBOOK && 
                    m_isValidLogin && m_hasFacebookPublishPermission && IsLoggedIn(LoginMethodType.FACEBOOK))
                {
                    var fd = new Dictionary<string, string>();
                    fd.Add("score", score.ToString());
                    // The score is sent as a decimal string in the form field "score".
                    Facebook.Unity.FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
                        {
                            bool success = (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled);
                        }, fd);
                }
            }
        }

        protected override void OnSingletonDestroy()
        {
        }

        //*-----------------------------------
        // private
        //*-----------------------------------
        private void show_indicator( bool in_onoff )
        {
            // The coroutines here call this directly. Their in_isShowIndicator argument only
            // reaches SimServerComm.showIndicator or nested coroutines, so this indicator is shown
            // whatever that argument says.
            Framework.SystemFunction.ShowIndicator( in_onoff );
        }

        //*-----------------------------------
        // Share
        //*-----------------------------------
        public IEnumerator Coroutine_ShareLink( bool in_isShowIndicator )
        {
            // Asks Branch for a referral link under the "game" channel, with the game account id
            // as "inviter"; that same key is what BranchCallbackWithParams reads on the receiving
            // device. It shares the link and tracks the invite only when a URL came back.
            show_indicator( true );

            bool done = false;
            Dictionary<string, object> linkParams = new Dictionary<string, object>();
            linkParams.Add("inviter", LoginManager.accountID);
            string linkUrl = null;
            // The callback sets done on error as well, so the wait below ends with linkUrl still
            // null.
            Branch.getReferralURL(linkParams, "game", (string url, string error) => {
                done = true;
                if(error != null)
                {
                }
                else
                {
                    linkUrl = url;
                }
            });
            while(done == false)
            {
                yield return null;
            }

            if(string.IsNullOrEmpty(linkUrl) == false)
            {
                // Models named in isUseCustomSharing share through Util; all others go through
                // ShareBunch.
                if(isUseCustomSharing())
                {
                    Util.shareText(linkUrl);
                }
                else
                {
                    ShareBunch.GetInstance().ShareText(linkUrl);
                }
                TrackingManager.onEvent(TrackingType.INVITE, "SOCIAL", new string[0]);
            }
            show_indicator( false );
        }

        //*-----------------------------------
        // Change Account
        //*-----------------------------------
        private IEnumerator Coroutine_ChangeAccount( bool in_isShowIndicator )
        {
            show_indicator( true );
            // The target account is saved before LoginManager is reset, and one frame passes
            // before the title screen is shown again.
            Framework.SaveContext.loginAccount = m_account_id;
            LoginManager.ResetLogin();
            yield return null;
            HomeManager.ChangeTitle();
            show_indicator( false );
        }

        //*-----------------------------------
        // Google Play Methods
        //*-----------------------------------
        private IEnumerator Coroutine_GPLogin( bool in_isShowIndicator )
        {
            show_indicator( true );
            // -1 marks the result as pending. GPHandleLoginResult replaces it with SUCCEED or
            // FAILED, which ends the wait.
            m_login_status = -1;
            // Authenticates through whatever Social.Active is at this moment. The LoginMethod
            // setter decides that, so the method has to be GOOGLE_PLAY for a Play Games sign-in.
            Social.localUser.Authenticate(GPHandleLoginResult);
            while(m_login_status == -1)
            {
                yield return null;
            }
            show_indicator( false );
        }

        protected void GPHandleLoginResult(bool success)
        {
            if(success)
            {
                m_login_status = (int)LoginStatusType.SUCCEED;
            }
            else
            {
                m_login_status = (int)LoginStatusType.FAILED;
            }
        }

        public IEnumerator Coroutine_GPGetUserId( bool in_isShowIndicator )
        {
            // Clearing all three values first means that every early exit leaves them empty or
            // freshly set, never from a previous account.
            m_email = string.Empty;
            show_indicator( true );
            m_sn_id = null;
            m_googleToken = null;

            float startTime = Time.realtimeSinceStartup;
            while(true)
            {
                // Polled each frame, because the token may not be ready right after
                // authentication.
                m_googleToken = GooglePlayGames.PlayGamesPlatform.Instance.GetAccessToken();
                if(m_googleToken != null)
                {
                    break;
                }
                // Measured with realtimeSinceStartup, so the 15 second limit holds even when
                // Time.timeScale is 0.
                if((Time.realtimeSinceStartup - startTime) > 15.0f)
                {
                    break;
                }
                yield return null;
            }

            // The cast requires Social.localUser to be a PlayGamesLocalUser, which is the case
            // while Play Games is Social.Active.
            GooglePlayGames.PlayGamesLocalUser user = (GooglePlayGames.PlayGamesLocalUser)Social.localUser;
            string email = user.Email;
            if(string.IsNullOrEmpty(email) == false)
            {
                m_email = email;
            }

            // With no token, the id is set to empty rather than left null, so callers'
            // IsNullOrEmpty checks treat it as failure.
            if( string.IsNullOrEmpty( m_googleToken ) == true )
            {
                m_googleToken = string.Empty;
                m_sn_id = string.Empty;

                show_indicator( false );
                yield break;
            }

            // The access token goes to the Google+ people/me endpoint, which answers with the
            // account's profile JSON.
            WWW www = new WWW("https://www.googleapis.com/plus/v1/people/me?access_token=" + m_googleToken);
            while(!www.isDone) {
                yield return null;
            }
            
            if(!string.IsNullOrEmpty(www.error)) {
                m_sn_id = string.Empty;

                show_indicator( false );
                yield break;
            }
            else {
                UnityEngine.Debug.Log ("Success Response: " + www.text);
                // Facebook's bundled MiniJSON parses the reply into a dictionary.
                Dictionary<string, object> resultDict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(www.text);
                // Only the "id" field is used, prefixed "google_"; an id "123" becomes
                // "google_123". The prefix is what later maps the saved account back to
                // GOOGLE_PLAY.
                m_sn_id = "google_" + (string)resultDict["id"];

                show_indicator( false );
                yield break;
            }
        }

        //*-----------------------------------
        // Set/Get SN ID Methods
        //*-----------------------------------
        public IEnumerator Coroutine_SetSnID_GooglePlay( bool in_isShowIndicator = true, bool is_take_over = false )
        {
            // Signing out first forces a fresh authentication, so the player can pick a different
            // Google account.
            yield return StartCoroutine( Logout( LoginMethodType.GOOGLE_PLAY ) );

            yield return StartCoroutine( Coroutine_GPLogin( in_isShowIndicator ) );
            if( m_login_status != (int)LoginStatusType.SUCCEED )
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            yield return StartCoroutine( Coroutine_GPGetUserId( in_isShowIndicator ) );
            // A missing token or a failed profile request both end here with an empty id.
            if( string.IsNullOrEmpty( m_sn_id ) == true )
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            // Before a game login, or for a take-over, the social id selects which game account to
            // load. Otherwise the id is linked to the current account.
            if( LoginManager.isLoggedIn == false || is_take_over )
            {
                // Looks up the game account owning this id and, if there is one, switches to it.
                yield return StartCoroutine( Coroutine_GetAccountIDFromSnID( in_isShowIndicator ) );
            }
            else
            {
                yield return StartCoroutine( Coroutine_SetSnID( in_isShowIndicator ) );
                // After linking, the result is kept only if Play Games is still authenticated and
                // the link made the login valid.
                if(IsLoggedIn(LoginMethodType.GOOGLE_PLAY) == false || m_isValidLogin == false)
                {
                    LoginMethod = LoginMethodType.NONE;
                }
            }
        }

        /// <summary>
        /// Sends the stored Google token so the server can refresh the player's friends. The
        /// response content is not used, and nothing happens without a token.
        /// </summary>
        public IEnumerator Coroutine_UpdateGPFriend( bool in_isShowIndicator )
        {
            if(string.IsNullOrEmpty(m_googleToken))
            {
                yield break;
            }

            show_indicator( true );

            // The component is added per request and destroyed once it finishes.
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;
            comm.RequestComm(
                Telrorex.Network.GameUpdateGoogleFriendRequest.Create( m_googleToken ),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        Telrorex.Network.GameUpdateGoogleFriendResponse update_response = response as Telrorex.Network.GameUpdateGoogleFriendResponse;
                        if(update_response != null)
                        {
                        }
                    }
                    else
                    {
                    }
                },
                null, null, false);
            while(comm.isCommunicating == true)
            {
                yield return null;
            }
            Destroy(comm);

            yield return null;

            show_indicator( false );
        }

        //*-----------------------------------
        // Game Center Methods
        //*-----------------------------------
        private IEnumerator Coroutine_GCLogin( bool in_isShowIndicator )
        {
            // Same pending-status wait as Coroutine_GPLogin, completed by GCHandleLoginResult.
            show_indicator( true );
            m_login_status = -1;
            Social.localUser.Authenticate(GCHandleLoginResult);
            while(m_login_status == -1)
            {
                yield return null;
            }
            show_indicator( false );
        }

        protected void GCHandleLoginResult(bool success)
        {
            if(success)
            {
                m_login_status = (int)LoginStatusType.SUCCEED;
                // Enables the platform's own completion banner, so unlocked achievements show a
                // system notice.
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
            }
            else
            {
                m_login_status = (int)LoginStatusType.FAILED;
            }
        }

        /// <summary>
        /// Builds the prefixed Game Center id: a local user id "abc" gives "gamecenter_abc". The
        /// result is empty only when localUser is null.
        /// </summary>
        private string GCGetUserId()
        {
            if(Social.localUser == null)
            {
                return string.Empty;
            }
            else
            {
                return "gamecenter_" + Social.localUser.id;
            }
        }

        //*-----------------------------------
        // Set/Get SN ID Methods
        //*-----------------------------------
        public IEnumerator Coroutine_SetSnID_GameCenter( bool in_isShowIndicator = true, bool is_take_over = false )
        {
            // There is no logout step, because Logout does nothing for Game Center.
            yield return StartCoroutine( Coroutine_GCLogin( in_isShowIndicator ) );
            if( m_login_status != (int)LoginStatusType.SUCCEED )
            {
                LoginMethod = LoginMethodType.NONE;
                // Lets the login dialog know that the player backed out of Game Center.
                DialogChooseLogin.isCanceledGameCenter = true;
                yield break;
            }

            m_sn_id = GCGetUserId();
            if( string.IsNullOrEmpty( m_sn_id ) == true )
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            if( LoginManager.isLoggedIn == false || is_take_over )
            {
                yield return StartCoroutine( Coroutine_GetAccountIDFromSnID( in_isShowIndicator ) );
            }
            else
            {
                yield return StartCoroutine( Coroutine_SetSnID( in_isShowIndicator ) );
                // Only validity is checked after linking, since IsLoggedIn always reports true for
                // Game Center.
                if(m_isValidLogin == false)
                {
                    LoginMethod = LoginMethodType.NONE;
                }
            }
        }

        //*-----------------------------------
        // Facebook Methods
        //*-----------------------------------
        private IEnumerator Coroutine_FBLogin( bool in_isShowIndicator )
        {
            // Asks for read permissions, then waits a fixed half second instead of for the
            // callback. If the callback has not arrived by then, the status is still -1 and the
            // coroutine returns as if the login failed.
            show_indicator( true );
            m_login_status = -1;
            FB.LogInWithReadPermissions(new List<string>(){ "public_profile", "email", "user_friends" }, FBHandleLoginResult);
            yield return new WaitForSeconds(0.5f);
            if(m_login_status != (int)LoginStatusType.SUCCEED)
            {
                show_indicator( false );
                yield break;
            }

            m_hasFacebookPublishPermission = false;
            // Scans the granted permissions for publish_actions, so that a token which already has
            // it skips the second request.
            foreach(string perm in AccessToken.CurrentAccessToken.Permissions)
            {
                if (perm.Equals("publish_actions"))
                {
                    m_hasFacebookPublishPermission = true;
                    break;
                }
            }
            if(!m_hasFacebookPublishPermission)
            {
                yield return new WaitForSeconds(0.5f);
                m_login_status = -1;
                // A separate publish request, because the SDK asks for read and publish
                // permissions in separate login calls.
                FB.LogInWithPublishPermissions(new List<string>(){ "publish_actions" }, FBHandleLoginResult);
                yield return new WaitForSeconds(0.5f);
                // A refused or cancelled publish request does not fail the login. The status is
                // forced back to SUCCEED, with publishing marked unavailable.
                if(m_login_status != (int)LoginStatusType.SUCCEED)
                {
                    m_login_status = (int)LoginStatusType.SUCCEED;
                    m_hasFacebookPublishPermission = false;
                }
                else
                {
                    m_hasFacebookPublishPermission = true;
                }
            }
            show_indicator( false );
        }

        /// <summary>
        /// Asks only for publish permission, with the same fixed half-second wait. The status
        /// always ends as SUCCEED, so a caller can only see the outcome in
        /// m_hasFacebookPublishPermission.
        /// </summary>
        private IEnumerator Coroutine_FBLoginPublish( bool in_isShowIndicator )
        {
            show_indicator( true );
            m_login_status = -1;
            FB.LogInWithPublishPermissions(new List<string>(){ "publish_actions" }, FBHandleLoginResult);
            yield return new WaitForSeconds(0.5f);
            if(m_login_status != (int)LoginStatusType.SUCCEED)
            {
                m_login_status = (int)LoginStatusType.SUCCEED;
                m_hasFacebookPublishPermission = false;
            }
            else
            {
                m_hasFacebookPublishPermission = true;
            }
            show_indicator( false );
        }

        /// <summary>
        /// The error check comes before the cancel check. A result without error or cancel still
        /// counts as failure unless it carries raw text.
        /// </summary>
        protected void FBHandleLoginResult(IResult result)
        {
            if( result == null )
            {
                m_login_status = (int)LoginStatusType.FAILED;
                return;
            }

            if( string.IsNullOrEmpty( result.Error ) == false )
            {
                m_login_status = (int)LoginStatusType.FAILED;
            }
            else if( result.Cancelled == true )
            {
                m_login_status = (int)LoginStatusType.CANCEL;
            }
            else if( string.IsNullOrEmpty( result.RawResult ) == false )
            {
                m_login_status = (int)LoginStatusType.SUCCEED;
            }
            else
            {
                m_login_status = (int)LoginStatusType.FAILED;
            }
        }

        //*-----------------------------------
        // Get User ID from Facebook
        //*-----------------------------------
        private IEnumerator Coroutine_FBGetUserId( bool in_isShowIndicator )
        {
            show_indicator( true );
            // Null means pending. Each branch of FBHandleGetUserIdResult sets a non-null value,
            // which ends the wait below.
            m_sn_id = null;

            // Asks only for the id and email fields of the signed-in user.
            FB.API("/me?fields=id,email", HttpMethod.GET, FBHandleGetUserIdResult);
            while(m_sn_id == null)
            {
                yield return null;
            }

            show_indicator( false );
        }

        protected void FBHandleGetUserIdResult(IResult result)
        {
            // Cleared first, so an account that does not share its email leaves no earlier address
            // behind.
            m_email = string.Empty;
            if(result == null) {
                m_sn_id = string.Empty;
                return;
            }
            else if(string.IsNullOrEmpty(result.Error) == false) {
                m_sn_id = string.Empty;
            }
            else if(result.Cancelled == true) {
                m_sn_id = string.Empty;
            }
            else if(string.IsNullOrEmpty(result.RawResult) == false) {
                var dictionary = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(result.RawResult);
                // "facebook_" is added to the Graph id, giving the same prefix form as the Google
                // and Game Center ids.
                m_sn_id = "facebook_" + (string)dictionary["id"];

                if(dictionary.ContainsKey("email"))
                {
                    m_email = (string)dictionary["email"];
                }
            }
            else {
                m_sn_id = string.Empty;
            }
        }
        
        //*-----------------------------------
        // Invite Facebook
        //*-----------------------------------
        private IEnumerator Coroutine_FBInvite( bool in_isShowIndicator )
        {
            // Builds a Branch short link under the "facebook" channel and "referral" feature,
            // carrying the same inviter key, then opens the Facebook app invite with that link and
            // a preview image from the asset server.
            show_indicator( true );

            bool done = false;
            Dictionary<string, object> linkParams = new Dictionary<string, object>();
            linkParams.Add("inviter", LoginManager.accountID);
            string linkUrl = null;
            Branch.getShortURL(linkParams, "facebook", "referral", (string url, string error) => {
                done = true;
                if(error != null)
                {
                }
                else
                {
                    linkUrl = url;
                }
            });
            while(done == false)
            {
                yield return null;
            }

            // Without a link there is nothing to invite with, so the indicator is cleared and the
            // coroutine ends.
            if(string.IsNullOrEmpty(linkUrl) == true)
            {
                show_indicator( false );
                yield break;
            }

            m_inviteResult = null;
            FB.Mobile.AppInvite(new System.Uri(linkUrl), new System.Uri(Framework.NetworkContext.assetURL + "facebook_invite_preview.jpg"), FBHandleAppInviteResult);
            // Waits one second and does not wait for the invite result; FBHandleAppInviteResult
            // fills m_inviteResult later.
            yield return new WaitForSeconds(1);

            show_indicator( false );
        }

        protected void FBHandleAppInviteResult(IResult result)
        {
            if(result == null) {
                m_inviteResult = string.Empty;
                return;
            }
            else if(string.IsNullOrEmpty(result.Error) == false) {
                m_inviteResult = string.Empty;
            }
            else if(result.Cancelled == true) {
                m_inviteResult = string.Empty;
            }
            else if(string.IsNullOrEmpty(result.RawResult) == false) {
                m_inviteResult = result.RawResult;
                // The invite is tracked only when the SDK returns a non-empty raw result.
                TrackingManager.onEvent(TrackingType.FACEBOOK_INVITE, "SOCIAL", new string[0]);
            }
            else {
                m_inviteResult = string.Empty;
            }
        }

        //*-----------------------------------
        // Logout
        //*-----------------------------------
        public IEnumerator Logout( LoginMethodType method )
        {
            // Signs out only if a session exists, then waits half a second. The Game Center branch
            // does nothing.
            if(method == LoginMethodType.FACEBOOK)
            {
                if(FB.IsLoggedIn == true)
                {
                    FB.LogOut();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if(method == LoginMethodType.GOOGLE_PLAY)
            {
                if(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated() == true)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else if(method == LoginMethodType.GAME_CENTER)
            {
            }
        }

        /// <summary>
        /// Asks the SDK directly, not the stored flags. Game Center always reports true and NONE
        /// always reports false.
        /// </summary>
        private bool IsLoggedIn( LoginMethodType method )
        {
            if(method == LoginMethodType.FACEBOOK)
            {
                return FB.IsLoggedIn;
            }
            else if(method == LoginMethodType.GOOGLE_PLAY)
            {
                return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
            }
            else if(method == LoginMethodType.GAME_CENTER)
            {
                return true;
            }
            return false;
        }

        //*-----------------------------------
        // Remove SN ID Methods
        //*-----------------------------------
        public IEnumerator Coroutine_RemoveSnID(bool in_isShowIndicator)
	    {
            // Asks the server to drop the social link from the current game account.
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;

            bool isSucceed = false;

            comm.RequestComm(
                Telrorex.Network.GameRemoveSnIDRequest.Create(),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        isSucceed = true;
                    }
                },
                null, null, false);

            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);

            // Local state changes only after the server confirms. Then the saved id is cleared,
            // the method drops to NONE and the network achievement state is reset.
            if(isSucceed == true)
            {
                Framework.SaveContext.SNAccount = string.Empty;
                LoginMethod = LoginMethodType.NONE;
                ResetSNLogin();
            }
    	}

        //*-----------------------------------
        // Set/Get SN ID Methods
        //*-----------------------------------
        public IEnumerator Coroutine_SetSnID( bool in_isShowIndicator )
        {
            // Links m_sn_id to the current game account using the device uuid. An empty account_id
            // in the reply finishes the link here. A non-empty account_id makes the player choose
            // in DialogLinkSN between switching to that account and relinking the id to the
            // current one.
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;
            // Cleared first, so a failed or unexpected reply leaves it empty.
            m_account_id = string.Empty;

            bool isSucceed = false;

            // The request needs a device uuid, so one is prepared first if it is missing.
            if(string.IsNullOrEmpty(Framework.SaveContext.uuid) == true)
            {
                yield return StartCoroutine( Framework.SaveContext.PrepareUUID() );
            }

            comm.RequestComm(
                Telrorex.Network.GameSetSnIDRequest.Create(
                    m_sn_id,
                    Framework.SaveContext.uuid),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        Telrorex.Network.GameSetSnIDResponse set_response = response as Telrorex.Network.GameSetSnIDResponse;
                        // A success whose response is not a GameSetSnIDResponse still counts as
                        // failure here.
                        if(set_response != null)
                        {
                            isSucceed = true;
                            m_account_id = set_response.account_id;
                        }
                    }
                },
                null, null, false);

            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);

            if(isSucceed == false)
            {
                // On failure the method drops to NONE, which also clears m_isValidLogin.
                LoginMethod = LoginMethodType.NONE;
            }
            else if(string.IsNullOrEmpty(m_account_id) == false)
            {
                var handle = Framework.UiManager.CreateDialog(UiDialogFactory.getPrefab("DialogLinkSN"), Framework.UiManager.ePanel.Front, false, Framework.UiManager.TAG_RESIDENT, null);
                var dialog = handle.Instance.GetComponent<DialogLinkSN>();
                dialog.title = "Link Option";
                // Polled each frame until the player picks an option.
                while(dialog.choice == DialogLinkSN.Choice.NONE)
                {
                    yield return null;
                }
                DialogLinkSN.Choice choice = dialog.choice;
                // The choice is copied before Close, so the dialog is no longer needed afterwards.
                dialog.Close();

                if(choice == DialogLinkSN.Choice.SWITCH)
                {
                    yield return StartCoroutine( Coroutine_SwitchAccountID( in_isShowIndicator ) );
                }
                else if(choice == DialogLinkSN.Choice.RELINK)
                {
                    yield return StartCoroutine( Coroutine_RelinkAccountID( in_isShowIndicator ) );

                    // Coroutine_RelinkAccountID sets NONE on failure, and that decides whether the
                    // id is saved and the login validated.
                    if(LoginMethod != LoginMethodType.NONE)
                    {
                        Framework.SaveContext.SNAccount = m_sn_id;
                    }
                    if(LoginMethod == LoginMethodType.FACEBOOK)
                    {
                        m_isValidLogin = true;
                        yield return StartCoroutine( Coroutine_UpdateFBFriend( in_isShowIndicator ) );
                    }
                    else if(LoginMethod == LoginMethodType.GOOGLE_PLAY)
                    {
                        m_isValidLogin = true;
                        yield return StartCoroutine( Coroutine_UpdateGPFriend(in_isShowIndicator));
                    }
                }
            }
            else
            {
                // The server accepted the link directly. The id is saved, the login becomes valid,
                // and the id's prefix decides the method and which friend list is refreshed; Game
                // Center has none.
                Framework.SaveContext.SNAccount = m_sn_id;
                m_isValidLogin = true;

                if(m_sn_id.IndexOf("facebook_") == 0)
                {
                    LoginMethod = LoginMethodType.FACEBOOK;
                    yield return StartCoroutine( Coroutine_UpdateFBFriend( in_isShowIndicator ) );
                }
                else if(m_sn_id.IndexOf("google_") == 0)
                {
                    LoginMethod = LoginMethodType.GOOGLE_PLAY;
                    yield return StartCoroutine( Coroutine_UpdateGPFriend(in_isShowIndicator));
                }
                else if(m_sn_id.IndexOf("gamecenter_") == 0)
                {
                    LoginMethod = LoginMethodType.GAME_CENTER;
                }
            }
        }

        /// <summary>
        /// Moves this device's uuid to the game account that already owns the social id. The
        /// request also sends the platform and the app store, and on success the game reloads into
        /// that account.
        /// </summary>
        public IEnumerator Coroutine_SwitchAccountID( bool in_isShowIndicator )
        {
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;

            bool isSucceed = false;

            if(string.IsNullOrEmpty(Framework.SaveContext.uuid) == true)
            {
                yield return StartCoroutine( Framework.SaveContext.PrepareUUID() );
            }

            // Every platform other than Android is reported as IOS.
            int platform = Application.platform == RuntimePlatform.Android? (int)Network.GameDef.ePLATFORM.ANDROID : (int)Network.GameDef.ePLATFORM.IOS;
            comm.RequestComm(
                Telrorex.Network.GameRelinkAccountUuidRequest.Create(
                    Framework.SaveContext.uuid,
                    m_account_id,
                    platform,
                    Util.currentAppStore()),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        isSucceed = true;
                    }
                },
                null, null, false);

            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);

            if(isSucceed == true)
            {
                Framework.SaveContext.SNAccount = m_sn_id;
                // Saved before the switch, so the account loaded next still carries this social
                // id.
                yield return StartCoroutine(Coroutine_ChangeAccount( in_isShowIndicator ));
            }
            else
            {
                LoginMethod = LoginMethodType.NONE;
            }
        }

        /// <summary>
        /// Moves the social id onto the current game account. On success the method is set from the
        /// prefix; failure drops it to NONE.
        /// </summary>
        public IEnumerator Coroutine_RelinkAccountID( bool in_isShowIndicator )
        {
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;

            bool isSucceed = false;

            comm.RequestComm(
                Telrorex.Network.GameRelinkAccountSnIDRequest.Create(
                    m_sn_id),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        isSucceed = true;
                    }
                },
                null, null, false);

            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);

            if(isSucceed == true)
            {
                Framework.SaveContext.SNAccount = m_sn_id;
                // Only the facebook_ and google_ prefixes are mapped here. A Game Center id keeps
                // whatever method was set before.
                if (m_sn_id.IndexOf("facebook_") == 0)
                {
                    LoginMethod = LoginMethodType.FACEBOOK;
                }
                else if (m_sn_id.IndexOf("google_") == 0)
                {
                    LoginMethod = LoginMethodType.GOOGLE_PLAY;
                }
            }
            else
            {
                LoginMethod = LoginMethodType.NONE;
            }
        }

        /// <summary>
        /// Asks the server which game account owns m_sn_id for this device and platform, and
        /// reloads into that account if one is returned. With no account nothing else happens, so
        /// the caller's flow continues on the current login.
        /// </summary>
        public IEnumerator Coroutine_GetAccountIDFromSnID( bool in_isShowIndicator )
        {
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;
            // Cleared first, so a failed or unexpected reply cannot switch accounts.
            m_account_id = string.Empty;

            if(string.IsNullOrEmpty(Framework.SaveContext.uuid) == true)
            {
                yield return StartCoroutine( Framework.SaveContext.PrepareUUID() );
            }

            int platform = Application.platform == RuntimePlatform.Android? (int)Network.GameDef.ePLATFORM.ANDROID : (int)Network.GameDef.ePLATFORM.IOS;
            comm.RequestComm(
                Telrorex.Network.CommonGetAccountIDFromSnIDRequest.Create(
                    m_sn_id,
                    Framework.SaveContext.uuid,
                    platform,
                    Util.currentAppStore()),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        Telrorex.Network.CommonGetAccountIDFromSnIDResponse get_response = response as Telrorex.Network.CommonGetAccountIDFromSnIDResponse;
                        if(get_response != null)
                        {
                            m_account_id = get_response.account_id;
                        }
                    }
                },
                null, null, false);

            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);

            if(string.IsNullOrEmpty(m_account_id) == false)
            {
                // The social id is saved before the reload, so the next check coroutine finds it
                // in SaveContext.
                Framework.SaveContext.SNAccount = m_sn_id;
                yield return StartCoroutine( Coroutine_ChangeAccount( in_isShowIndicator ) );
            }
        }

        /// <summary>
        /// Sends the current Facebook token string so the server can refresh friends; the response
        /// content is not used. It reads AccessToken.CurrentAccessToken, so it expects an active
        /// Facebook session.
        /// </summary>
        public IEnumerator Coroutine_UpdateFBFriend( bool in_isShowIndicator )
        {
            Framework.SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
            comm.showIndicator = in_isShowIndicator;
            comm.RequestComm(
                Telrorex.Network.GameUpdateFacebookFriendRequest.Create( AccessToken.CurrentAccessToken.TokenString ),
                delegate(bool success, Framework.ServerWebResponse response) {
                    if(success)
                    {
                        Telrorex.Network.GameUpdateFacebookFriendResponse update_response = response as Telrorex.Network.GameUpdateFacebookFriendResponse;
                        if(update_response != null)
                        {
                        }
                    }
                    else
                    {
                    }
                },
                null, null, false);
            while(comm.isCommunicating == true)
            {
                yield return null;
            }

            Destroy(comm);
        }

        //*-----------------------------------
        // Check SN Login
        //*-----------------------------------
        public IEnumerator Coroutine_CheckSnPreLogin( bool in_isShowIndicator )
        {
            // Both flags are cleared first, so they only reflect what this check finds.
            m_isValidLogin = false;
            m_shouldChangeSnId = false;

            // The saved id's prefix decides which network to check. With no saved id, no network
            // is used.
            string sn_account = Framework.SaveContext.SNAccount;
            if(string.IsNullOrEmpty(sn_account) == true)
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            show_indicator( true );

            // Only a prefix at position 0 counts, so "facebook_123" maps to FACEBOOK. An unknown
            // prefix maps to NONE and the rest of the method is skipped.
            if(sn_account.IndexOf("facebook_") == 0)
            {
                LoginMethod = LoginMethodType.FACEBOOK;
            }
            else if(sn_account.IndexOf("google_") == 0)
            {
                LoginMethod = LoginMethodType.GOOGLE_PLAY;
            }
            else if(sn_account.IndexOf("gamecenter_") == 0)
            {
                LoginMethod = LoginMethodType.GAME_CENTER;
            }
            else
            {
                LoginMethod = LoginMethodType.NONE;
            }

            // Runs before the game login and makes no server calls. It only signs in and compares
            // the network id with the saved one, leaving the link to Coroutine_CheckSnPostLogin.
            if(LoginMethod == LoginMethodType.FACEBOOK)
            {
                bool hasId = false;
                if(IsLoggedIn(LoginMethodType.FACEBOOK))
                {
                    yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));
                    // An existing session for a different account, or with no id, is ended and
                    // replaced by a fresh login, so the player can choose again.
                    if (string.IsNullOrEmpty(m_sn_id) || !sn_account.Equals(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                        yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
                    }
                    else
                    {
                        m_hasFacebookPublishPermission = false;
                        // The session already matches the saved id, so no login call ran. The
                        // status is set to SUCCEED by hand, and hasId skips a second id fetch.
                        m_login_status = (int)LoginStatusType.SUCCEED;
                        hasId = true;
                        foreach(string perm in AccessToken.CurrentAccessToken.Permissions)
                        {
                            if (perm.Equals("publish_actions"))
                            {
                                m_hasFacebookPublishPermission = true;
                                break;
                            }
                        }
                        // A matching session without publish permission asks for it. That step
                        // always leaves the status SUCCEED.
                        if(!m_hasFacebookPublishPermission)
                        {
                            yield return StartCoroutine(Coroutine_FBLoginPublish(in_isShowIndicator));
                        }
                    }
                }
                else
                {
                    yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
                }

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    if(!hasId)
                    {
                        yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));
                    }
                    
                    // Signed in but with no readable id: the session is ended and the login stays
                    // invalid.
                    if (string.IsNullOrEmpty(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        m_isValidLogin = true;
                    } 
                    else
                    {
                        // A different account signed in. The decision waits until after the game
                        // login, when Coroutine_CheckSnPostLogin links it.
                        m_shouldChangeSnId = true;
                    }
                }
            }
            else if(LoginMethod == LoginMethodType.GOOGLE_PLAY)
            {
                bool hasId = false;
                if(IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                {
                    yield return StartCoroutine(Coroutine_GPGetUserId( in_isShowIndicator ));
                    // Same replace-on-mismatch rule as Facebook, using the Google id from the
                    // access-token lookup.
                    if (string.IsNullOrEmpty(m_sn_id) || !sn_account.Equals(m_sn_id))
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.GOOGLE_PLAY));
                        yield return StartCoroutine(Coroutine_GPLogin( in_isShowIndicator ));
                    }
                    else
                    {
                        // Matched without a new login, so the status is set by hand, as on the
                        // Facebook path.
                        m_login_status = (int)LoginStatusType.SUCCEED;
                        hasId = true;
                    }
                }
                else
                {
                    yield return StartCoroutine(Coroutine_GPLogin( in_isShowIndicator ));
                }

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    if(!hasId)
                    {
                        yield return StartCoroutine(Coroutine_GPGetUserId( in_isShowIndicator ));
                    }
                    
                    if (string.IsNullOrEmpty(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.GOOGLE_PLAY));
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        m_isValidLogin = true;
                    } 
                    else
                    {
                        m_shouldChangeSnId = true;
                    }
                }
            }
            else if(LoginMethod == LoginMethodType.GAME_CENTER)
            {
                // Game Center always authenticates again, with no existing-session shortcut.
                yield return StartCoroutine(Coroutine_GCLogin( in_isShowIndicator ));

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    m_sn_id = GCGetUserId();
                    // An empty Game Center id leaves both flags false.
                    if (string.IsNullOrEmpty(m_sn_id))
                    {
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        m_isValidLogin = true;
                    } 
                    else
                    {
                        m_shouldChangeSnId = true;
                    }
                }
            }

            show_indicator( false );
        }

        /// <summary>
        /// The follow-up to Coroutine_CheckSnPreLogin once the game login exists. A valid login
        /// refreshes the network's friend list on the server; a mismatched id goes through
        /// Coroutine_SetSnID to be linked or switched.
        /// </summary>
        public IEnumerator Coroutine_CheckSnPostLogin( bool in_isShowIndicator )
        {
            show_indicator( true );

            if(m_isValidLogin)
            {
                if(LoginMethod == LoginMethodType.FACEBOOK)
                {
                    yield return StartCoroutine( Coroutine_UpdateFBFriend( in_isShowIndicator ) );
                }
                else if(LoginMethod == LoginMethodType.GOOGLE_PLAY)
                {
                    yield return StartCoroutine( Coroutine_UpdateGPFriend(in_isShowIndicator));
                }
                else if(LoginMethod == LoginMethodType.GAME_CENTER)
                {
                }
            }
            else if(m_shouldChangeSnId)
            {
                yield return StartCoroutine(Coroutine_SetSnID(in_isShowIndicator));
            }

            show_indicator( false );
        }

        public IEnumerator Coroutine_CheckSnLogin( bool in_isShowIndicator )
        {
            // Pre-login and post-login checking done in one pass. A mismatched id goes straight to
            // Coroutine_SetSnID, and a match refreshes friends at once.
            string sn_account = Framework.SaveContext.SNAccount;
            if(string.IsNullOrEmpty(sn_account) == true)
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            show_indicator( true );

            // Same prefix-to-method mapping as Coroutine_CheckSnPreLogin.
            if(sn_account.IndexOf("facebook_") == 0)
            {
                LoginMethod = LoginMethodType.FACEBOOK;
            }
            else if(sn_account.IndexOf("google_") == 0)
            {
                LoginMethod = LoginMethodType.GOOGLE_PLAY;
            }
            else if(sn_account.IndexOf("gamecenter_") == 0)
            {
                LoginMethod = LoginMethodType.GAME_CENTER;
            }
            else
            {
                LoginMethod = LoginMethodType.NONE;
            }

            if(LoginMethod == LoginMethodType.FACEBOOK)
            {
                if(IsLoggedIn(LoginMethodType.FACEBOOK))
                {
                    yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));
                    if (string.IsNullOrEmpty(m_sn_id) || !sn_account.Equals(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                        yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
                    }
                    else
                    {
                        m_hasFacebookPublishPermission = false;
                        foreach(string perm in AccessToken.CurrentAccessToken.Permissions)
                        {
                            if (perm.Equals("publish_actions"))
                            {
                                m_hasFacebookPublishPermission = true;
                                break;
                            }
                        }
                        if(!m_hasFacebookPublishPermission)
                        {
                            yield return StartCoroutine(Coroutine_FBLoginPublish(in_isShowIndicator));
                        }
                    }
                }
                else
                {
                    yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
                }

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    // After any successful path the id is fetched again, even if it was fetched
                    // just above.
                    yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));

                    if (string.IsNullOrEmpty(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        // A match validates the login and refreshes Facebook friends right away.
                        m_isValidLogin = true;
                        yield return StartCoroutine( Coroutine_UpdateFBFriend( in_isShowIndicator ) );
                    } 
                    else
                    {
                        // A different Facebook account is linked or switched now, not deferred as
                        // in the pre-login check.
                        yield return StartCoroutine(Coroutine_SetSnID(in_isShowIndicator));
                    }
                }
            }
            else if(LoginMethod == LoginMethodType.GOOGLE_PLAY)
            {
                if(IsLoggedIn(LoginMethodType.GOOGLE_PLAY))
                {
                    yield return StartCoroutine(Coroutine_GPGetUserId( in_isShowIndicator ));
                    if (string.IsNullOrEmpty(m_sn_id) || !sn_account.Equals(m_sn_id))
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.GOOGLE_PLAY));
                        yield return StartCoroutine(Coroutine_GPLogin( in_isShowIndicator ));
                    }
                }
                else
                {
                    yield return StartCoroutine(Coroutine_GPLogin( in_isShowIndicator ));
                }

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    // The Google id is fetched again here after any successful sign-in.
                    yield return StartCoroutine(Coroutine_GPGetUserId( in_isShowIndicator ));
                    
                    if (string.IsNullOrEmpty(m_sn_id)) 
                    {
                        yield return StartCoroutine(Logout(LoginMethodType.GOOGLE_PLAY));
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        m_isValidLogin = true;
                        yield return StartCoroutine(Coroutine_UpdateGPFriend( in_isShowIndicator ));
                    } 
                    else
                    {
                        yield return StartCoroutine(Coroutine_SetSnID(in_isShowIndicator));
                    }
                }
            }
            else if(LoginMethod == LoginMethodType.GAME_CENTER)
            {
                yield return StartCoroutine(Coroutine_GCLogin( in_isShowIndicator ));

                if (m_login_status == (int)LoginStatusType.SUCCEED) 
                {
                    // Game Center: a matching id validates the login, a different id goes to
                    // Coroutine_SetSnID, and an empty id does nothing.
                    m_sn_id = GCGetUserId();
                    if (string.IsNullOrEmpty(m_sn_id))
                    {
                    } 
                    else if (sn_account.Equals(m_sn_id)) 
                    {
                        m_isValidLogin = true;
                    } 
                    else
                    {
                        yield return StartCoroutine(Coroutine_SetSnID(in_isShowIndicator));
                    }
                }
            }

            show_indicator( false );
        }

        //*-----------------------------------
        // Facebook Methods
        //*-----------------------------------
        public IEnumerator Coroutine_SetSnID_Facebook( bool in_isShowIndicator = true, bool is_take_over = false )
        {
            // Mirrors the Google Play flow: log out, log in with read and then publish
            // permissions, read the id, then either look up the owning account or link to the
            // current one.
            yield return StartCoroutine( Logout( LoginMethodType.FACEBOOK ) );

            yield return StartCoroutine( Coroutine_FBLogin( in_isShowIndicator ) );
            if( m_login_status != (int)LoginStatusType.SUCCEED )
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            yield return StartCoroutine( Coroutine_FBGetUserId( in_isShowIndicator ) );
            if( string.IsNullOrEmpty( m_sn_id ) == true )
            {
                LoginMethod = LoginMethodType.NONE;
                yield break;
            }

            if( LoginManager.isLoggedIn == false || is_take_over )
            {
                yield return StartCoroutine( Coroutine_GetAccountIDFromSnID( in_isShowIndicator ) );
            }
            else
            {
                yield return StartCoroutine( Coroutine_SetSnID( in_isShowIndicator ) );
                // The link is kept only if Facebook still reports a session and the link made the
                // login valid.
                if(IsLoggedIn(LoginMethodType.FACEBOOK) == false || m_isValidLogin == false)
                {
                    LoginMethod = LoginMethodType.NONE;
                }
            }
        }
        
        //*-----------------------------------
        // Facebook Image Share Methods
        //*-----------------------------------
        public IEnumerator Coroutine_Share_Image_Facebook(bool in_isShowIndicator, byte[] image, string tittle, string caption, string description)
        {
            // Works only while Facebook is the login method. It asks for publish permission first
            // when it is missing and gives up if that is still refused.
            if (LoginMethod != LoginMethodType.FACEBOOK)
            {
                yield break;
            }

            if(!m_hasFacebookPublishPermission)
            {
                yield return StartCoroutine( Coroutine_FBLoginPublish( in_isShowIndicator ) );
                if( !m_hasFacebookPublishPermission )
                {
                    yield break;
                }
            }

            show_indicator( true );

            WWWForm wwwForm = new WWWForm();
            // The bytes are sent as a multipart file field "image" named screenshot.png, so they
            // are expected to be PNG data.
            wwwForm.AddBinaryData("image", image, "screenshot.png");
            // The description is the only text sent with the photo, as the Graph "message" field.
            wwwForm.AddField("message", description);
            m_photo_id = null;

            // The upload is complete when FBHandleUploadPhoto sets m_photo_id to a non-null value;
            // the loop below waits for that.
            FB.API("me/photos", HttpMethod.POST, FBHandleUploadPhoto, wwwForm);

            // wait for post complete
            while(m_photo_id == null)
            {
                yield return null;
            }

            show_indicator( false );
        }

        protected void FBHandleUploadPhoto(IResult result)
        {
            if(result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled)
            {
                m_photo_id = string.Empty;
            }
            else
            {
                // Only the "id" field of the Graph reply is kept.
                var dictionary = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(result.RawResult);
                m_photo_id = (string)dictionary["id"];
            }
        }

        protected void FBHandleFeedShare(IResult result)
        {
            // A null result returns at once; every other failure branch also ends with an empty
            // value.
            if(result == null) {
                m_feedShareResult = string.Empty;
                return;
            }
            else if(string.IsNullOrEmpty(result.Error) == false) {
                m_feedShareResult = string.Empty;
            }
            else if(result.Cancelled == true) {
                m_feedShareResult = string.Empty;
            }
            else if(string.IsNullOrEmpty(result.RawResult) == false) {
                m_feedShareResult = result.RawResult;
            }
            else {
                m_feedShareResult = string.Empty;
            }
        }

        //*-----------------------------------
        // Facebook Invite Methods
        //*-----------------------------------
        public IEnumerator Coroutine_Invite_Facebook( bool in_isShowIndicator )
        {
            // Only for Facebook logins. It confirms the signed-in account matches the saved one
            // before inviting, and relinks or signs out otherwise.
            if(LoginMethod != LoginMethodType.FACEBOOK)
            {
                yield break;
            }

            show_indicator( true );

            string sn_account = Framework.SaveContext.SNAccount;
            if(IsLoggedIn(LoginMethodType.FACEBOOK))
            {
                yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));
                // A session for another account, or with no id, is replaced by a fresh login.
                if (string.IsNullOrEmpty(m_sn_id) || !sn_account.Equals(m_sn_id)) 
                {
                    yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                    yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
                }
            }
            else
            {
                yield return StartCoroutine(Coroutine_FBLogin(in_isShowIndicator));
            }

            // The indicator is hidden here; the id and invite coroutines that follow show their
            // own.
            show_indicator( false );

            if(m_login_status == (int)LoginStatusType.SUCCEED)
            {
                yield return StartCoroutine(Coroutine_FBGetUserId(in_isShowIndicator));

                // No readable id ends the session. A matching id sends the invite, and a different
                // id goes to Coroutine_SetSnID instead of inviting.
                if (string.IsNullOrEmpty(m_sn_id))
                {
                    yield return StartCoroutine(Logout(LoginMethodType.FACEBOOK));
                }
                else if(sn_account.Equals(m_sn_id))
                {
                    yield return StartCoroutine(Coroutine_FBInvite(in_isShowIndicator));
                }
                else
                {
                    yield return StartCoroutine(Coroutine_SetSnID(in_isShowIndicator));
                }
            }
        }

        private bool isForceWebLogin()
        {
            // The device model is lowercased and trimmed, then must equal an entry exactly: "HTC
            // HTC One S " becomes "htc htc one s" and matches.
            List<string> forceWebList = new List<string>(){ "htc htc one s" };
            string model = SystemInfo.deviceModel.ToLower().Trim();
            return forceWebList.IndexOf(model.ToLower()) >= 0;
        }

        private void forceWebLogin()
        {
            // Uses Android JNI to set a static flag and call a static method on the Facebook
            // Android SDK's login manager class. It only works where that Java class exists.
            AndroidJavaClass fbLoginManager = new AndroidJavaClass("com.facebook.login.LoginManager");
            fbLoginManager.SetStatic<int>("isForceWebOnly", 1);
            fbLoginManager.CallStatic("forceWebOnly");
        }

        private bool isUseCustomSharing()
        {
            // Same exact-match rule as isForceWebLogin. Listed models share links through
            // Util.shareText instead of ShareBunch.
            List<string> customShareList = new List<string>(){ "samsung sm-n900" };
            string model = SystemInfo.deviceModel.ToLower().Trim();
            return customShareList.IndexOf(model.ToLower()) >= 0;
        }
    }	
}
