// The asset server's catalogue and files, as AssetBundleData and this class read them.
//
// Catalogue: GET <asset URL><folder>AsblData.json, where <asset URL> is NetworkContext.assetURL (ending in
// '/') and <folder> is "fixed/" for AssetBundleData.eMODE.FIXED, and for eMODE.DOWNLOAD
// ABD.serverDataDirectory + "/" (the server's asset_bundle_ver), or nothing when that is empty.
// A UTF-8 JSON object:
//   {
//     "revision": "1",            DOWNLOAD: must equal ABD.serverDataDirectory when that is set, or the
//                                 reading fails with AssetBundleData.VersionMismatchException
//     "data": [                   the entries, one asset each
//       { "name": "Assets/Application/AssetBundleRes/Prefabs/Home/Gacha/HomeGachaStage.prefab",
//                                 the asset's project path ('/'), as the game names it to load it
//         "file": "prefabs/homegachastage.bundle",
//                                 the file, relative to the catalogue's folder
//         "size": 1234,           the file's length in bytes
//         "hash": "9f86d0...",    lower-case hex SHA-256 of the file's bytes (its revision)
//         "tag": "first_data",    "fixed" / "first_data" (DownloadMain fetches the whole tag) or ""
//         "category": "chara_def" "chara_def", a font category (LocalizeFontHelper.fontCats) or "" }
//     ]
//   }
// Files: GET <asset URL><folder><file>; any bytes (the engine data is not read: loading a bundle gives blank
// placeholder objects named after its asset). A status other than 200 fails the download (READ), as do a
// body of another length (READ) or another hash (REVISION), no answer within NetworkContext.timeoutSec
// (TIMEOUT) or no connection (NETWORK).
// Stored: Application.persistentDataPath/AssetBundle/<tag or "data">/<file>, and the local catalogue
// AssetBundle/AsblData.json ({ "<name>": "<hash>" }); a stored file of the catalogue's hash and size is not
// fetched again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Framework
{
	/// <summary>
	/// Downloads the catalogue entries queued by tag, category or asset that are not stored, one file
	/// at a time, into the store (see above). A run ends with one call of each callback given to
	/// DownloadStart (null: all stored). TotalCount and GetCurrentCount count the files of the run
	/// (they restart when a run starts again after an error), which the progress window shows.
	/// </summary>
	public class AssetBundleDownload : SingletonBase<AssetBundleDownload>
	{
		private readonly List<DownloadData> m_queue = new List<DownloadData>();
		private readonly List<Action<Exception>> m_callbacks = new List<Action<Exception>>();
		private int m_doneCount;
		private bool m_running;
		private bool m_waitingDialog;
		private bool m_lastFailed;
		private bool m_errorDialog;
		private bool m_indicator;
		private bool m_quiet;
		private HTTP.Request m_request;

		/// <summary>Whether queued files wait to be downloaded.</summary>
		public bool IsDownloadData
		{
			get { return m_queue.Count > 0; }
		}

		/// <summary>Whether a run is going.</summary>
		public bool isRunning
		{
			get { return m_running; }
		}

		/// <summary>The files of the run: those done and those still to come.</summary>
		public int TotalCount
		{
			get { return m_doneCount + m_queue.Count; }
		}

		/// <summary>The files of the run that are done.</summary>
		public int GetCurrentCount()
		{
			return m_doneCount;
		}

		/// <summary>
		/// The part of the file in flight that has come: a request hands over its body whole, so this is
		/// 0 until the file is in and counted.
		/// </summary>
		public float GetProgress()
		{
			return 0f;
		}

		/// <summary>Queues the entries of a download tag that are not stored; their folder is made now.</summary>
		public void AddDownloadTag(string in_tag)
		{
			if (string.IsNullOrEmpty(in_tag))
			{
				return;
			}
			Directory.CreateDirectory(ABD.LocalFolder(in_tag));
			foreach (DownloadData data in ABD.Data)
			{
				if (data.tag == in_tag)
				{
					AddDownloadData(data);
				}
			}
		}

		/// <summary>Queues the entries of a category that are not stored (null or empty: none).</summary>
		public void AddDownloadCategory(string in_category)
		{
			if (string.IsNullOrEmpty(in_category))
			{
				return;
			}
			foreach (DownloadData data in ABD.Data)
			{
				if (data.category == in_category)
				{
					AddDownloadData(data);
				}
			}
		}

		/// <summary>Queues one entry unless it is stored or queued.</summary>
		public void AddDownloadData(DownloadData in_data)
		{
			if (in_data != null && !in_data.isStored && !m_queue.Contains(in_data))
			{
				m_queue.Add(in_data);
			}
		}

		/// <summary>
		/// Downloads the queued files; in_callback follows with null, or with the error that ended the run
		/// (the files not done stay queued). in_errorDialog: an error opens the network error dialog
		/// instead, and the run goes on when it closes. in_indicator: the loading indicator shows while the
		/// run goes. in_quiet: the progress delegates of AssetBundleManager are not told (a background
		/// download). A start while a run is going joins it.
		/// </summary>
		public void DownloadStart(Action<Exception> in_callback, bool in_errorDialog = false, bool in_indicator = false, bool in_quiet = false)
		{
			if (in_callback != null)
			{
				m_callbacks.Add(in_callback);
			}
			if (m_running)
			{
				if (m_quiet && !in_quiet)
				{
					// A shown download counts its files from here.
					m_doneCount = 0;
				}
				m_quiet &= in_quiet;
				m_errorDialog |= in_errorDialog;
				if (in_indicator && !m_indicator)
				{
					m_indicator = true;
					SystemFunction.ShowIndicator(true);
				}
				return;
			}
			m_running = true;
			m_doneCount = 0;
			m_errorDialog = in_errorDialog;
			m_indicator = in_indicator;
			m_quiet = in_quiet;
			if (m_indicator)
			{
				SystemFunction.ShowIndicator(true);
			}
			if (m_lastFailed && !m_quiet)
			{
				m_lastFailed = false;
				raise(AssetBundleManager.RetryDelegate);
			}
		}

		void Update()
		{
			if (!m_running || m_waitingDialog)
			{
				return;
			}
			if (m_request == null)
			{
				while (m_queue.Count > 0 && m_queue[0].isStored)
				{
					m_queue.RemoveAt(0);
				}
				if (m_queue.Count == 0)
				{
					end(null);
					return;
				}
				try
				{
					m_request = new HTTP.Request("GET", m_queue[0].url);
					m_request.timeout = NetworkContext.timeoutSec;
					m_request.Send();
				}
				catch (Exception e)
				{
					m_request = null;
					fail(new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.NETWORK, "Request failed: " + m_queue[0].url, e));
				}
				return;
			}
			if (!m_request.isDone)
			{
				return;
			}
			HTTP.Request request = m_request;
			m_request = null;
			Exception error = store(m_queue[0], request);
			if (error != null)
			{
				fail(error);
				return;
			}
			m_queue.RemoveAt(0);
			m_doneCount++;
		}

		// Checks the answer and stores the file; the error, or null.
		static Exception store(DownloadData in_data, HTTP.Request in_request)
		{
			if (in_request.exception != null || in_request.response.status != 200)
			{
				return AssetBundleDownloadException.FromRequest(in_data.url, in_request);
			}
			byte[] bytes = in_request.response.Bytes ?? new byte[0];
			if (bytes.LongLength != in_data.size)
			{
				return new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.READ, string.Format("{0}: {1} bytes where the catalogue names {2}", in_data.url, bytes.LongLength, in_data.size));
			}
			string hash = Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant();
			if (hash != in_data.hash)
			{
				return new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.REVISION, string.Format("{0}: hash {1} where the catalogue names {2}", in_data.url, hash, in_data.hash));
			}
			try
			{
				string path = in_data.localPath;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, bytes);
				ABD.SetStoredHash(in_data.name, in_data.hash);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.FILEIO, "Cannot store " + in_data.localPath, e);
			}
			in_data.SetStored(true);
			return null;
		}

		void fail(Exception in_error)
		{
			if (!m_quiet)
			{
				raise(AssetBundleManager.ErrorDelegate);
			}
			if (!m_errorDialog)
			{
				end(in_error);
				return;
			}
			m_waitingDialog = true;
			if (m_indicator)
			{
				SystemFunction.ShowIndicator(false);
			}
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, in_error, () =>
			{
				m_waitingDialog = false;
				m_doneCount = 0;
				if (m_indicator)
				{
					SystemFunction.ShowIndicator(true);
				}
				if (!m_quiet)
				{
					raise(AssetBundleManager.RetryDelegate);
				}
			});
		}

		void end(Exception in_error)
		{
			m_running = false;
			if (m_indicator)
			{
				m_indicator = false;
				SystemFunction.ShowIndicator(false);
			}
			if (in_error != null && m_quiet)
			{
				// A background download that failed leaves nothing queued; it picks its files again later.
				m_queue.Clear();
			}
			m_lastFailed = in_error != null && !m_quiet;
			if (in_error == null && !m_quiet)
			{
				raise(AssetBundleManager.DownloadCompleteDelegate);
			}
			List<Action<Exception>> callbacks = new List<Action<Exception>>(m_callbacks);
			m_callbacks.Clear();
			foreach (Action<Exception> callback in callbacks)
			{
				callback(in_error);
			}
		}

		static void raise(Action in_delegate)
		{
			if (in_delegate != null)
			{
				in_delegate();
			}
		}
	}
}
