using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The puzzle scene's prefabs: the pieces, effects and UI parts (ePrefab), the dialogs
	/// (eDialogPrefab) and the UI that the scene puts up by itself (m_autoInstantiateUiArray, made
	/// by Initialize). A prefab's file is its path format with the enum name (or the auto UI's file
	/// name) in it. Also holds which special pieces the round may make, and the asset-bundle files
	/// that the scene's parts request.
	/// </summary>
	public class PuzzleContainer : SingletonBase<PuzzleContainer>
	{
		public enum ePrefab
		{
			UiPiece,
			UiPieceScore,
			UiPieceScoreFever,
			EfcErase,
			EfcReplacePiece,
			EfcFeverTrail,
			EfcSkillTrail,
			UiEfcTimePlus,
			UiEfcPinball,
			UiEfcMagnet,
			EfcSkillCharge,
			EfcSKillChargePiece,
			UiCountDown,
			UiFeverMiddle,
			UiFeverMiddleLow,
			UiTouchRestrictionWall,
			UiReadyGo,
			UiCurtain,
			UiSkillGauge,
			UiMenuButton,
			UiEfcRoomTimePlus,
			UiEfcItemTimePlus,
			UiFinish,
			UiStoryProgress,
			EfcLastBonus,
			EfcLastBonusHit,
		}

		public enum eDialogPrefab
		{
			CurtainCall,
			LastBonusSP,
			LastBonusSkill,
		}

		/// <summary>A UI part the scene puts up by itself, and the panel it goes on.</summary>
		[System.Serializable]
		public class auto_ui_t
		{
			public string				m_file;
			public UiManager.ePanel		m_panel = UiManager.ePanel.Middle;

			public auto_ui_t()
			{
			}

			public auto_ui_t( string in_file, UiManager.ePanel in_panel )
			{
				m_file = in_file;
				m_panel = in_panel;
			}
		}

		public string		m_prefabPathFormat = "Assets/Application/AssetBundleRes/Prefabs/Puzzle/{0}.prefab";
		public string		m_dialogPathFormat = "Assets/Application/AssetBundleRes/Prefabs/Puzzle/Dialog{0}.prefab";

		public auto_ui_t[]	m_autoInstantiateUiArray =
		{
			new auto_ui_t( "UiPuzzle",				UiManager.ePanel.Middle ),
			new auto_ui_t( "UiPuzzleBottom",		UiManager.ePanel.MiddleLow ),
			new auto_ui_t( "UiPosition",			UiManager.ePanel.MiddleLow ),
			new auto_ui_t( "UiScore",				UiManager.ePanel.Middle ),
			new auto_ui_t( "UiCombo",				UiManager.ePanel.Middle ),
			new auto_ui_t( "UiFixedMatchDisplay",	UiManager.ePanel.Middle ),
			new auto_ui_t( "UiGameTimer",			UiManager.ePanel.Middle ),
			new auto_ui_t( "UiFeverGauge",			UiManager.ePanel.Middle ),
			new auto_ui_t( "UiAudience",			UiManager.ePanel.Back ),
			new auto_ui_t( "UiTimesUpFlashing",		UiManager.ePanel.Middle ),
			new auto_ui_t( "UiSwipeSign",			UiManager.ePanel.Middle ),
			new auto_ui_t( "UiPauseMenu",			UiManager.ePanel.Front ),
		};

		/// <summary>The asset-bundle files that the puzzle scene's parts request (the cut scene's
		/// acts, the story atlases...). They are unloaded with the scene.</summary>
		public static class AssetBundle
		{
			/// <summary>Queues the file for AssetBundleManager's next load.</summary>
			public static void AddRequest( string in_path )
			{
				if( string.IsNullOrEmpty( in_path ) || Instance.m_requestedFileList.Contains( in_path ) )
				{
					return;
				}
				Instance.m_requestedFileList.Add( in_path );
				AssetBundleManager.LoadStorageOrDownloadFile( in_path );
			}

			/// <summary>
			/// The requested files have been loaded and what the scene needs of them is made: the
			/// requests are done with and pass to the list that is unloaded with the scene.
			/// </summary>
			public static void ReleaseWebStream()
			{
				Instance.m_loadedFileList.AddRange( Instance.m_requestedFileList );
				Instance.m_requestedFileList.Clear();
			}
		}

		GameObject[]		m_prefabArray;
		GameObject[]		m_dialogPrefabArray;
		List<GameObject>	m_autoUiObjList = new List<GameObject>();
		List<string>		m_requestedFileList = new List<string>();
		List<string>		m_loadedFileList = new List<string>();
		bool				m_isAssetBundleLoadRequested;

		int									m_specialPieceLevel = 1;
		PieceParam.eSpecialKindID[]			m_specialPieceKindArray = new PieceParam.eSpecialKindID[0];

		/// <summary>The level of the special pieces the round makes (set by InitializeSpecialPieceKind).</summary>
		public static int specialPieceLevel
		{
			get { return Instance.m_specialPieceLevel; }
		}

		/// <summary>The special pieces the round may make; empty when it makes none.</summary>
		public static PieceParam.eSpecialKindID[] specialPieceKindArray
		{
			get { return Instance.m_specialPieceKindArray; }
		}

		protected override void OnSingletonAwake()
		{
			int prefab_num = System.Enum.GetValues( typeof( ePrefab ) ).Length;
			m_prefabArray = new GameObject[ prefab_num ];
			m_dialogPrefabArray = new GameObject[ System.Enum.GetValues( typeof( eDialogPrefab ) ).Length ];
		}

		protected override void OnSingletonDestroy()
		{
			if( m_isAssetBundleLoadRequested )
			{
				foreach( string path in all_files() )
				{
					AssetBundleManager.UnloadFile( path );
				}
			}
			foreach( string path in m_requestedFileList )
			{
				AssetBundleManager.UnloadFile( path );
			}
			foreach( string path in m_loadedFileList )
			{
				AssetBundleManager.UnloadFile( path );
			}
		}

		/// <summary>Queues the container's own prefabs for AssetBundleManager's next load.</summary>
		public static void AssetBundleLoadReq()
		{
			foreach( string path in Instance.all_files() )
			{
				AssetBundleManager.LoadStorageOrDownloadFile( path );
			}
			Instance.m_isAssetBundleLoadRequested = true;
		}

		/// <summary>Loads the prefabs and puts up the scene's UI (once); a coroutine to yield on.</summary>
		public static Coroutine Initialize()
		{
			return Instance.StartCoroutine( Instance.initialize() );
		}

		/// <summary>Makes in_num pooled copies ahead, so that the round does not make them while it plays.</summary>
		public static void Prepare( ePrefab in_prefab, int in_num, PoolManager.ePOOL_TYPE in_poolType )
		{
			List<GameObject> obj_list = new List<GameObject>();
			for( int i = 0; i < in_num; ++i )
			{
				obj_list.Add( CreateByPool( in_prefab, in_poolType ) );
			}
			foreach( GameObject obj in obj_list )
			{
				GameObject pushed = obj;
				PoolManager.SafePushInstance( ref pushed );
			}
		}

		public static GameObject GetPrefab( ePrefab in_prefab )
		{
			return Instance.get_prefab( in_prefab );
		}

		public static GameObject GetDialogPrefab( eDialogPrefab in_dialogPrefab )
		{
			int idx = (int)in_dialogPrefab;
			if( Instance.m_dialogPrefabArray[idx] == null )
			{
				Instance.m_dialogPrefabArray[idx] = ResourceLoader.Load<GameObject>( Instance.dialog_file( in_dialogPrefab ) );
			}
			return Instance.m_dialogPrefabArray[idx];
		}

		/// <summary>A copy on the Middle panel.</summary>
		public static GameObject Create( ePrefab in_prefab )
		{
			return Create( in_prefab, UiManager.ePanel.Middle );
		}

		public static GameObject Create( ePrefab in_prefab, UiManager.ePanel in_panel )
		{
			return UiManager.Instance.Instantiate( GetPrefab( in_prefab ), UiManager.TAG_DEFAULT, in_panel );
		}

		public static GameObject Create( ePrefab in_prefab, Transform in_parent )
		{
			return UiManager.Instance.Instantiate( GetPrefab( in_prefab ), UiManager.TAG_DEFAULT, in_parent );
		}

		/// <summary>A copy from the pool on the Middle panel.</summary>
		public static GameObject CreateByPool( ePrefab in_prefab, PoolManager.ePOOL_TYPE in_poolType )
		{
			return CreateByPool( in_prefab, in_poolType, UiManager.ePanel.Middle );
		}

		public static GameObject CreateByPool( ePrefab in_prefab, PoolManager.ePOOL_TYPE in_poolType, UiManager.ePanel in_panel )
		{
			return CreateByPool( GetPrefab( in_prefab ), in_poolType, in_panel );
		}

		public static GameObject CreateByPool( ePrefab in_prefab, PoolManager.ePOOL_TYPE in_poolType, Transform in_parent )
		{
			return CreateByPool( GetPrefab( in_prefab ), in_poolType, in_parent );
		}

		/// <summary>
		/// A pooled NGUI copy on a panel is tagged with the scene, so that it goes with the scene;
		/// other pooled copies belong to the pool only.
		/// </summary>
		public static GameObject CreateByPool( GameObject in_prefab, PoolManager.ePOOL_TYPE in_poolType, UiManager.ePanel in_panel )
		{
			if( in_poolType == PoolManager.ePOOL_TYPE.NGUI )
			{
				return UiManager.Instance.InstantiateByPool( in_prefab, UiManager.TAG_DEFAULT, in_panel );
			}
			return PoolManager.PopInstance( in_prefab, UiManager.Instance.GetPanel( in_panel ).transform, in_poolType );
		}

		public static GameObject CreateByPool( GameObject in_prefab, PoolManager.ePOOL_TYPE in_poolType, Transform in_parent )
		{
			return PoolManager.PopInstance( in_prefab, in_parent, in_poolType );
		}

		/// <summary>
		/// Sets the special pieces the round may make and their level. Without kinds the round may
		/// make every kind.
		/// </summary>
		public static void InitializeSpecialPieceKind( int in_level, params PieceParam.eSpecialKindID[] in_kindArray )
		{
			Instance.m_specialPieceLevel = in_level;
			if( in_kindArray == null || in_kindArray.Length == 0 )
			{
				in_kindArray = (PieceParam.eSpecialKindID[])System.Enum.GetValues( typeof( PieceParam.eSpecialKindID ) );
			}
			Instance.m_specialPieceKindArray = (PieceParam.eSpecialKindID[])in_kindArray.Clone();
		}

		/// <summary>Hides the UI the scene put up (while another screen, such as a gacha, is over the board).</summary>
		public static void HideAutoInstantiateUi()
		{
			Instance.set_auto_ui_active( false );
		}

		public static void ShowAutoInstantiateUi()
		{
			Instance.set_auto_ui_active( true );
		}

		//------------------------------------------------------------------------------------------

		IEnumerator initialize()
		{
			foreach( ePrefab prefab in System.Enum.GetValues( typeof( ePrefab ) ) )
			{
				get_prefab( prefab );
			}
			yield return null;

			// Made once; a second Initialize in the same scene only loads.
			if( m_autoUiObjList.Count == 0 )
			{
				foreach( auto_ui_t auto_ui in m_autoInstantiateUiArray )
				{
					GameObject obj = UiManager.Instance.Instantiate( string.Format( m_prefabPathFormat, auto_ui.m_file ), UiManager.TAG_DEFAULT, auto_ui.m_panel );
					if( obj != null )
					{
						m_autoUiObjList.Add( obj );
					}
				}
			}
			yield return null;
		}

		GameObject get_prefab( ePrefab in_prefab )
		{
			int idx = (int)in_prefab;
			if( m_prefabArray[idx] == null )
			{
				m_prefabArray[idx] = ResourceLoader.Load<GameObject>( prefab_file( in_prefab ) );
			}
			return m_prefabArray[idx];
		}

		string prefab_file( ePrefab in_prefab )
		{
			return string.Format( m_prefabPathFormat, in_prefab.ToString() );
		}

		string dialog_file( eDialogPrefab in_dialogPrefab )
		{
			return string.Format( m_dialogPathFormat, in_dialogPrefab.ToString() );
		}

		List<string> all_files()
		{
			List<string> file_list = new List<string>();
			foreach( ePrefab prefab in System.Enum.GetValues( typeof( ePrefab ) ) )
			{
				file_list.Add( prefab_file( prefab ) );
			}
			foreach( eDialogPrefab dialog in System.Enum.GetValues( typeof( eDialogPrefab ) ) )
			{
				file_list.Add( dialog_file( dialog ) );
			}
			foreach( auto_ui_t auto_ui in m_autoInstantiateUiArray )
			{
				file_list.Add( string.Format( m_prefabPathFormat, auto_ui.m_file ) );
			}
			return file_list;
		}

		void set_auto_ui_active( bool in_onoff )
		{
			foreach( GameObject obj in m_autoUiObjList )
			{
				if( obj != null )
				{
					obj.SetActive( in_onoff );
				}
			}
		}
	}
}
