/*
 * Shows a decoration around the home screen's event button, chosen by the current event type.
 * Activate starts a coroutine that destroys any earlier decoration, picks an asset file for
 * collection or travel events, loads or downloads it, and then instantiates it under m_root.
 */
using Telrorex.Network;
using System.Collections;
using UnityEngine;
using Telrorex;

namespace Telrorex
{
    /// <summary>
    /// ホームのイベントボタンの周りの装飾
    /// </summary>
    public class HomeEventBtnDeco : MonoBehaviour
    {
        /// <summary>
        /// ホームシーンのRootTransform
        /// </summary>
        public Transform	m_root = null;

        /// <summary>
        /// 装飾ファイル名
        /// </summary>
        private string		m_decoFilename = null;

        /// <summary>
        /// 装飾オブジェクト
        /// </summary>
        private GameObject	m_decoObj = null;

        /// <summary>
        /// 起動時処理
        /// </summary>
        private void Awake()
        {
        }


        /// <summary>
        /// 開始時処理
        /// </summary>
        private void Start()
        {
        }


        /// <summary>
        /// 毎フレーム処理
        /// </summary>
        private void Update()
        {
        }


        /// <summary>
        /// Destroy時コールバック
        /// </summary>
        private void OnDestroy()
        {
        }


        /// <summary>
        /// 開始
        /// </summary>
        public void	Activate()
        {
            base.StartCoroutine(routine_activate());
        }


        /// <summary>
        /// 開始
        /// </summary>
        private IEnumerator	routine_activate()
        {
            // Clearing first keeps a repeated Activate from stacking decorations; if the event has
            // no file, the button is left undecorated.
            Util.SafeDestroy(ref m_decoObj);

            string	filename = null;

            switch(TelrorexComm.Event.eventType)
            {
                // Any event type other than collection or travel leaves filename null, so nothing
                // is loaded.
                default:
                    break;
                case GameDef.eEVENT_TYPE.COLLECTION:
                    filename = CommonContainer.Event.Collection.collectionBtnDecoFile;
                    break;
                case GameDef.eEVENT_TYPE.TRAVEL:
                    filename = CommonContainer.Event.Travel.btnDecoFile;
                    break;
            }

            if( !string.IsNullOrEmpty(filename) )
            {
                // The file is queued here, and the next line waits for the load step so the asset
                // exists before it is instantiated.
                Framework.AssetBundleManager.LoadStorageOrDownloadFile(filename);
                yield return base.StartCoroutine(Framework.AssetBundleManager.LoadStorageOrDownloadExec(null, null, false));

                // The object is created as a child of m_root with the home UI tag.
                m_decoObj = Framework.UiManager.Instance.Instantiate(filename, UiManager.TAG_HOME, m_root);
            }
            yield break;
        }
    }
}
