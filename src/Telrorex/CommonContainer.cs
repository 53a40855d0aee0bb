/*
 * Keeps the inspector-set asset references and path format strings on one singleton and serves
 * them through static helpers, so callers never hold the component themselves. Atlas files load in
 * two groups: Gacha, SmallIcon and MiddleIcon form the home group with their own initialize and
 * deinitialize calls, the rest load together, and sprite lookups also load a single atlas on first
 * use. Resource paths come from string.Format over the stored formats, the resource roots and the
 * current event identifier read from TelrorexComm. The nested Title, Event, Banner, Mission, Room
 * and AssetBundle classes forward to Instance, and the title methods share the object and
 * disabled-button lists. On destroy or a fatal error, atlas unload requests are issued before
 * AssetBundleManager.UnloadExec runs.
 */
using Ionic.Zlib;
using Framework;
using System;
using Mogera;
using UnityEngine;
using Framework.Generic;
using Telrorex.Network;
using System.Collections;
using System.Collections.Generic;

namespace Telrorex
{
	public class CommonContainer : SingletonBase<CommonContainer> {

		static readonly string c_bannerTextureListFileName = "WebTextureList.txt";

		/// <summary>
		/// Indexed by casting eAtlasFile to int, so the inspector order must follow the enum. Each
		/// entry's m_atlas is taken from its loaded m_prefab's UIAtlas component and set back to
		/// null on unload or home deinitialize.
		/// </summary>
		[ArrayEnumLabel(typeof(eAtlasFile))]
		public AtlasFile[] m_atlasFileArray;


		//==========================================================================================================

		[Space(8.0F)]
		public string[]		m_titlePrefabFileArray;

		[Space(8.0F)]
		public string		m_awardIconTextureRoot;

		/// <summary>
		/// Formatted with the character id as {0}. The same string is the resource path in
		/// InstantiateCharacter and the bundle file name in AssetBundle.Character, so loading,
		/// unloading and instantiating all address one path.
		/// </summary>
		[Space(8.0F)]
		public string		m_characterPrefabFormat;
		/// <summary>
		/// Formatted with the skill id as {0} and passed to ResourceLoader.Load by
		/// LoadSkillDefinition.
		/// </summary>
		public string		m_skillDefinitionFormat;

		[Space(8.0F)]
		public string		m_stageDefinitionRoot;

		/// <summary>
		/// Looked up by casting ePrefab to int with no bounds check, so it needs at least as many
		/// entries as the enum has values (three), or GetPrefab throws IndexOutOfRangeException.
		/// </summary>
		[Space(8.0F)]
		[ArrayEnumLabel(typeof(ePrefab))]
		public GameObject[]	m_prefabArray;


		/// <summary>
		/// Indexed by Home.eWindowBasePrefab in get_window_base_prefab, under the same ordering
		/// rule as m_prefabArray.
		/// </summary>
		[ArrayEnumLabel(typeof(Home.eWindowBasePrefab))]
		[Space(8.0F)]
		public GameObject[] m_windowBasePrefabArray;

		//==========================================================================================================

		[Serializable]
		public class event_t
		{
			[Serializable]
			public class collection_t
			{
				public string	m_debugIdentifier;

				[Space(8.0F)]
				public string	m_resourceRoot;
				/// <summary>
				/// Each entry is itself a format string, given the resource root as {0} and the
				/// collection identifier as {1} by AssetBundleLoadReq.
				/// </summary>
				public string[]	m_subDirectoryArray;

				[Space(8.0F)]
				public string	m_collectionBtnDecoFormat;
				public string	m_boxFormat;
				public string	m_boxPrizeFormat;
				public string	m_boxObjFrameFormat;
				public string	m_objFormat;
				public string	m_completeBannerFormat;
			}
			/// <summary>
			/// Created here so the field is not null when the class is built in code; Unity
			/// serialization fills it from the inspector.
			/// </summary>
			public collection_t	m_collection = new collection_t();

			[Serializable]
			public class travel_t
			{
				public string	m_debugIdentifier;

				[Space(8.0F)]
				public string	m_resourceRoot;

				/// <summary>
				/// These formats get the travel resource root as {0} and the travel identifier as
				/// {1}; the map format also takes the map index as {2}.
				/// </summary>
				public string	m_btnDecoFormat;
				public string	m_mapFileFormat;
				public string	m_areaClearCellFile;
				public string	m_allClearCellFile;
				public string	m_stageCastIconFile;
			}
			public travel_t		m_travel = new travel_t();
		}
		[Space(8.0F)]
		public event_t			m_event;

