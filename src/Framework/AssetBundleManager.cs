using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Loads asset bundles by asset, folder or category: LoadStorageOrDownload* queue the request (and
	/// queue the download of the entries not stored yet), LoadStorageOrDownloadExec/Start download
	/// what is missing, then load what was requested, in the order asked; Unload* and UnloadExec let
	/// loaded assets go (counted: an asset stays while any request holds it). A download error opens
	/// the network error dialog, and the download goes on when it closes. It keeps its object across
	/// scenes and puts the data, download, load and background download parts on it; when none is
	/// in the scene the first request makes one.
	/// </summary>
	public class AssetBundleManager : SingletonBase<AssetBundleManager>
	{
		/// <summary>Told when a download (not a background one) has fetched all its files.</summary>
		public static Action DownloadCompleteDelegate;

		/// <summary>Told when the bundles of a load are loaded.</summary>
		public static Action LoadCompleteDelegate;

		/// <summary>Told when a download starts again after an error.</summary>
		public static Action RetryDelegate;

		/// <summary>Told when a download failed.</summary>
		public static Action ErrorDelegate;

		/// <summary>Waits (as a yield instruction) until the requested bundles are downloaded and loaded.</summary>
		public class WaitForLoadingCombined : CustomYieldInstruction
		{
			internal bool m_done;
			internal Exception m_error;
			internal Action<Exception> m_onError;
			internal bool m_indicator;

			public bool isDone
			{
				get { return m_done; }
			}

			/// <summary>The download error that ended it (only when the caller took errors itself), or null.</summary>
			public Exception error
			{
				get { return m_error; }
			}

			public override bool keepWaiting
			{
				get { return !m_done; }
			}
		}

		enum eKind
		{
			File,
			Directory,
			Category,
		}

		struct Request
		{
			public eKind kind;
			public string key;
		}

		private readonly List<Request> m_requests = new List<Request>();
		private readonly List<Request> m_unloads = new List<Request>();
		// Loaded asset -> the requests that hold it.
		private readonly Dictionary<string, int> m_loaded = new Dictionary<string, int>();
		private readonly Queue<WaitForLoadingCombined> m_waiters = new Queue<WaitForLoadingCombined>();
		private bool m_processing;

		protected override void OnSingletonAwake()
		{
			DontDestroyOnLoad(gameObject);
			if (!SingletonBase<AssetBundleData>.Exists)
			{
				gameObject.AddComponent<AssetBundleData>();
			}
			if (!SingletonBase<AssetBundleDownload>.Exists)
			{
				gameObject.AddComponent<AssetBundleDownload>();
			}
			if (!SingletonBase<AssetBundleLoad>.Exists)
			{
				gameObject.AddComponent<AssetBundleLoad>();
			}
			if (!SingletonBase<AssetBundleBackgroundDL>.Exists)
			{
				gameObject.AddComponent<AssetBundleBackgroundDL>();
			}
		}

		protected override void OnSingletonDestroy()
		{
			DownloadCompleteDelegate = null;
			LoadCompleteDelegate = null;
			RetryDelegate = null;
			ErrorDelegate = null;
		}

		static AssetBundleManager manager
		{
			get
			{
				if (!Exists)
				{
					new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
				}
				return Instance;
			}
		}

		public static void LoadStorageOrDownloadFile(string in_path)
		{
			manager.request(eKind.File, in_path);
		}

		public static void LoadStorageOrDownloadDirectory(string in_path)
		{
			manager.request(eKind.Directory, in_path);
		}

		public static void LoadStorageOrDownloadCategory(string in_category)
		{
			manager.request(eKind.Category, in_category);
		}

		/// <summary>
		/// Downloads and loads what was requested; in_onComplete follows. in_onError: download errors go to it
		/// (and end the load) instead of to the error dialog. exec: the loading indicator shows while
		/// files download.
		/// </summary>
		public static IEnumerator LoadStorageOrDownloadExec(Action in_onComplete = null, Action<Exception> in_onError = null, bool exec = false)
		{
			WaitForLoadingCombined wait = manager.start(in_onError, exec);
			// The engine loads asynchronously: a load ends in a later frame, also when all it names is loaded already.
			do
			{
				yield return null;
			}
			while (!wait.isDone);
			if (wait.error != null)
			{
				in_onError(wait.error);
			}
			else if (in_onComplete != null)
			{
				in_onComplete();
			}
		}

		/// <summary>Starts downloading and loading what was requested.</summary>
		public static WaitForLoadingCombined LoadStorageOrDownloadStart()
		{
			return manager.start(null, false);
		}

		public static void UnloadFile(string in_path)
		{
			unload(eKind.File, in_path);
		}

		public static void UnloadDirectory(string in_path)
		{
			unload(eKind.Directory, in_path);
		}

		public static void UnloadCategory(string in_category)
		{
			unload(eKind.Category, in_category);
		}

		/// <summary>Lets go the assets that the Unload* calls since the last UnloadExec named.</summary>
		public static void UnloadExec()
		{
			if (!Exists)
			{
				return;
			}
			AssetBundleManager self = Instance;
			foreach (Request request in self.m_unloads)
			{
				foreach (string name in new List<string>(self.m_loaded.Keys))
				{
					if (!self.matches(request, name))
					{
						continue;
					}
					self.m_loaded[name]--;
					if (self.m_loaded[name] <= 0)
					{
						self.m_loaded.Remove(name);
					}
				}
			}
			self.m_unloads.Clear();
		}

		/// <summary>Loads the bundles of a scene, the catalogue category named after it, with what was requested before.</summary>
		public virtual WaitForLoadingCombined Load(string scene, Dictionary<string, object> args)
		{
			request(eKind.Category, scene);
			return start(null, false);
		}

		/// <summary>Called when play begins in a scene other than the first; nothing to do here.</summary>
		public virtual void OnPlayFromScene()
		{
		}

		static void unload(eKind in_kind, string in_key)
		{
			if (Exists && !string.IsNullOrEmpty(in_key))
			{
				Instance.m_unloads.Add(new Request { kind = in_kind, key = in_key.Replace('\\', '/') });
			}
		}

		void request(eKind in_kind, string in_key)
		{
			if (string.IsNullOrEmpty(in_key))
			{
				return;
			}
			Request request = new Request { kind = in_kind, key = in_key.Replace('\\', '/') };
			m_requests.Add(request);
			// Queued for download at once, so a download that starts before the load fetches it too.
			foreach (DownloadData data in resolve(request, false))
			{
				SingletonBase<AssetBundleDownload>.Instance.AddDownloadData(data);
			}
		}

		WaitForLoadingCombined start(Action<Exception> in_onError, bool in_indicator)
		{
			WaitForLoadingCombined wait = new WaitForLoadingCombined { m_onError = in_onError, m_indicator = in_indicator };
			m_waiters.Enqueue(wait);
			if (!m_processing)
			{
				m_processing = true;
				StartCoroutine(process());
			}
			return wait;
		}

		IEnumerator process()
		{
			while (m_waiters.Count > 0)
			{
				WaitForLoadingCombined wait = m_waiters.Peek();
				yield return run(wait);
				m_waiters.Dequeue();
				wait.m_done = true;
			}
			m_processing = false;
		}

		// Downloads what the requests so far need, then loads it.
		IEnumerator run(WaitForLoadingCombined in_wait)
		{
			List<DownloadData> entries = new List<DownloadData>();
			foreach (Request request in m_requests)
			{
				entries.AddRange(resolve(request, true));
			}
			m_requests.Clear();

			// A bundle whose stored file proves missing when it loads is downloaded once more.
			for (int attempt = 0; attempt < 2; attempt++)
			{
				AssetBundleDownload download = SingletonBase<AssetBundleDownload>.Instance;
				bool needDownload = false;
				foreach (DownloadData data in entries)
				{
					if (!m_loaded.ContainsKey(data.name) && !data.isStored)
					{
						download.AddDownloadData(data);
						needDownload = true;
					}
				}
				if (needDownload)
				{
					bool downloaded = false;
					Exception error = null;
					download.DownloadStart((e) => { error = e; downloaded = true; }, in_wait.m_onError == null, in_wait.m_indicator, false);
					while (!downloaded)
					{
						yield return null;
					}
					if (error != null)
					{
						in_wait.m_error = error;
						yield break;
					}
				}

				List<DownloadData> toLoad = new List<DownloadData>();
				foreach (DownloadData data in entries)
				{
					if (!m_loaded.ContainsKey(data.name) && !toLoad.Contains(data))
					{
						toLoad.Add(data);
					}
				}
				if (toLoad.Count == 0)
				{
					break;
				}
				bool loadDone = false;
				List<DownloadData> failed = null;
				SingletonBase<AssetBundleLoad>.Instance.LoadStart(toLoad, (loaded, notLoaded) =>
				{
					foreach (DownloadData data in loaded)
					{
						m_loaded[data.name] = 0;
					}
					failed = notLoaded;
					loadDone = true;
				});
				while (!loadDone)
				{
					yield return null;
				}
				if (LoadCompleteDelegate != null)
				{
					LoadCompleteDelegate();
				}
				if (failed.Count == 0)
				{
					break;
				}
				foreach (DownloadData data in failed)
				{
					UnityEngine.Debug.LogError("AssetBundleManager: the stored file of " + data.name + " is missing or not whole: " + data.localPath);
				}
			}

			foreach (DownloadData data in entries)
			{
				if (m_loaded.ContainsKey(data.name))
				{
					m_loaded[data.name]++;
				}
			}
		}

		// The catalogue entries a request names (in_warn: say so when it names none).
		List<DownloadData> resolve(Request in_request, bool in_warn)
		{
			List<DownloadData> list = new List<DownloadData>();
			if (in_request.kind == eKind.File)
			{
				DownloadData data = ABD.Find(in_request.key);
				if (data != null)
				{
					list.Add(data);
				}
			}
			else
			{
				foreach (DownloadData data in ABD.Data)
				{
					if (matches(in_request, data))
					{
						list.Add(data);
					}
				}
			}
			if (in_warn && list.Count == 0 && ABD.Data.Count > 0)
			{
				UnityEngine.Debug.LogWarning("AssetBundleManager: the asset catalogue has no " + in_request.kind + " " + in_request.key);
			}
			return list;
		}

		bool matches(Request in_request, string in_name)
		{
			DownloadData data = ABD.Find(in_name);
			if (data != null)
			{
				return matches(in_request, data);
			}
			return in_request.kind == eKind.File ? in_name == in_request.key : in_request.kind == eKind.Directory && inDirectory(in_name, in_request.key);
		}

		static bool matches(Request in_request, DownloadData in_data)
		{
			switch (in_request.kind)
			{
				case eKind.File:
					return in_data.name == in_request.key;
				case eKind.Directory:
					return inDirectory(in_data.name, in_request.key);
				default:
					return in_data.category == in_request.key;
			}
		}

		static bool inDirectory(string in_name, string in_directory)
		{
			return in_name.StartsWith(in_directory.TrimEnd('/') + "/", StringComparison.Ordinal);
		}
	}
}
