using System;
using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The prefabs of the home scene: its windows by Home.eUiPrefab, the start-up windows by
	/// Home.eStartup (and Home.eStartupUi for the pop-ups that have no start-up of their own), and
	/// the effects by Home.eEfcPrefab. The scene assigns them; a slot that it leaves empty is
	/// asked for by LoadReq (asset-bundle file "HomeUi_&lt;name&gt;", "HomeStartup_&lt;name&gt;" or
	/// "HomeEfc_&lt;name&gt;" under m_prefabRoot) and loaded by Initialize. Begin, Home and Tutorial
	/// open no start-up window, so their slots stay empty.
	/// </summary>
	public class HomeContainer : SingletonBase<HomeContainer>
	{
		private const string UI_FORMAT = "{0}/HomeUi_{1}.prefab";
		private const string STARTUP_FORMAT = "{0}/HomeStartup_{1}.prefab";
		private const string EFFECT_FORMAT = "{0}/HomeEfc_{1}.prefab";

		[SerializeField]
		private string m_prefabRoot = "Assets/Application/AssetBundleRes/Prefabs/Home";

		/// <summary>By Home.eUiPrefab.</summary>
		public GameObject[] m_uiPrefabs = new GameObject[0];

		/// <summary>By Home.eStartup, and by Home.eStartupUi past its end.</summary>
		public GameObject[] m_uiStartupPrefabs = new GameObject[0];

		/// <summary>By Home.eEfcPrefab.</summary>
		public GameObject[] m_efcPrefabs = new GameObject[0];

		// The files asked for by LoadReq, by slot (null where the scene gave the prefab).
		private string[] m_uiFiles;
		private string[] m_startupFiles;
		private string[] m_efcFiles;

		protected override void OnSingletonAwake()
		{
			m_uiPrefabs = sized(m_uiPrefabs, Enum.GetValues(typeof(Home.eUiPrefab)).Length);
			m_uiStartupPrefabs = sized(m_uiStartupPrefabs, Math.Max(Enum.GetValues(typeof(Home.eStartup)).Length, max_value(typeof(Home.eStartupUi)) + 1));
			m_efcPrefabs = sized(m_efcPrefabs, Enum.GetValues(typeof(Home.eEfcPrefab)).Length);
		}

		//==========================================
		//		Public Function
		//------------------------------------------

		/// <summary>Asks the asset-bundle manager for the prefabs that the scene did not give.</summary>
		public static void LoadReq()
		{
			HomeContainer self = Instance;
			self.m_uiFiles = self.request(self.m_uiPrefabs, UI_FORMAT, i => Enum.GetName(typeof(Home.eUiPrefab), i));
			self.m_startupFiles = self.request(self.m_uiStartupPrefabs, STARTUP_FORMAT, startup_name);
			self.m_efcFiles = self.request(self.m_efcPrefabs, EFFECT_FORMAT, i => Enum.GetName(typeof(Home.eEfcPrefab), i));
		}

		/// <summary>Loads what LoadReq asked for, once the asset-bundle manager has it.</summary>
		public static void Initialize()
		{
			HomeContainer self = Instance;
			load(self.m_uiPrefabs, self.m_uiFiles);
			load(self.m_uiStartupPrefabs, self.m_startupFiles);
			load(self.m_efcPrefabs, self.m_efcFiles);
		}

		public static GameObject GetUiPrefab(Home.eUiPrefab in_id)
		{
			return Instance.m_uiPrefabs[(int)in_id];
		}

		/// <summary>A copy of the prefab under the parent, released with the home scene's UI.</summary>
		public static GameObject CreateUi(GameObject in_prefab, Transform in_parent)
		{
			return UiManager.Instance.Instantiate(in_prefab, UiManager.TAG_HOME, in_parent);
		}

		/// <summary>The cracker (celebration) effect under the parent, on the layer of the window that shows it.</summary>
		public static GameObject CreateCracker(Transform in_parent, GameObject in_owner)
		{
			GameObject obj = CreateUi(GetUiPrefab(Home.eUiPrefab.Cracker), in_parent);
			if (obj != null && in_owner != null)
			{
				set_layer(obj.transform, in_owner.layer);
			}
			return obj;
		}

		/// <summary>The icon of the event's boost cast under the root.</summary>
		public static GameObject CreateBoostCastIcon(Transform in_root)
		{
			return CreateUi(GetUiPrefab(Home.eUiPrefab.BoostCastIcon), in_root);
		}

		/// <summary>An effect from the pool, placed under the parent.</summary>
		public static GameObject CreateEffectByPool(Home.eEfcPrefab in_id, Transform in_parent)
		{
			return PoolManager.PopInstance(Instance.m_efcPrefabs[(int)in_id], in_parent, PoolManager.ePOOL_TYPE.NGUI);
		}

		//==========================================
		//		Private Function
		//------------------------------------------

		private string[] request(GameObject[] in_prefabs, string in_format, Func<int, string> in_name)
		{
			string[] files = new string[in_prefabs.Length];
			for (int i = 0; i < in_prefabs.Length; ++i)
			{
				string name = in_name(i);
				if (in_prefabs[i] == null && name != null)
				{
					files[i] = string.Format(in_format, m_prefabRoot, name);
					AssetBundleManager.LoadStorageOrDownloadFile(files[i]);
				}
			}
			return files;
		}

		private static void load(GameObject[] io_prefabs, string[] in_files)
		{
			if (in_files == null)
			{
				return;
			}
			for (int i = 0; i < io_prefabs.Length && i < in_files.Length; ++i)
			{
				if (io_prefabs[i] == null && in_files[i] != null)
				{
					io_prefabs[i] = ResourceLoader.Load<GameObject>(in_files[i]);
				}
			}
		}

		/// <summary>The start-up window's name for the slot; null for the start-ups that open none.</summary>
		private static string startup_name(int in_index)
		{
			switch ((Home.eStartup)in_index)
			{
				case Home.eStartup.Begin:
				case Home.eStartup.Home:
				case Home.eStartup.Tutorial:
					return null;
			}
			// The pop-ups named by eStartupUi take that name; the rest are named after eStartup.
			string name = Enum.GetName(typeof(Home.eStartupUi), in_index);
			return name != null ? name : Enum.GetName(typeof(Home.eStartup), in_index);
		}

		private static GameObject[] sized(GameObject[] in_array, int in_length)
		{
			if (in_array != null && in_array.Length >= in_length)
			{
				return in_array;
			}
			GameObject[] array = new GameObject[in_length];
			if (in_array != null)
			{
				Array.Copy(in_array, array, in_array.Length);
			}
			return array;
		}

		private static int max_value(Type in_enum)
		{
			int max = 0;
			foreach (int value in Enum.GetValues(in_enum))
			{
				max = Math.Max(max, value);
			}
			return max;
		}

		private static void set_layer(Transform in_transform, int in_layer)
		{
			in_transform.gameObject.layer = in_layer;
			foreach (Transform child in in_transform)
			{
				set_layer(child, in_layer);
			}
		}
	}
}
