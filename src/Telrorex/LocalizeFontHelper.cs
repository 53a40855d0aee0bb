/*
 * Swaps the UI fonts when the language changes, holding one bitmap (UIFont) or dynamic (Font) font
 * per named slot for the current language. A switch is two coroutines run in order:
 * PreUpdateLanguageId drops the old fonts, loads a single backup font for the new language and
 * commits the new id, then PostUpdateLanguageId loads the language's font category, fills every
 * slot and broadcasts OnLocalizeFont. Between the two, isUsingBackupFonts makes GetFont and
 * GetFontSizeOffsetBM2TT answer with the backup font and a zero offset. The inspector arrays are
 * indexed by language id, and fontNames fixes the slot order that each fontPaths entry follows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Framework;
using Telrorex;
using UnityEngine;
namespace Telrorex
{
    /// <summary>
    /// Wraps a string array so a per-language list of paths can sit inside a serialized array,
    /// since Unity does not serialize jagged arrays such as string[][].
    /// </summary>
    [Serializable]
    public class StringArray
    {
        public string[] strArray;
    }

    /// <summary>
    /// Each per-language inspector array needs an entry for every id
    /// LocalizationManager.GetLanguageId can return, and each fontPaths entry needs at least
    /// fontNames.Length paths, or the indexing below throws.
    /// </summary>
    public class LocalizeFontHelper : SingletonBase<Telrorex.LocalizeFontHelper>
    {
        protected override void OnSingletonAwake()
        {
            // The slot count comes from fontNames, and a duplicate name makes Dictionary.Add throw
            // here.
            this.numFonts = this.fontNames.Length;
            this.curBitmapFontList = new UIFont[this.numFonts];
            this.curDynamicFontList = new Font[this.numFonts];
            this.fontNameMap = new Dictionary<string, int>();
            for (int i = 0; i < this.numFonts; i++)
            {
                this.fontNameMap.Add(this.fontNames[i], i);
            }
            // -1 means no language loaded yet, so GetFont falls back to the default font and the
            // first PreUpdateLanguageId skips the unload step.
            this.curLangId = -1;
        }

        /// <summary>
        /// Requires curLangId to have been set by PreUpdateLanguageId; an empty category is turned
        /// into null so callers test only one case.
        /// </summary>
        public string GetFontCat()
        {
            string text = this.fontCats[this.curLangId];
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return text;
        }

        /// <summary>
        /// Returns at once when the language is unchanged unless ResetLanguage forced an update;
        /// must run before PostUpdateLanguageId, which reads the curLangId committed at the end.
        /// </summary>
        public IEnumerator PreUpdateLanguageId()
        {
            int id = LocalizationManager.GetLanguageId();
            if (this.curLangId == id && !this.forceUpdateLanguage)
            {
                yield break;
            }
            // Only when a language was loaded before: references are cleared first so
            // Resources.UnloadUnusedAssets can release them, and the old category's bundle is
            // unloaded only when data is downloaded.
            if (this.curLangId >= 0)
            {
                this.defaultBitmapFont = null;
                this.defaultDynamicFont = null;
                int i = 0;
                while (i < this.numFonts)
                {
                    this.curBitmapFontList[i] = null;
                    this.curDynamicFontList[i] = null;
                    i++;
                }
                if (ResourceLoader.NeedDownloadData)
                {
                    string fontCat = this.fontCats[this.curLangId];
                    if (!string.IsNullOrEmpty(fontCat))
                    {
                        AssetBundleManager.UnloadCategory(fontCat);
                        AssetBundleManager.UnloadExec();
                    }
                }
                AsyncOperation op = Resources.UnloadUnusedAssets();
                while (!op.isDone)
                {
                    yield return null;
                }
            }
            string backupFontPath = this.backupFontPaths[id];
            // The extension picks the font kind, compared case-sensitively: a path ending in
            // .prefab yields the UIFont on that prefab's GameObject, any other path is loaded as a
            // Font, and the other default stays null.
            if (Path.GetExtension(backupFontPath).Equals(".prefab"))
            {
                GameObject go = ResourceLoader.Load<GameObject>(backupFontPath);
                this.defaultBitmapFont = go.GetComponent<UIFont>();
            }
            else
            {
                this.defaultDynamicFont = ResourceLoader.Load<Font>(backupFontPath);
            }
            // curLangId and the backup flag are set only after this request completes.
            yield return TelrorexComm.RequestGetURL(true);
            this.isUsingBackupFonts = true;
            this.curLangId = id;
            yield break;
        }

        public IEnumerator PostUpdateLanguageId()
        {
            // Brings the current language's font category into local storage, downloading it when
            // needed, before any font path is loaded from it.
            AssetBundleManager.LoadStorageOrDownloadCategory(this.GetFontCat());
            yield return base.StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null, false));
            int i = 0;
            while (i < this.numFonts)
            {
                // Slot i follows fontNames order. An empty path gives that slot the backup font;
                // otherwise only one of the two lists is filled and the other stays null.
                string path = this.fontPaths[this.curLangId].strArray[i];
                if (string.IsNullOrEmpty(path))
                {
                    this.curBitmapFontList[i] = this.defaultBitmapFont;
                    this.curDynamicFontList[i] = this.defaultDynamicFont;
                }
                else
                {
                    if (Path.GetExtension(path).Equals(".prefab"))
                    {
                        GameObject go = ResourceLoader.Load<GameObject>(path);
                        this.curBitmapFontList[i] = go.GetComponent<UIFont>();
                    }
                    else
                    {
                        this.curDynamicFontList[i] = ResourceLoader.Load<Font>(path);
                    }
                    // Yields one frame after each loaded font, spreading the loads over frames;
                    // backup slots do not wait.
                    yield return null;
                }
                i++;
            }
            // Leaving backup mode and clearing the force flag come before the broadcast, so
            // listeners that call GetFont receive the new slot fonts.
            this.isUsingBackupFonts = false;
            this.forceUpdateLanguage = false;
            UIRoot.Broadcast("OnLocalizeFont");
            yield break;
        }

        private void InitDownloadText()
        {
            // isDownloadingText stays true until the completion callback; on error it stays true
            // and the dialog's callback sets needResetDownloadText instead.
            this.isDownloadingText = true;
            AssetBundleData.Instance.Clear();
            AssetBundleData.Instance.StartSequence(new Action(this.CallbackCompleteAssetBundle), new Action<Exception>(this.CallbackErrorAssetBundle), AssetBundleData.eMODE.DOWNLOAD);
        }

        private void CallbackCompleteAssetBundle()
        {
            foreach (DownloadData data in ABD.Data)
            {
                // Null entries in ABD.Data are skipped.
                if (data != null)
                {
                    data.CheckState();
                }
            }
            this.isDownloadingText = false;
        }

        private void CallbackErrorAssetBundle(Exception exception)
        {
            NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT, exception, delegate
            {
                this.needResetDownloadText = true;
            }, null, null);
        }

        private void InitDownloadFonts()
        {
            // Cleared at once when the language has no font category or AssetBundleDownload
            // reports nothing to download; otherwise CallbackDownloadFonts clears it on success.
            this.isDownloadingFont = true;
            string assetCategory = this.fontCats[this.curLangId];
            if (!string.IsNullOrEmpty(assetCategory))
            {
                AssetBundleManager.LoadStorageOrDownloadCategory(assetCategory);
                if (SingletonBase<AssetBundleDownload>.Instance.IsDownloadData)
                {
                    SingletonBase<AssetBundleDownload>.Instance.DownloadStart(new Action<Exception>(this.CallbackDownloadFonts));
                    return;
                }
                this.isDownloadingFont = false;
                return;
            }
            else
            {
                this.isDownloadingFont = false;
            }
        }

        private void CallbackDownloadFonts(Exception exception)
        {
            // On failure isDownloadingFont stays set and needResetDownloadFont is raised from the
            // error dialog's callback.
            if (exception != null)
            {
                NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.DLMAIN_CONTENTS, exception, delegate
                {
                    this.needResetDownloadFont = true;
                }, null, null);
                return;
            }
            this.isDownloadingFont = false;
        }

        public void GetDefaultFont(out UIFont bitmapFont, out Font dynamicFont)
        {
            // A bitmap default takes precedence, so at most one of the two outputs is non-null.
            if (this.defaultBitmapFont != null)
            {
                bitmapFont = this.defaultBitmapFont;
                dynamicFont = null;
                return;
            }
            bitmapFont = null;
            dynamicFont = this.defaultDynamicFont;
        }

        public void GetFont(string name, out UIFont bitmapFont, out Font dynamicFont)
        {
            // During the backup phase or before any language is loaded, every name gets the backup
            // font; a name missing from fontNames yields two nulls.
            if (this.isUsingBackupFonts || this.curLangId < 0)
            {
                this.GetDefaultFont(out bitmapFont, out dynamicFont);
                return;
            }
            int index;
            if (this.fontNameMap.TryGetValue(name, out index))
            {
                bitmapFont = this.curBitmapFontList[index];
                dynamicFont = this.curDynamicFontList[index];
                return;
            }
            bitmapFont = null;
            dynamicFont = null;
        }

        public int GetFontSizeOffsetBM2TT()
        {
            if (this.isUsingBackupFonts || this.curLangId < 0)
            {
                return 0;
            }
            // Per-language offset from fontSizeOffsetBM2TTs; the guard above returns 0 while
            // backup fonts are in use.
            return this.fontSizeOffsetBM2TTs[this.curLangId];
        }

        public void ResetLanguage()
        {
            // Makes the next PreUpdateLanguageId reload even for the same language id;
            // PostUpdateLanguageId clears it.
            this.forceUpdateLanguage = true;
        }

        /// <summary>
        /// Asset bundle category per language id; an empty entry means the language has no category
        /// to load or unload.
        /// </summary>
        public string[] fontCats;

        public string[] fontNames;

        /// <summary>
        /// Per language id, one path for each font slot in fontNames order.
        /// </summary>
        public StringArray[] fontPaths;

        private Dictionary<string, int> fontNameMap;

        private int curLangId;

        private bool needResetDownloadText;

        private bool isDownloadingText;

        private bool needResetDownloadFont;

        private bool isDownloadingFont;

        /// <summary>
        /// True from the end of PreUpdateLanguageId until PostUpdateLanguageId finishes.
        /// </summary>
        private bool isUsingBackupFonts;

        /// <summary>
        /// Per language id, one fallback font path; .prefab paths are bitmap fonts.
        /// </summary>
        public string[] backupFontPaths;

        private UIFont defaultBitmapFont;

        private Font defaultDynamicFont;

        private int numFonts;

        private UIFont[] curBitmapFontList;

        private Font[] curDynamicFontList;

        public int[] fontSizeOffsetBM2TTs;

        private bool forceUpdateLanguage;
    }
}