		//==========================================================================================================

		[Serializable]
		public class mission_t
		{
			[Serializable]
			public class poster_t
			{
				/// <summary>
				/// Mission.Poster.coverRoot appends '/' to this root, and the cover name format
				/// receives the object index as {0}.
				/// </summary>
				public string	m_coverRoot;
				public string	m_pictureRoot;

				public string	m_coverNameFormat;
				public string	m_pictureNameFormat;
			}
			public poster_t		m_poster = new poster_t();
		}
		[Space(8.0F)]
		public mission_t		m_mission;

		//==========================================================================================================

		[Serializable]
		public class room_t
		{
			/// <summary>
			/// Formatted with the item id as {0}; Room.Item uses the result as the bundle name and
			/// as the path to instantiate.
			/// </summary>
			public string m_itemFileFormat;
		}
		[Space(8.0F)]
		public room_t			m_room;

		//==========================================================================================================

		public enum eAtlasFile
		{
			/// <summary>
			/// The values are array indices into m_atlasFileArray. SmallIcon, MiddleIcon and Gacha
			/// are the home group handled by the home initialize and deinitialize methods;
			/// atlas_file_initialize() skips them.
			/// </summary>
			SmallIcon = 0,
			MiddleIcon,
			PieceAdd,
			PieceMul,

			Gacha,

			RoomItemIcon
		}

		/// <summary>
		/// Adds the cached UIAtlas component to the prefab file handled by Util.PrefabFile; m_atlas
		/// is filled only after m_prefab has been loaded.
		/// </summary>
		[Serializable]
		public class AtlasFile : Util.PrefabFile
		{
			public UIAtlas m_atlas;
		}

		public enum ePrefab
		{
			ProgressBar = 0,
			LoginStatus = 1,
			TravelEventStageCell = 2,
		}

		/// <summary>
		/// Null while the title is not shown. title_show builds the list only when it is null, so a
		/// second Show creates no duplicates.
		/// </summary>
		private List<GameObject>	m_titleObjList;
		/// <summary>
		/// Holds only the buttons whose colliders this class turned off, so re-enabling restores
		/// exactly those. Null means nothing is currently disabled.
		/// </summary>
		private List<UIButton>		m_titleDisabledButtonList;

		/// <summary>
		/// Maps a character id to its sprite id; it stays empty until InitializeSpriteNameDict
		/// runs.
		/// </summary>
		private Dictionary<int,int>	m_spriteNameDict	= new Dictionary<int,int>();

		/// <summary>
		/// Every key listed here is removed from PlayerPrefs each time the singleton wakes.
		/// </summary>
		public static readonly string[]	c_extinctKeyArray	= new string[] { "PUZZLE_SEQUENCE_PROGRESS", };

		//==========================================================================================================
		//==========================================================================================================

		void Start()
		{
		}

		void Update()
		{
		}

		/// <summary>
		/// Runs the same teardown as OnSingletonDestroy: unload requests for every atlas come
		/// first, so that UnloadExec then runs them.
		/// </summary>
		public static void OnFatalError()
		{
			Instance.atlas_file_unload_req();

			AssetBundleManager.UnloadExec();
		}

		//==========================================================================================================
		//==========================================================================================================

		public static void AtlasFileLoadReq()
		{
			// Requests loading for every atlas entry, home group included, whereas the initialize
			// methods split the entries by group.
			Instance.atlas_file_load_req();
		}

		public static void AtlasFileUnloadReq()
		{
			Instance.atlas_file_unload_req();
		}

		public static void AtlasFileInitiallize()
		{
			// Initializes every atlas outside the home group, with no check for one already
			// loaded.
			Instance.atlas_file_initialize();
		}

		public static void AtlasFileInitiallizeHome()
		{
			// Loads only Gacha, SmallIcon and MiddleIcon, and skips any whose prefab is already
			// present.
			Instance.atlas_file_initialize_home();
		}

		public static void AtlasFileDeinitiallizeHome()
		{
			// Releases the home-group atlases and then calls Resources.UnloadUnusedAssets.
			Instance.atlas_file_deinitialize_home();
		}


