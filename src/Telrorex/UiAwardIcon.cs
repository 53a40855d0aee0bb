/*
 * Award icon that loads its texture from an award icon folder, or downloads it, when Path is set,
 * and forwards pushes to its parent with its id. Setting Path first unloads any previous file and
 * clears the texture, then starts a coroutine that loads the new one. OnDestroy unloads in the
 * same way, so every file loaded here is unloaded again.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex.DataType;

namespace Telrorex
{
    public class UiAwardIcon : MonoBehaviour
    {
        [SerializeField]
        private UITexture _uiTexture;
        private int _id;
        private string _iconFile;
        private HomeAwards _parent;

        //////////////////////////////////////////////////

        public int Id
        {
            set { _id = value; }
        }

        public string Path
        {
            set
            {
                // Clears the old file before loading the new one, so changing Path releases the
                // earlier asset.
                this.release_icon_data();
                StartCoroutine(this.co_init_icon_data(value));
            }
        }

        public HomeAwards Parent
        {
            set { _parent = value; }
        }

        void OnDestroy()
        {
            release_icon_data();
        }

        public void OnPush()
        {
            if( _parent != null ){
                // Only forwards the id; with no parent set, pushes are ignored.
                _parent.OnPush(_id);
            }
        }

        private IEnumerator co_init_icon_data(string path)
        {
            // The full path is stored before loading starts, so release_icon_data can unload the
            // file even if it is destroyed while the load is still running.
            this._iconFile = SingletonBase<CommonContainer>.Instance.m_awardIconTextureRoot + "/" + path;
            AssetBundleManager.LoadStorageOrDownloadFile(this._iconFile);
            // Waits for the queued load or download to finish before reading the texture.
            yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null, false));

            Texture2D texture = ResourceLoader.Load<Texture2D>(this._iconFile);
            _uiTexture.mainTexture = texture;
        }

        private void release_icon_data()
        {
            // Nothing to unload before the first Path is set or after a release, but the texture
            // is cleared either way.
            if (!string.IsNullOrEmpty(this._iconFile))
            {
                AssetBundleManager.UnloadFile(this._iconFile);
                this._iconFile = null;
            }

            _uiTexture.mainTexture = null;
        }
    }
}
