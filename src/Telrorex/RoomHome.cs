/*
 * Builds and runs the room's home screen. This singleton owns the menu button sets, the impact
 * gauge sets, the special skill message, the main cast character, the item placement cursor, and
 * the share and hide-buttons controls. Callers run LoadResourceReq first, which records the
 * character id and requests its asset bundle. They then run Initialize, which builds the menu,
 * gauges, character and cursor, and sets isInitialized. Nested static classes such as MenuButton,
 * GaugeSet and ItemCursor forward calls to the singleton instance, so other code reaches this
 * state without holding a reference.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex;
using Telrorex.Network;

namespace Telrorex
{
    public class RoomHome : SingletonBase<RoomHome>
    {
        [SerializeField] private GameObject m_mainCastRootObj;
        /// <summary>
        /// Passed as depthOffset when the main cast character is instantiated under
        /// m_mainCastRootObj.
        /// </summary>
        [SerializeField] private int m_mainCastDepthOffset;

        [Space(8.0f)]
        [SerializeField] private GameObject m_castDispButtonObj;
        [SerializeField] private UILabel m_castDispLabel;

        [Space(8.0f)]
        [SerializeField] private GameObject m_bonusButtonObj;
        [SerializeField] private UILabel m_bonusButtonLabel;

        [Space(8.0f)]
        [SerializeField] private GameObject m_shareButtonObj;
        [SerializeField] private GameObject m_shareButtonRewardOnObj;
        [SerializeField] private GameObject m_shareButtonRewardOffObj;

        [Space(8.0f)]
        [SerializeField] private GameObject m_buttonHideButtonObj;
        /// <summary>
        /// Used by both the hide-buttons action and sharing; each hides only the targets active at
        /// that moment and restores only those afterward.
        /// </summary>
        [SerializeField] private GameObject[] m_buttonHideTargetObjArray;
        [SerializeField] private GameObject m_buttonHideInfoObj;

        [Space(8.0f)]
        [SerializeField] private menu_t m_menu;

        /// <summary>
        /// Holds the menu layouts and button sets and creates RoomMenuButton instances for one set
        /// at a time. Initialize must run before Create, because Create relies on the layouts being
        /// sorted.
        /// </summary>
        [Serializable]
        class menu_t
        {
            [SerializeField] private GameObject m_rootObj;

            [Serializable]
            class button_pos_t
            {
                /// <summary>
                /// Anchor transforms for one layout; button i of a set is parented to entry i.
                /// </summary>
                public Transform[] m_posArray;
            }
            [Space(8.0f)]
            [SerializeField] private button_pos_t[] m_buttonPosArray;

            [Serializable]
            class button_set_t
            {
                /// <summary>
                /// Buttons in slot order; a None entry leaves its slot empty rather than shifting
                /// later buttons forward.
                /// </summary>
                public RoomDef.eMenuButton[] m_buttonArray;
                /// <summary>
                /// The button of this set that FindBackButton returns.
                /// </summary>
                public RoomDef.eMenuButton m_backButton;
            }
            [ArrayEnumLabelAttribute(typeof(RoomDef.eMenuButtonSet))]
            [SerializeField] private button_set_t[] m_buttonSetArray;

            [Space(8.0f)]
            [SerializeField] private Animator m_animator;

            private List<RoomMenuButton> m_roomMenuButtonList = new List<RoomMenuButton>();

            /// <summary>
            /// The set currently built; RoutineChange compares against it to skip a change to the
            /// same set.
            /// </summary>
            RoomDef.eMenuButtonSet m_currentMenuButtonSet;

            /// <summary>
            /// True while RoutineChange runs; exposed to other code as MenuButton.isChanging.
            /// </summary>
            public bool isChangingMenuButtonSet { get; private set; }

            public void Initialize()
            {
                // Destroys buttons from an earlier run, so re-initializing does not leave
                // duplicates.
                ReleaseAll();

                // Sorts layouts by ascending position count, which lets Create take the first
                // layout that fits as the smallest one.
                Array.Sort(
                    array: m_buttonPosArray,
                    comparison: (lhs, rhs) => lhs.m_posArray.Length.CompareTo(rhs.m_posArray.Length)
                );
            }

            public void ReleaseAll()
            {
                m_roomMenuButtonList.ForEach(btn => Destroy(btn.gameObject));
                m_roomMenuButtonList.Clear();
            }

            public void SetButtonEnableAll(bool in_onoff)
            {
                m_roomMenuButtonList.ForEach(btn => btn.SetButtonEnable(in_onoff));
            }

            public void SetButtonEnable(RoomDef.eMenuButton in_menuButton, bool in_onoff)
            {
                m_roomMenuButtonList.ForEach(btn => { if (btn.menuButton == in_menuButton) btn.SetButtonEnable(in_onoff); });
            }

            public void Create(RoomDef.eMenuButtonSet in_menuButtonSet)
            {
                // Recorded here as well, so FindBackButton and RoutineChange see the set that
                // initialize builds first.
                m_currentMenuButtonSet = in_menuButtonSet;
                var buttonSet = m_buttonSetArray[(int)in_menuButtonSet];

                button_pos_t pos = null;

                //数に対して操作できるボタン数が以上調べる
                foreach (button_pos_t b in m_buttonPosArray)
                {
                    // Because the layouts are sorted, the first match is the smallest one with
                    // enough positions. For example, a 5-button set with layouts of 3, 4 and 6
                    // positions uses the 6-position layout.
                    if(b.m_posArray.Length >= buttonSet.m_buttonArray.Length)
                    {
                        pos = b;
                        break;
                    }
                }

                // No layout is large enough, so the largest is used. With layouts of 3 and 4
                // positions, a 5-button set uses 4 positions and its fifth button is not created.
                if(pos == null)
                {
                    pos = m_buttonPosArray[m_buttonPosArray.Length - 1];
                }

                var count = Mathf.Min(pos.m_posArray.Length, buttonSet.m_buttonArray.Length);

                for (var i = 0; i < count; i++)
                {
                    var b = buttonSet.m_buttonArray[i];

                    // The slot index i still advances, so a None entry leaves its anchor empty.
                    if (b == RoomDef.eMenuButton.None)
                    {
                        continue;
                    }

                    var obj = RoomContainer.CreateUi(
                        uiPrefab: RoomDef.eUiPrefab.MenuButton,
                        parent: pos.m_posArray[i]
                    );

                    var menuButton = obj.GetComponent<RoomMenuButton>();
                    m_roomMenuButtonList.Add(menuButton);
                    menuButton.Initialize(RoomDefinition.GetMenuButtonParam(b));
                }
            }

            /// <summary>
            /// Animates the menu out, rebuilds it with the new set, then animates it back in.
            /// Buttons stay disabled throughout, so no press reaches buttons that are about to be
            /// destroyed or are not yet settled.
            /// </summary>
            public IEnumerator RoutineChange(RoomDef.eMenuButtonSet in_menuButtonSet)
            {
                isChangingMenuButtonSet = true;

                // Requesting the set already shown does nothing except switch
                // isChangingMenuButtonSet on and straight back off.
                if (m_currentMenuButtonSet != in_menuButtonSet)
                {
                    m_currentMenuButtonSet = in_menuButtonSet;

                    SetButtonEnableAll(false);

                    m_animator.SetTrigger("OutReq");
                    // Waits until the animator enters a state tagged out, then until that state
                    // has played through once, when normalizedTime reaches 1.
                    while (!m_animator.GetCurrentAnimatorStateInfo(0).IsTag("out"))
                    {
                        yield return null;
                    }

                    while (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                    {
                        yield return null;
                    }

                    // The old buttons are destroyed only after the out animation finishes, so they
                    // remain visible while leaving.
                    ReleaseAll();
                    Create(in_menuButtonSet);

                    // The freshly created buttons are disabled as well, so they cannot be pressed
                    // during the in animation.
                    SetButtonEnableAll(false);

                    m_animator.SetTrigger("InReq");
                    // Uses the same two-step wait as the out animation, this time for the state
                    // tagged stay.
                    while (!m_animator.GetCurrentAnimatorStateInfo(0).IsTag("stay"))
                    {
                        yield return null;
                    }

                    while (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                    {
                        yield return null;
                    }

                    SetButtonEnableAll(true);
                }

                isChangingMenuButtonSet = false;
            }

            public void SetActive(bool in_onoff)
            {
                m_rootObj.SetActive(in_onoff);
            }

            public RoomMenuButton FindBackButton()
            {
                // Looks up the back button id for the current set and returns the live
                // RoomMenuButton carrying that id.
                RoomDef.eMenuButton backButton = m_buttonSetArray[(int)m_currentMenuButtonSet].m_backButton;
                int find_index = m_roomMenuButtonList.FindIndex(menu_button => menu_button.menuButton == backButton);
                return m_roomMenuButtonList[find_index];
            }
        }

        [Space(8.0f)]
        [ArrayEnumLabelAttribute(typeof(RoomDef.eImpactGaugePos))]
        [SerializeField] private gauge_set_t[] m_gaugeSetArray;

        /// <summary>
        /// One group of impact gauges shown at a screen position; it creates one RoomImpactGauge
        /// per anchor and shows or hides the group.
        /// </summary>
        [Serializable]
        private class gauge_set_t
        {
            [SerializeField] private GameObject m_rootObj;
            [SerializeField] private Animator m_animator;

            [ArrayEnumLabelAttribute(typeof(RoomDef.eImpactGauge))]
            [SerializeField] private Transform[] m_posArray;

            [NonSerialized] public RoomImpactGauge[] m_impactGaugeArray;
            private bool m_isActive;

            public void Initialize()
            {
                var list = new List<RoomImpactGauge>();

                // The loop index doubles as the gauge type, which lets GetImpactGauge index
                // m_impactGaugeArray directly by enum value.
                for (var i_impactGauge = 0; i_impactGauge < m_posArray.Length; i_impactGauge++)
                {
                    var impactGauge = (RoomDef.eImpactGauge)i_impactGauge;

                    var obj = RoomContainer.CreateUi(
                        uiPrefab: RoomDef.eUiPrefab.ImpactGauge,
                        parent: m_posArray[i_impactGauge]
                    );

                    var component = obj.GetComponent<RoomImpactGauge>();
                    component.Initialize(impactGauge);
                    list.Add(component);
                }

                m_impactGaugeArray = list.ToArray();
            }

            /// <summary>
            /// The setter acts only when the value changes. When turning on, gauge values are
            /// refreshed before the group becomes visible. The group is shown through the root
            /// object if one is assigned, otherwise through the animator's isOpen bool.
            /// </summary>
            public bool isActive
            {
                get { return m_isActive; }
                set
                {
                    if (m_isActive != value)
                    {
                        m_isActive = value;

                        if (m_isActive)
                        {
                            UpdateParameter();
                        }

                        if (m_rootObj != null)
                        {
                            m_rootObj.SetActive(m_isActive);
                        }
                        else
                        if (m_animator != null)
                        {
                            m_animator.SetBool("isOpen", m_isActive);
                        }
                    }
                }
            }

            public RoomImpactGauge GetImpactGauge(RoomDef.eImpactGauge in_impactGauge)
            {
                return m_impactGaugeArray[(int)in_impactGauge];
            }

            /// <summary>
            ///  アイテム設置のたびにボーナス値が変化するようなので
            ///  道中ステータスでDisplayModeがHOMEだった場合に
            ///  呼び出してください
            /// </summary>
            public void UpdateParameter()
            {
                // Refreshes each gauge from the current item bonus data.
                Util.ForeachEnum<RoomDef.eImpactGauge>(
                    (impact_geuge) => GetImpactGauge(impact_geuge).UpdateParameter()
                );
            }
        }

        [Space(8.0f)]
        [SerializeField] sp_skill_msg_t m_spSkillMsg;

        /// <summary>
        /// Lists the special skills of placed items, or shows the no-skill object when the special
        /// list is empty.
        /// </summary>
        [Serializable]
        private class sp_skill_msg_t
        {
            [SerializeField] private GameObject m_explanationRootObj;
            [SerializeField] private label_t[] m_labelArray;
            [SerializeField] private GameObject m_noSkillObj;

            /// <summary>
            /// Blanks every label and hides both the explanation object and the no-skill object.
            /// </summary>
            public void Reset()
            {
                Array.ForEach(m_labelArray, e =>
                {
                    e.m_itemName.text = string.Empty;
                    e.m_explanation.text = string.Empty;
                });

                m_explanationRootObj.SetActive(false);
                m_noSkillObj.SetActive(false);
            }

            /// <summary>
            ///  アイテム設置のたびにSPスキルが変化するようなので
            ///  道中ステータスでDisplayModeがHOMEだった場合に
            ///  呼び出してください
            /// </summary>
            public void UpdateParameter()
            {
                // Clearing first blanks any labels left over from an earlier call that listed more
                // skills.
                Reset();

                var disposedList = RoomData.DisposedItem.specialList;
                var isUnlock = disposedList.Count > 0;

                m_explanationRootObj.SetActive(isUnlock);
                m_noSkillObj.SetActive(!isUnlock);

                if (isUnlock)
                {
                    // Only as many skills as there are labels are shown; with 3 labels and 5
                    // special items, the last two are not listed.
                    var count = Mathf.Min(m_labelArray.Length, disposedList.Count);

                    for (var i = 0; i < count; i++)
                    {
                        var label = m_labelArray[i];
                        RoomItemBase roomItemBase = disposedList[i].roomItemBase;
                        // Text is picked by the current language id, and line breaks in the name
                        // become spaces so it fits on one line.
                        label.m_itemName.text = roomItemBase.names[LocalizationManager.GetLanguageId()].Replace("\n", " ");
                        label.m_explanation.text = roomItemBase.descs[LocalizationManager.GetLanguageId()];
                    }
                }
            }

            [Serializable]
            class label_t
            {
                public UILabel m_itemName;
                public UILabel m_explanation;
            }
        }

        [Space(8.0f)]
        [SerializeField] private Transform m_itemDisposeRoot;

        [Serializable]
        class grid_t
        {
            public GameObject m_objRoot;
            public UIGrid m_uiGridX;
            public UIGrid m_uiGridY;
        }
        /// <summary>
        /// Indexed by (int) eDisposeCategory and read through GetGridParam.
        /// </summary>
        [ArrayEnumLabelAttribute(typeof(RoomDef.eDisposeCategory))]
        [SerializeField] private RoomDef.GridParam[] m_gridParamArray;

        [SerializeField] private GameObject m_editInfoObj;

        /// <summary>
        /// Read through the singleton instance; RoomImpactGaugeInitializer checks Exists before
        /// reading it.
        /// </summary>
        public static bool isInitialized => Instance.m_isInitialized;

        public static Transform itemDisposeRoot => Instance.m_itemDisposeRoot;

        bool m_isInitialized;
        /// <summary>
        /// Character id captured by LoadResourceReq and reused by initialize and finalize, so the
        /// same character is loaded, instantiated and unloaded.
        /// </summary>
        int m_loadCharaId;

        GameObject m_mainCastObj;
        RoomItemCursor m_itemCursor;

        protected override void OnSingletonAwake()
        {
            // The skill message starts blank and hidden until gauge data is first refreshed.
            m_spSkillMsg.Reset();
        }

        void Start()
        {
        }

        void Update()
        {
            // While buttons are hidden, holding the left mouse button restores the menu and
            // exactly the objects that OnClickButtonHide deactivated.
            if (m_isButtonHide)
            {
                if (Input.GetMouseButton(0))
                {
                    m_isButtonHide = false;

                    m_menu.SetActive(true);
                    m_buttonHideInfoObj.SetActive(false);
                    m_buttonHidingObjList.ForEach(go => go.SetActive(true));
                }
            }
        }

        protected override void OnSingletonDestroy()
        {
            // Releases the character, the cursor and the character asset bundle when the singleton
            // is destroyed.
            finalize();
        }

        public static void LoadResourceReq()
        {
            Instance.load_resource_req();
        }

        /// <summary>
        /// Requires LoadResourceReq to have run, since the character is instantiated from the id it
        /// stored.
        /// </summary>
        public static void Initialize()
        {
            Instance.initialize();
        }

        public static RoomDef.GridParam GetGridParam(RoomDef.eDisposeCategory in_category)
        {
            return Instance.m_gridParamArray[(int)in_category];
        }

        /// <summary>
        /// The hide-buttons control is shown and hidden together with the cast display button and
        /// the cast root.
        /// </summary>
        public static void SetDispMainCastButtonActive(bool in_onoff)
        {
            Instance.m_castDispButtonObj.SetActive(in_onoff);
            Instance.m_mainCastRootObj.SetActive(in_onoff);
            Instance.m_buttonHideButtonObj.SetActive(in_onoff);
        }

        public static void SetEditInfoObjActive(bool in_onoff)
        {
            Instance.m_editInfoObj.SetActive(in_onoff);
        }

        public class MenuButton
        {
            public static void ChangeButtonSet(RoomDef.eMenuButtonSet in_menuButtonSet)
            {
                // The coroutine runs on the RoomHome instance. The share button changes at once,
                // not after the animation finishes.
                Instance.StartCoroutine(Instance.m_menu.RoutineChange(in_menuButtonSet));

                // The share button is shown only while the Home set is requested.
                if(in_menuButtonSet == RoomDef.eMenuButtonSet.Home)
                {
                    ShereButton.SetActive(true);
                }
                else
                {
                    ShereButton.SetActive(false);
                }
            }

            public static void SetEnableAll(bool in_onoff)
            {
                Instance.m_menu.SetButtonEnableAll(in_onoff);
            }

            public static void SetEnable(RoomDef.eMenuButton in_menuButton, bool in_onoff)
            {
                Instance.m_menu.SetButtonEnable(in_menuButton, in_onoff);
            }

            /// <summary>
            /// Lets callers wait for a set change to finish, or avoid starting overlapping changes.
            /// </summary>
            public static bool isChanging => Instance.m_menu.isChangingMenuButtonSet;

            public static RoomMenuButton FindBackButton()
            {
                return Instance.m_menu.FindBackButton();
            }
        }

        public class ShereButton
        {
            public static void SetActive(bool in_onoff)
            {
                Instance.m_shareButtonObj.SetActive(in_onoff);
            }
        }

        public class GaugeSet
        {
            public static void SetActive(RoomDef.eImpactGaugePos in_gaugePos, bool in_onoff)
            {
                Instance.get_gauge_set(in_gaugePos).isActive = in_onoff;
            }

            public static bool IsActive(RoomDef.eImpactGaugePos in_gaugePos)
            {
                return Instance.get_gauge_set(in_gaugePos).isActive;
            }

            public static void UpdateParameter(RoomDef.eImpactGaugePos in_gaugePos)
            {
                Instance.get_gauge_set(in_gaugePos).UpdateParameter();

                // Refreshing the main cast position also refreshes the special skill message.
                if (in_gaugePos == RoomDef.eImpactGaugePos.MainCast)
                {
                    Instance.m_spSkillMsg.UpdateParameter();
                }
            }
        }

        /// <summary>
        /// Forwards calls to the cursor created in initialize, so none of these calls work before
        /// Initialize.
        /// </summary>
        public class ItemCursor
        {
            public static void Activate(Vector2 in_size, int in_depth)
            {
                Instance.m_itemCursor.SetSize(in_size);
                Instance.m_itemCursor.SetDepth(in_depth);
                Instance.m_itemCursor.gameObject.SetActive(true);
            }

            public static void Deactivate()
            {
                Instance.m_itemCursor.gameObject.SetActive(false);
            }

            public static Vector3 position { set { Instance.m_itemCursor.transform.position = value; } }

            public static bool disposeOK { set { Instance.m_itemCursor.disposeOK = value; } }
        }

        private void load_resource_req()
        {
            // Only queues the asset bundle request; the character is instantiated later, in
            // initialize.
            m_loadCharaId = TelrorexComm.currentCharaId;
            CommonContainer.AssetBundle.Character.AddRequest(m_loadCharaId);
        }

        private void initialize()
        {
            // Layouts are sorted before Create picks one; the home screen starts on the Home set.
            m_menu.Initialize();
            m_menu.Create(RoomDef.eMenuButtonSet.Home);

            // Gauges are built for every position before any gauge set can be shown.
            Array.ForEach(m_gaugeSetArray, gs =>
            {
                gs.Initialize();
                gs.isActive = false;
            });

            m_mainCastObj = RoomContainer.InstantiateCharacter(
                characterId: m_loadCharaId,
                parent: m_mainCastRootObj.transform,
                depthOffset: m_mainCastDepthOffset
            );

            // Shows the character, which also sets the cast display and bonus button labels.
            disp_main_cast(true);

            // The cursor is parented under the item dispose root and stays hidden until
            // ItemCursor.Activate.
            var cursor = RoomContainer.CreateUi(
                uiPrefab: RoomDef.eUiPrefab.ItemCursor,
                parent: m_itemDisposeRoot
            );

            m_itemCursor = cursor.GetComponent<RoomItemCursor>();
            m_itemCursor.gameObject.SetActive(false);

            update_share_button_state();

            m_editInfoObj.SetActive(false);
            m_buttonHideInfoObj.SetActive(false);

            m_isInitialized = true;
        }

        private void finalize()
        {
            m_isInitialized = false;

            Util.SafeDestroy(ref m_mainCastObj);
            Util.SafeDestroyGameObject(ref m_itemCursor);

            // A load id of 0 or less means no character bundle was requested, so no unload request
            // is made.
            if (m_loadCharaId > 0)
            {
                CommonContainer.AssetBundle.Character.UnloadRequest(m_loadCharaId);
            }

            AssetBundleManager.UnloadExec();
        }

        private RoomHome.gauge_set_t get_gauge_set(RoomDef.eImpactGaugePos in_gaugePos)
        {
            return m_gaugeSetArray[(int)in_gaugePos];
        }

        private void disp_main_cast(bool in_onoff)
        {
            m_mainCastObj.SetActive(in_onoff);
            m_bonusButtonObj.SetActive(in_onoff);

            // The label names the action the button performs next: while the cast is shown, it
            // shows the off text.
            m_castDispLabel.text = LocalizationManager.Get(in_onoff ? "ROOM_CAST_DISP_OFF" : "ROOM_CAST_DISP_ON");

            update_puzzle_bonus_button_label();
        }

        private void update_puzzle_bonus_button_label()
        {
            gauge_set_t gauge_set = get_gauge_set(RoomDef.eImpactGaugePos.MainCast);
            // The label follows the main cast gauge set: hide text while the set is active, show
            // text otherwise.
            m_bonusButtonLabel.text = LocalizationManager.Get(gauge_set.isActive ? "ROOM_PUZZLE_BONUS_HIDE" : "ROOM_PUZZLE_BONUS_SHOW");
        }

        void update_share_button_state()
        {
            // Switches between the reward and no-reward looks of the share button.
            var isReward = RoomData.isRewardSNSPost;
            m_shareButtonRewardOnObj.SetActive(isReward);
            m_shareButtonRewardOffObj.SetActive(!isReward);
        }

        public void OnClickDispMainCast()
        {
            // Toggles from the character's own active flag, so the cast and the bonus button flip
            // together.
            disp_main_cast(!m_mainCastObj.activeSelf);
        }

        public void OnClickBonus()
        {
            // Clicks are ignored while the bonus button is hidden along with the cast.
            if (m_bonusButtonObj.activeSelf)
            {
                var gauge_set = get_gauge_set(RoomDef.eImpactGaugePos.MainCast);
                gauge_set.isActive = !gauge_set.isActive;
                update_puzzle_bonus_button_label();
            }
        }

        public void OnClickShare()
        {
            StartCoroutine(routine_share());
        }

        IEnumerator routine_share()
        {
            // Hides the menu and each active hide target before posting, and restores only those
            // it hid once posting completes.
            m_menu.SetActive(false);

            var hide_obj_list = new List<GameObject>();
            Array.ForEach(m_buttonHideTargetObjArray, go =>
            {
                if (go.activeSelf)
                {
                    go.SetActive(false);
                    hide_obj_list.Add(go);
                }
            });

            // Waits for the SNS post coroutine to finish, passing along the current reward flag.
            yield return StartCoroutine(SNSPostManager.Instance.PostRoom(RoomData.isRewardSNSPost));

            hide_obj_list.ForEach(go => go.SetActive(true));

            m_menu.SetActive(true);

            if (RoomData.isRewardSNSPost)
            {
                // The reward stays pending only while SNSPostManager.isGetDia is false. Once that
                // is true, the flag turns false and the share button switches to its no-reward
                // look.
                RoomData.isRewardSNSPost = !SNSPostManager.isGetDia;
                update_share_button_state();
            }
        }

        bool m_isButtonHide;
        /// <summary>
        /// Objects deactivated by the last OnClickButtonHide, which Update restores.
        /// </summary>
        List<GameObject> m_buttonHidingObjList = new List<GameObject>();

        public void OnClickButtonHide()
        {
            // Repeated clicks while already hidden are ignored. Otherwise the saved list would be
            // overwritten by an empty one, because every target is already inactive.
            if (!m_isButtonHide)
            {
                m_isButtonHide = true;

                m_buttonHidingObjList.Clear();
                Array.ForEach(m_buttonHideTargetObjArray, go =>
                {
                    if (go.activeSelf)
                    {
                        m_buttonHidingObjList.Add(go);
                        go.SetActive(false);
                    }
                });

                m_menu.SetActive(false);
                m_buttonHideInfoObj.SetActive(true);
            }
        }
    } // class RoomHome
} // namespace Telrorex