		public static void InitializeSpriteNameDict()
		{
			// Must run after TelrorexComm.allCharacterBaseList has been filled; each call rebuilds
			// the map from scratch.
			Instance.initialize_sprite_name_dict();
		}
		/// <summary>
		/// Any character id missing from the map, including every id before the map is built, gives
		/// sprite id 1; an absent id 5, for example, returns 1.
		/// </summary>
		public static int GetSpriteId(int in_character_id)
		{
			int ret;
			if (!Instance.m_spriteNameDict.TryGetValue(in_character_id, out ret))
			{
				ret	= 1;
			}
			return	ret;
		}


		public static void SetSpriteName(UISprite in_sprite, int in_id)
		{
			// Resolves the name inside whatever atlas the sprite already has, with the default
			// "{0:d3}_" format; id 7 formats to "007_" before Util.FindSpriteName looks it up. No
			// container atlas is loaded here.
			in_sprite.spriteName	= find_sprite_data(in_sprite.atlas, in_id).second;
		}

		public static void SetPieceSprite(UISprite in_spriteAdd, UISprite in_spriteMul, int in_id)
		{
			// Both layers take the same id; each call loads its own atlas on first use.
			Instance.set_sprite_data(in_spriteAdd, eAtlasFile.PieceAdd, in_id);
			Instance.set_sprite_data(in_spriteMul, eAtlasFile.PieceMul, in_id);
		}

		public static void SetPieceSpriteAdd(UISprite in_sprite, int in_id)
		{
			Instance.set_sprite_data(in_sprite, eAtlasFile.PieceAdd, in_id);
		}

		public static void SetPieceSpriteMul(UISprite in_sprite, int in_id)
		{
			Instance.set_sprite_data(in_sprite, eAtlasFile.PieceMul, in_id);
		}

		public static void SetRoomItemIconSprite(UISprite in_sprite, int in_id)
		{
			// "{0:0}" gives no zero padding and no underscore, so id 7 becomes "7" where the
			// default format would give "007_".
			Instance.set_sprite_data(in_sprite, eAtlasFile.RoomItemIcon, in_id, "{0:0}");
		}


		public static Pair<UIAtlas, string> FindSmallIconSpriteData(int in_id)
		{
			// Find methods return the atlas and name as a pair without touching a sprite, loading
			// the atlas first if needed.
			return Instance.find_sprite_data(eAtlasFile.SmallIcon, in_id);
		}

		public static Pair<UIAtlas, string> FindMiddleIconSpriteData(int in_id)
		{
			return Instance.find_sprite_data(eAtlasFile.MiddleIcon, in_id);
		}

		public static Pair<UIAtlas, string> FindMiddleIconSpriteDataGray(int in_id)
		{
			// "{0:d3}g_" gives the grey variant of the name; id 42 becomes "042g_".
			return Instance.find_sprite_data(eAtlasFile.MiddleIcon, in_id, "{0:d3}g_");
		}

		public static Pair<UIAtlas, string> FindPieceSpriteDataAdd(int in_id)
		{
			return Instance.find_sprite_data(eAtlasFile.PieceAdd, in_id);
		}

		public static Pair<UIAtlas, string> FindPieceSpriteDataMul(int in_id)
		{
			return Instance.find_sprite_data(eAtlasFile.PieceMul, in_id);
		}


		//==========================================================================================================
		//==========================================================================================================

		public static StageDefinition LoadStageDefinition(string in_filename)
		{
			// With a root of "Stage" and the name "s01", the path would be "Stage/s01.asset".
			return ResourceLoader.Load<StageDefinition>(string.Format("{0}/{1}.asset", Instance.m_stageDefinitionRoot, in_filename));
		}

		public static SkillDefinition LoadSkillDefinition(int in_skillId)
		{
			return load<SkillDefinition>(Instance.m_skillDefinitionFormat, in_skillId);
		}

		public static GameObject InstantiateCharacter(int in_charaId)
		{
			return instantiate<GameObject>(Instance.m_characterPrefabFormat, in_charaId);
		}

		public static GameObject GetPrefab(ePrefab in_prefab)
		{
			// Returns the inspector reference as-is; nothing is loaded or instantiated.
			return Instance.m_prefabArray[(int)in_prefab];
		}

