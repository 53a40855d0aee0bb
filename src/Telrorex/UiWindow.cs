/*
 * Extends the framework window so that, on wake, a shared window frame prefab is built under the
 * animator root, the child button named return_btn is remembered, and, when effect control is
 * ticked, child particle systems are gathered and switched off. UiOnOpen then turns those effects
 * on and UiOnClose turns them off.
 */
using System;
using UnityEngine;
using Framework;
using UnityEngine.UI;

namespace Telrorex
{
    public class UiWindow : Framework.UiWindow
    {
        #region InspectorParam
        [SerializeField]
        [Header("- Telrorex.UiWindow")]
        Framework.UiAnimatorController m_rootAnimatorController = null;

        /// <summary>
        /// Inspector-assigned and possibly null; UiAwake then parents the frame to this window's
        /// own transform instead.
        /// </summary>
        protected Framework.UiAnimatorController rootAnimatorController { get { return this.m_rootAnimatorController; } }

        public Home.eWindowBasePrefab windowBasePrefab
        {
            get    { return this.m_windowBasePrefab; }
            set    { this.m_windowBasePrefab = value; }
        }
        [SerializeField]
        Home.eWindowBasePrefab m_windowBasePrefab;

        [SerializeField]
        [Space(8)]
        private bool m_isEffectControl;
        #endregion InspectorParam

        protected override void UiAwake()
        {
            // The frame is built only when the shared container exists and a frame prefab other
            // than None was chosen.
            if (CommonContainer.Instance != null && m_windowBasePrefab != Home.eWindowBasePrefab.None)
            {
                Transform root = (this.m_rootAnimatorController != null) ? this.m_rootAnimatorController.transform : base.transform;
                GameObject windowBase = CommonContainer.CreateWindowBase(m_windowBasePrefab, root);
                windowBase.transform.position = Vector3.zero;
                int uiLayer = root.gameObject.layer;
                // Copies root's layer onto the frame and all its children, skipped when the layers
                // already match.
                if (uiLayer != windowBase.gameObject.layer)
                {
                    Utility.ChangeLayerRecursively(windowBase.transform, uiLayer, null);
                }
            }

            // 戻るボタンの取得
            foreach (var button in this.gameObject.GetComponentsInChildren<UIButton>())
            {
                // Each match overwrites the field, so with several buttons named return_btn the
                // last one found wins; with none, the field stays null.
                if (button.name == "return_btn")
                {
                    this.m_returnButton = button;
                }
            }

            //エフェクト制御有り
            if(m_isEffectControl)
            {
            	// The array is filled only here, so particle systems added after wake are never
            	// toggled.
            	m_particleArray = GetComponentsInChildren<ParticleSystem>();
            	SetEffectEnable(false);
            }
        }

        private UIButton m_returnButton = null;
        public UIButton returnButton { get { return this.m_returnButton; } }
        public bool isReturnButtonEnabled
        {
            // Without a return button this reads as false and writes are ignored.
            get { return this.m_returnButton != null ? this.m_returnButton.isEnabled : false; }
            set { if (this.m_returnButton != null) { this.m_returnButton.isEnabled = value; } }
        }
        #region Overreadable
        protected override void UiOnOpen()
        {
            SetEffectEnable(true);
        }

        protected override void UiOnClose()
        {
            SetEffectEnable(false);
        }

        private ParticleSystem[] m_particleArray;

        protected void SetEffectEnable(bool in_onoff)
        {
            // Activates or deactivates each particle system's whole GameObject, and does nothing
            // when effect control is off.
            if (m_isEffectControl && m_particleArray != null && m_particleArray.Length > 0)
            {
                System.Array.ForEach(m_particleArray, (p) => p.gameObject.SetActive(in_onoff));
            }
        }
        #endregion Overreadable
    }
}
