/*
 * Applies the inspector-chosen language, spawns the prefab as a child, then polls every second.
 * When langId changes, the poll reapplies the language and respawns the prefab, and on each pass
 * it refreshes every listed label from the localization table. The poll loop is started only at
 * the end of Start, after the first language switch and spawn have finished.
 */
using UnityEngine;
using System.Collections;

namespace Telrorex
{
    public class TestPrefab : MonoBehaviour
    {
        [System.Serializable]
        public class TextFormat
        {
            public UILabel label;
            public string textValue;
        }

        [SerializeField] private int langId;
        [SerializeField] private GameObject prefab;
        [SerializeField] private TextFormat[] textlist;

        /// <summary>
        /// Last applied id; seeded in Awake so the poll loop does not redo the switch Start already
        /// made.
        /// </summary>
        private int langId_Old;
        private GameObject prefabObj;

        private string[] language_names = { "japanese", "english", "simplified_chinese", "traditional_chinese", "thai" };

        // Use this for initialization
        void Awake()
        {
            langId_Old = langId;
        }

        IEnumerator Start()
        {
            // テキスト言語変更
            if ((langId > 0) && (langId < (int)Telrorex.Network.GameDef.eLANGUAGE.MAX)) {
                Framework.LocalizationManager.language = language_names [langId];
                yield return StartCoroutine(LocalizeFontHelper.Instance.PreUpdateLanguageId());
                yield return StartCoroutine(LocalizeFontHelper.Instance.PostUpdateLanguageId());
            }

            if (prefab != null) {
                prefabObj = NGUITools.AddChild(this.gameObject, prefab);
            }

            // 言語監視
            StartCoroutine(coroutin_UpdateText());
        }

        IEnumerator coroutin_UpdateText () {
            while (true) {
                // テキスト言語変更
                if (langId != langId_Old && (langId > 0) && (langId < (int)Telrorex.Network.GameDef.eLANGUAGE.MAX)) {
                    langId_Old = langId;
                    Framework.LocalizationManager.language = language_names [langId];
                    yield return StartCoroutine (LocalizeFontHelper.Instance.PreUpdateLanguageId ());
                    yield return StartCoroutine (LocalizeFontHelper.Instance.PostUpdateLanguageId ());
                    // Not awaited: the prefab respawn proceeds while this loop waits one frame and
                    // then refreshes labels.
                    StartCoroutine(OnChangeLanguage());
                    yield return new WaitForEndOfFrame();
                }

                // テキスト情報設定
                foreach (var obj in textlist) {
                    if (obj.label != null) {
                        // textValue is used as the localization key; entries without a label are
                        // skipped.
                        obj.label.text = Framework.LocalizationManager.Get (obj.textValue);
                    }
                }

                yield return new WaitForSeconds (1f);
            }
        }

        IEnumerator OnChangeLanguage()
        {
            if (prefabObj != null) {
                Destroy (prefabObj);
            }
            // Destroy takes effect at the end of the frame, after which the destroyed object
            // compares equal to null, so this waits before adding the replacement.
            while (prefabObj != null) {
                yield return null;
            }

            if (prefab != null) {
                prefabObj = NGUITools.AddChild (this.gameObject, prefab);
            }
        }
    }
}