		public static GameObject CreateWindowBase(Telrorex.Home.eWindowBasePrefab in_eWindowBasePrefab, Transform in_parentTransform = null)
		{
			GameObject tmp_prefab = Instance.get_window_base_prefab(in_eWindowBasePrefab);

			// The new object goes through UiManager together with the current scene's name; a null
			// parent is passed straight on.
			GameObject tmp_obj = UiManager.Instance.Instantiate(tmp_prefab, SceneManager.CurrentScene.name, in_parentTransform);

			return tmp_obj;
		}
		//==========================================================================================================
		//==========================================================================================================

		protected override void OnSingletonAwake()
		{
			// Removes the PlayerPrefs keys in c_extinctKeyArray on each awake.
			foreach (string tmp_key in c_extinctKeyArray)
			{
				PlayerPrefs.DeleteKey(tmp_key);
			}
		}

		protected override void OnSingletonDestroy()
		{
			// Unload requests must be queued before UnloadExec, which runs them.
			atlas_file_unload_req();

			AssetBundleManager.UnloadExec();
		}

		//==========================================================================================================
		//==========================================================================================================

		static Pair<UIAtlas, string> find_sprite_data(UIAtlas in_atlas, int in_id, string in_format = "{0:d3}_")
		{
			// Static form for a caller that already holds an atlas; the name comes from
			// Util.FindSpriteName with the given format and id.
			return new Pair<UIAtlas, string> { first = in_atlas, second = Util.FindSpriteName(in_atlas, in_format, in_id), };
		}

		Pair<UIAtlas, string> find_sprite_data(eAtlasFile in_eAtlasFile, int in_id, string in_format = "{0:d3}_")
		{
			// Loads the atlas if needed; the early return in atlas_file_initialize(id) keeps
			// repeated lookups from loading it again.
			atlas_file_initialize(in_eAtlasFile);
			return find_sprite_data(m_atlasFileArray[(int)in_eAtlasFile].m_atlas, in_id, in_format);
		}

		void set_sprite_data(UISprite in_sprite, eAtlasFile in_atlasFile, int in_id, string in_format = "{0:d3}_")
		{
			Pair<UIAtlas, string> tmp_spriteData = find_sprite_data(in_atlasFile, in_id, in_format);
			// Both the atlas and the name are overwritten, so a sprite can switch atlases in one
			// call.
			in_sprite.atlas = tmp_spriteData.first;
			in_sprite.spriteName = tmp_spriteData.second;
		}

		//==========================================================================================================

		static T load<T>(string in_format, int in_idx) where T : UnityEngine.Object
		{
			// {0} in the format receives the index, and the result is the resource path.
			string filename = string.Format(in_format, in_idx);
			return ResourceLoader.Load<T>(filename);
		}

		static T instantiate<T>(string in_format, int in_idx) where T : UnityEngine.Object
		{
			string filename = string.Format(in_format, in_idx);
			return ResourceLoader.Instantiate<T>(filename);
		}

		GameObject get_window_base_prefab(Telrorex.Home.eWindowBasePrefab in_eWindowBasePrefab)
		{
			int tmp_index = (int)in_eWindowBasePrefab;
			GameObject tmp_prefab = m_windowBasePrefabArray[tmp_index];
			return tmp_prefab;
		}
		//==========================================================================================================
		//==========================================================================================================

		void atlas_file_load_req()
		{
			// Requests a load for every entry with no group filter.
			foreach (AtlasFile tmp_atlasFile in m_atlasFileArray)
			{
				tmp_atlasFile.LoadReq();
			}
		}

		void atlas_file_unload_req()
		{
			foreach (AtlasFile tmp_atlasFile in m_atlasFileArray)
			{
				tmp_atlasFile.UnloadReq();
				// Drops the cached component together with the unload request so the atlas
				// reference is not used after release.
				tmp_atlasFile.m_atlas = null;
			}
		}

		void atlas_file_initialize()
		{
			for (int count = m_atlasFileArray.Length, idx = 0; idx < count; idx++)
			{
				// Inside a switch, continue moves on to the next loop index, so the three
				// home-group atlases are skipped here.
				switch (idx)
				{
				case (int)eAtlasFile.Gacha:
				case (int)eAtlasFile.SmallIcon:
				case (int)eAtlasFile.MiddleIcon:
					continue;
				}

				AtlasFile tmp_atlasFile = m_atlasFileArray[idx];

				tmp_atlasFile.Initialize();

				// Depends on Initialize having set m_prefab; the UIAtlas is read from that prefab.
				tmp_atlasFile.m_atlas = tmp_atlasFile.m_prefab.GetComponent<UIAtlas>();
			}
		}
		void atlas_file_initialize(eAtlasFile id)
		{
			AtlasFile tmp_atlasFile = m_atlasFileArray[(int)id];

			// A loaded prefab means the atlas is already in place, which lets find_sprite_data
			// call this on every lookup.
			if (tmp_atlasFile.m_prefab != null)
			{
				return;
			}

			tmp_atlasFile.Initialize();

			tmp_atlasFile.m_atlas = tmp_atlasFile.m_prefab.GetComponent<UIAtlas>();
		}
		
