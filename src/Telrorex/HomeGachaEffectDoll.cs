/*
 * Shows the drawn character or room item as a model under _charaRoot. Each loader loads its asset
 * bundle on demand, replaces the previous instance and unloads the old bundle, and OnDestroy
 * releases both. Visible only tracks a flag and enables the collider; a click raises
 * onShowCharacterInfo.
 */
using System.Collections;
using Framework;
using Telrorex;
using UnityEngine;

using Telrorex.Network;

namespace Telrorex
{
	public class HomeGachaEffectDoll : MonoBehaviour
	{
		/// <summary>
		/// Raised by OnClickImage; HomeGachaEffectController subscribes to it when its UI is set.
		/// </summary>
		public System.Action onShowCharacterInfo;
		[SerializeField]
		private Transform _charaRoot;
		[SerializeField]
		private BoxCollider _collider;

		private bool _visible;

	    /// <summary>
	    /// Ids of the loaded bundles; only ids above 0 are unloaded.
	    /// </summary>
	    int _dollCharaId;
	    int _roomItemId;

	    GameObject _doll;
		GameObject _roomItem;
		bool _no_show_info;

		/// <summary>
		/// When true, the controller keeps the doll hidden and the event player shows the item in
		/// the appearance panel.
		/// </summary>
		public bool isItem;

		public bool Visible{
			get {
				return _visible;
			}
			set {
				_visible = value;
				// With _no_show_info set, the collider stays off, so the model cannot be clicked
				// for info.
				if (_no_show_info) {
					_collider.enabled = false;
				} else {
					_collider.enabled = value;
				}
			}
		}

		// Use this for initialization
		void Start () {
	        Visible = false;
		}
		
		// Update is called once per frame
		void Update () {
		
		}

	    void OnDestroy()
	    {
	        Util.SafeDestroy(ref _doll);
			Util.SafeDestroy(ref _roomItem);

	        if( _dollCharaId > 0 )
	        {
	            CommonContainer.AssetBundle.Character.UnloadRequest( _dollCharaId );
	        }

			if( _roomItemId > 0 )
			{
				CommonContainer.Room.Item.UnloadRequest( _roomItemId );
			}

	        AssetBundleManager.UnloadExec();
	    }

	    /// <summary>
	    /// If the id is already loaded, the method returns at once but still updates _no_show_info.
	    /// Otherwise it destroys the old model, unloads its bundle, waits for the new bundle and
	    /// instantiates it under _charaRoot. Without a CommonContainer instance, the old model is
	    /// gone but _dollCharaId keeps the old id.
	    /// </summary>
	    public IEnumerator LoadDoll( int in_dollId,bool in_no_show_info )
	    {
			this._no_show_info = in_no_show_info;
	        if ( _dollCharaId == in_dollId )
	        {
	            yield break;
	        }

	        Util.SafeDestroy(ref _doll);

	        if( SingletonBase<CommonContainer>.Instance != null )
	        {
	            if( _dollCharaId > 0 )
	            {
					CommonContainer.AssetBundle.Character.UnloadRequest( _dollCharaId );
	                AssetBundleManager.UnloadExec();
	            }

	            CommonContainer.AssetBundle.Character.AddRequest( in_dollId );
	            yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec() );

	            _dollCharaId    = in_dollId;
	            _doll           = CommonContainer.InstantiateCharacter( _dollCharaId );
	            _doll.transform.SetParent( _charaRoot, false );
	        }
	    }

		/// <summary>
		/// Same flow as LoadDoll, using the room item container and without the info flag.
		/// </summary>
		public IEnumerator LoadRoomItem( int in_ItemId )
		{
			if ( _roomItemId == in_ItemId )
			{
				yield break;
			}

			Util.SafeDestroy(ref _roomItem);

			if( SingletonBase<CommonContainer>.Instance != null )
			{
				if( _roomItemId > 0 )
				{
					CommonContainer.Room.Item.UnloadRequest( _roomItemId );
					AssetBundleManager.UnloadExec();
				}

				CommonContainer.Room.Item.LoadRequest( in_ItemId );
				yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec() );

				_roomItemId    = in_ItemId;
				_roomItem           = CommonContainer.Room.Item.Instantiate( _roomItemId );
				_roomItem.transform.SetParent( _charaRoot, false );
			}
		}

		void OnClickImage()
		{
			if (onShowCharacterInfo != null) {
				onShowCharacterInfo ();
			}
		}
	}
}