		void atlas_file_initialize_home()
		{
			for (int count = m_atlasFileArray.Length, idx = 0; idx < count; idx++)
			{
				// The opposite of atlas_file_initialize: break leaves the switch and keeps the
				// home group, while default continues the loop and skips the other atlases.
				switch (idx)
				{
				case (int)eAtlasFile.Gacha:
				case (int)eAtlasFile.SmallIcon:
				case (int)eAtlasFile.MiddleIcon:
					break;
				default:
					continue;
				}

				AtlasFile tmp_atlasFile = m_atlasFileArray[idx];

				// Entries already loaded are left alone, so repeated home initialization does no
				// extra work.
				if (tmp_atlasFile.m_prefab != null)
				{
					continue;
				}

				tmp_atlasFile.Initialize();

				tmp_atlasFile.m_atlas = tmp_atlasFile.m_prefab.GetComponent<UIAtlas>();
			}
		}

		void atlas_file_deinitialize_home()
		{
			for (int count = m_atlasFileArray.Length, idx = 0; idx < count; idx++)
			{
				switch (idx)
				{
				case (int)eAtlasFile.Gacha:
				case (int)eAtlasFile.SmallIcon:
				case (int)eAtlasFile.MiddleIcon:
					break;
				default:
					continue;
				}

				AtlasFile tmp_atlasFile = m_atlasFileArray[idx];

				// Entries never loaded are skipped, so deinitializing twice does nothing for them.
				if (tmp_atlasFile.m_prefab == null)
				{
					continue;
				}

				tmp_atlasFile.Deinitialize();

				tmp_atlasFile.m_atlas = null;
			}

			// Runs after all three deinitializations so their released assets can be freed in one
			// pass.
			Resources.UnloadUnusedAssets();
		}


		//==========================================================================================================
		//==========================================================================================================

		void initialize_sprite_name_dict()
		{
			// The clear is needed because Dictionary.Add throws on an existing key; without it a
			// second call would throw, and a duplicate id in the list still throws.
			m_spriteNameDict.Clear();

			CharacterBase[] tmp_allCharacterBaseArray = TelrorexComm.allCharacterBaseList;
			foreach (CharacterBase characterBase in tmp_allCharacterBaseArray)
			{
				m_spriteNameDict.Add(characterBase.id, characterBase.sprite_id);
			}
		}


		void title_show()
		{
			// The title's objects are made from their prefab files on the front panel and kept
			// until title_hide destroys them.
			if (m_titleObjList == null)
			{
				m_titleObjList = new List<GameObject>();
				// A null file array counts as empty, and prefab files that load as null are
				// skipped.
				foreach (string tmp_file in m_titlePrefabFileArray ?? new string[0])
				{
					GameObject tmp_prefab = ResourceLoader.Load<GameObject>(tmp_file);
					if (tmp_prefab != null)
					{
						m_titleObjList.Add(UiManager.Instance.Instantiate(tmp_prefab, UiManager.TAG_RESIDENT, UiManager.ePanel.Front));
					}
				}
			}
		}
		void title_hide()
		{
			if (m_titleObjList != null)
			{
				// The banner is closed and the objects destroyed only while the title is shown, so
				// a second Hide does nothing.
				NoahUnity.Noah.Instance.CloseBanner();

				m_titleObjList.ForEach(go => Destroy(go));
				m_titleObjList = null;
				// The disabled buttons are not re-enabled here; they were found under the title
				// objects, which are destroyed above along with them.
				m_titleDisabledButtonList = null;
			}
		}

		void title_button_set_enable()
		{
			if (m_titleDisabledButtonList != null)
			{
				// Only the recorded buttons are re-enabled, and the list is then cleared so a
				// second call does nothing.
				m_titleDisabledButtonList.ForEach(btn => btn.GetComponent<Collider>().enabled = true);
				m_titleDisabledButtonList = null;
			}
		}
		void title_button_set_disable()
		{
			// Buttons from an earlier disable are restored first; without this they would already
			// be off, would not be recorded again, and would never be turned back on.
			title_button_set_enable();
			if (m_titleObjList != null)
			{
				m_titleDisabledButtonList = new List<UIButton>();
				m_titleObjList.ForEach(
					go =>
					{
						// Only buttons whose collider is currently on are recorded, so buttons
						// that were off for other reasons stay off after re-enabling.
						m_titleDisabledButtonList.AddRange(
							Array.FindAll(
								go.GetComponentsInChildren<UIButton>(),
								btn => btn.GetComponent<Collider>().enabled
							)
						);
					}
				);
				m_titleDisabledButtonList.ForEach(btn => btn.GetComponent<Collider>().enabled = false);
			}
		}


		IEnumerator routine_load_banner_texture(string[] in_bannerTexturePathArray,bool in_isForceReload)
		{
			// The banner directory URL is reset when a reload is forced or when any requested path
			// is not yet in the texture dictionary.
			bool is_reload_texture_list = in_isForceReload;
			if (!is_reload_texture_list)
			{
				foreach (string texture_path in in_bannerTexturePathArray)
				{
					if (!WebTextureLoader.textureDictionary.ContainsKey(texture_path))
					{
						is_reload_texture_list = true;
						break;
					}
				}
			}

			if(is_reload_texture_list)
			{
				// Takes the banner root from network data and sets it as the loader's base
				// directory before any request in this run.
				string banner_root = TelrorexComm.networkData.GetURL(NetworkData.eURL.BannerRoot);
				WebTextureLoader.textureDirectoryURL = banner_root;
			}

			// Paths are requested one at a time; the coroutine yields one frame at a time until
			// each handler reports isDone before it starts the next.
			foreach (string texture_path in in_bannerTexturePathArray)
			{
				WebTextureLoader.LoadWebTextureDataHandler handler = WebTextureLoader.LoadTexure(texture_path);
				while (!handler.isDone)
				{
					yield return null;
				}
			}
		}

		//==========================================================================================================

		public class AssetBundle
		{
			public class Character
			{
				public static void AddRequest(int in_charaId)
				{
					// The bundle name is the same formatted path that InstantiateCharacter loads.
					AssetBundleManager.LoadStorageOrDownloadFile(get_filename(in_charaId));
				}

				public static void UnloadRequest(int in_charaId)
				{
					AssetBundleManager.UnloadFile(get_filename(in_charaId));
				}

				static string get_filename(int in_charaId)
				{
					return string.Format(Instance.m_characterPrefabFormat, in_charaId);
				}
			}
		}

		//==========================================================================================================

		// Title画面
		public class Title
		{
			public static void Show()
			{
				CommonContainer.Instance.title_show();
			}

			public static void Hide()
			{
				CommonContainer.Instance.title_hide();
			}

			public static void SetButtonEnable(bool in_onoff)
			{
				if (in_onoff)
				{
					CommonContainer.Instance.title_button_set_enable();
				}
				else
				{
					CommonContainer.Instance.title_button_set_disable();
				}
			}
		}

		//==========================================================================================================

		// 各種イベント関連(コレクション、トラベル等)
		public class Event
		{
			// コレクションイベント
			public class Collection
			{
				public static string identifier
				{
					get
					{
						string tmp_identifier = null;

						// The event root is returned only for COLLECTION and PRIZE_DROP events.
						// Otherwise the result is null, and string.Format writes null arguments as
						// empty text in every path below.
						switch (TelrorexComm.Event.eventType)
						{
						case Telrorex.Network.GameDef.eEVENT_TYPE.COLLECTION:
						case Telrorex.Network.GameDef.eEVENT_TYPE.PRIZE_DROP:
							tmp_identifier = TelrorexComm.networkData.eventBase.root;
							break;
						}

						return tmp_identifier;
					}
				}

				public static void AssetBundleLoadReq()
				{
					// Each subdirectory format gets the root and the identifier; for "{0}/{1}/Box"
					// the result is root, then event root, then "Box".
					foreach (string tmp_path in Instance.m_event.m_collection.m_subDirectoryArray)
					{
						string tmp_dirname = string.Format(tmp_path, Instance.m_event.m_collection.m_resourceRoot, identifier);
						AssetBundleManager.LoadStorageOrDownloadDirectory(tmp_dirname);
					}
				}

				public static string collectionBtnDecoFile
				{
					get
					{
						return string.Format(Instance.m_event.m_collection.m_collectionBtnDecoFormat, Instance.m_event.m_collection.m_resourceRoot, identifier);
					}
				}

				public static string collectionBoxFile(int in_idx)
				{
					// The box index fills {2} after the root and the identifier.
					return string.Format(Instance.m_event.m_collection.m_boxFormat, Instance.m_event.m_collection.m_resourceRoot, identifier, in_idx);
				}
				
				//Collecionの箱情報の取得
				public static string collectionBoxPrizeFile
				{
					get
					{
						return string.Format(Instance.m_event.m_collection.m_boxPrizeFormat ,Instance.m_event.m_collection.m_resourceRoot, identifier);
					}
				}

				public static string collectionBoxObjFrameFile
				{
					get
					{
						return string.Format(Instance.m_event.m_collection.m_boxObjFrameFormat, Instance.m_event.m_collection.m_resourceRoot, identifier);
					}
				}

				public static string collectionObjFile(int in_objIndex)
				{
					// The object index fills {2} after the root and the identifier.
					return string.Format(Instance.m_event.m_collection.m_objFormat, Instance.m_event.m_collection.m_resourceRoot, identifier, in_objIndex);
				}

				public static string completeBannerFile
				{
					get
					{
						return string.Format(Instance.m_event.m_collection.m_completeBannerFormat, Instance.m_event.m_collection.m_resourceRoot, identifier);
					}
				}
			}

			// トラベルイベント
			public class Travel
			{
				public static string identifier
				{
					get
					{
						string tmp_identifier = null;

						// Only a TRAVEL event yields an identifier; other event types leave it
						// null.
						if (TelrorexComm.Event.eventType == Telrorex.Network.GameDef.eEVENT_TYPE.TRAVEL)
						{
							tmp_identifier = TelrorexComm.networkData.eventBase.root;	
						}

						return tmp_identifier;
					}
				}

				public static string btnDecoFile
				{
					get
					{
						return string.Format(Instance.m_event.m_travel.m_btnDecoFormat, Instance.m_event.m_travel.m_resourceRoot, identifier);
					}
				}

				public static string mapFile(int in_mapIdx)
				{
					// The map index fills {2} after the travel root and the identifier.
					return string.Format(Instance.m_event.m_travel.m_mapFileFormat, Instance.m_event.m_travel.m_resourceRoot, identifier, in_mapIdx);
				}
				
				// カウンター達成マスの表示位置ファイル
				public static string AreaClearCellFile
				{
					get
					{
						return string.Format(Instance.m_event.m_travel.m_areaClearCellFile, Instance.m_event.m_travel.m_resourceRoot, identifier);
					}
				}
				// 全マス到達マスの表示位置ファイル
				public static string AllClearCellFile
				{
					get
					{
						return string.Format(Instance.m_event.m_travel.m_allClearCellFile, Instance.m_event.m_travel.m_resourceRoot, identifier);
					}
				}
				// ステージキャスト取得マスの表示位置ファイル
				public static string StageCastIconFile
				{
					get
					{
						return string.Format(Instance.m_event.m_travel.m_stageCastIconFile, Instance.m_event.m_travel.m_resourceRoot, identifier);
					}
				}
			}
		}

		//==========================================================================================================

		// バナー関連
		public class Banner
		{
			public static Coroutine LoadTexture(BannerData[] in_bannerDataArray, bool in_isForceReload = false)
			{
				// Each overload reduces its input to path strings and starts one coroutine on the
				// singleton; yielding the returned Coroutine waits until all of them are loaded.
				List<string> tmp_list = new List<string>();
				foreach(BannerData tmp_data in in_bannerDataArray)
				{
					tmp_list.Add(tmp_data.path);
				}
				return Instance.StartCoroutine(Instance.routine_load_banner_texture(tmp_list.ToArray(), in_isForceReload));
			}

			public static Coroutine LoadTexture(List<BannerData> in_bannerDataList, bool in_isForceReload = false)
			{
				List<string> tmp_list = new List<string>();
				foreach(BannerData tmp_data in in_bannerDataList)
				{
					tmp_list.Add(tmp_data.path);
				}
				return Instance.StartCoroutine(Instance.routine_load_banner_texture(tmp_list.ToArray(), in_isForceReload));
			}

			public static Coroutine LoadTexture(BannerData in_bannerData, bool in_isForceReload = false)
			{
				// A single path goes through the same coroutine as a one-element array.
				return Instance.StartCoroutine(Instance.routine_load_banner_texture(new string[] { in_bannerData.path }, in_isForceReload));
			}

			public static Coroutine LoadTexture(string in_bannerTexturePath, bool in_isForceReload = false)
			{
				return Instance.StartCoroutine(Instance.routine_load_banner_texture(new string[] { in_bannerTexturePath }, in_isForceReload));
			}

			public static Coroutine LoadTexture(string[] in_bannerTexturePathArray, bool in_isForceReload = false)
			{
				return Instance.StartCoroutine(Instance.routine_load_banner_texture(in_bannerTexturePathArray, in_isForceReload));
			}

			public static Texture2D GetTexture(BannerData in_bannerData)
			{
				Texture2D tmp_texture = null;
				WebTextureLoader.TextureData tmp_textureData;
				// Returns null when the path has not been loaded; nothing is loaded here.
				if (WebTextureLoader.textureDictionary.TryGetValue(in_bannerData.path, out tmp_textureData))
				{
					tmp_texture = tmp_textureData.textrue;
				}
				return tmp_texture;
			}

			public static Texture2D GetTexture(string in_bannerTextureName)
			{
				Texture2D tmp_texture = null;
				WebTextureLoader.TextureData tmp_textureData;
				// Looks the name up as a path key in the same dictionary; an unloaded name gives
				// null.
				if (WebTextureLoader.textureDictionary.TryGetValue(in_bannerTextureName, out tmp_textureData))
				{
					tmp_texture = tmp_textureData.textrue;
				}
				return tmp_texture;
			}
		}

		//==========================================================================================================

		// ミッション関連
		public class Mission
		{
			// 陣中見舞いの賞品ポスター(壁に飾るアレの方)
			public class Poster
			{
				public static string coverRoot
				{
					get
					{
						// The trailing '/' lets coverFileName join the root and name directly, and
						// the same string serves as the directory for loading and unloading all
						// covers.
						return Instance.m_mission.m_poster.m_coverRoot + '/';
					}
				}

				public static void AssetBundleLoadReqAll()
				{
					// Requests the whole cover directory at once; AssetBundleLoadReq asks for a
					// single cover.
					AssetBundleManager.LoadStorageOrDownloadDirectory(coverRoot);
				}

				public static void AssetBundleLoadReq(int in_objIndex)
				{
					string tmp_filename = coverFileName(in_objIndex);
					AssetBundleManager.LoadStorageOrDownloadFile(tmp_filename);
				}

				public static string coverFileName(int in_objIndex)
				{
					// With a root of "Poster" and a name format of "cover_{0}", index 3 gives
					// "Poster/cover_3".
					return coverRoot + string.Format(Instance.m_mission.m_poster.m_coverNameFormat, in_objIndex);
				}

				public static void AssetBundleUnload()					//メモリが厳しい際は都度ポスターを開放
				{
					// Unloads the whole cover directory and runs AssetBundleManager.UnloadExec
					// within the same call.
					AssetBundleManager.UnloadDirectory(coverRoot);
					AssetBundleManager.UnloadExec();
				}
			}
		}

		//==========================================================================================================

		// ルーム関連
		public class Room
		{
			// ルームに配置する家具
			public class Item
			{
				public static void LoadRequest(int in_itemId)
				{
					// Load, unload and Instantiate all use the path from get_filename, so the
					// bundle requested here is the one instantiated below.
					AssetBundleManager.LoadStorageOrDownloadFile(get_filename(in_itemId));
				}

				public static void UnloadRequest(int in_itemId)
				{
					AssetBundleManager.UnloadFile(get_filename(in_itemId));
				}

				public static GameObject Instantiate(int in_itemId)
				{
					// ResourceLoader.Instantiate receives the item path built from
					// m_itemFileFormat.
					GameObject tmp_obj = ResourceLoader.Instantiate<GameObject>(get_filename(in_itemId));
					return tmp_obj;
				}

				static string get_filename(int in_itemId)
				{
					return string.Format(Instance.m_room.m_itemFileFormat, in_itemId);
				}
			}
		}

		//==========================================================================================================
	}
}
