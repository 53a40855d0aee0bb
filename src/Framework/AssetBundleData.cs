using System;
using System.Collections.Generic;

namespace Framework
{
	/// <summary>
	/// Reads the asset bundle catalogue from the asset server and puts it in force as ABD.Data
	/// (the format is described at the top of AssetBundleDownload.cs). FIXED reads the catalogue of
	/// the fixed data, DOWNLOAD the one of the current data revision (ABD.serverDataDirectory), whose
	/// revision must be that folder's.
	/// </summary>
	public class AssetBundleData : SingletonBase<AssetBundleData>
	{
		public enum eMODE
		{
			/// <summary>The fixed data, read before the server has named the data revision.</summary>
			FIXED,
			/// <summary>The data of the revision the server named.</summary>
			DOWNLOAD,
		}

		/// <summary>The catalogue read is of another revision than the server named.</summary>
		public class VersionMismatchException : Exception
		{
			public VersionMismatchException(string in_expected, string in_actual)
				: base("Asset catalogue revision " + in_actual + " where " + in_expected + " was named")
			{
			}
		}

		/// <summary>The catalogue's file name in its folder.</summary>
		public const string CATALOGUE_FILE = "AsblData.json";

		/// <summary>The folder under the asset URL that holds the fixed data.</summary>
		public const string FIXED_FOLDER = "fixed";

		private HTTP.Request m_request;
		private string m_folderUrl;
		private eMODE m_mode;
		private Action m_onComplete;
		private Action<Exception> m_onError;
		private Exception m_startError;

		/// <summary>Drops the catalogue in force and any reading still going.</summary>
		public void Clear()
		{
			if (m_request != null)
			{
				m_request.Abort();
				m_request = null;
			}
			m_startError = null;
			m_onComplete = null;
			m_onError = null;
			ABD.SetData(null);
		}

		/// <summary>Starts reading the catalogue of the mode; one of the callbacks follows in a later frame.</summary>
		public void StartSequence(Action in_onComplete, Action<Exception> in_onError, eMODE in_mode)
		{
			m_onComplete = in_onComplete;
			m_onError = in_onError;
			m_mode = in_mode;
			m_startError = null;
			try
			{
				m_folderUrl = NetworkContext.assetURL + folder(in_mode);
				m_request = new HTTP.Request("GET", m_folderUrl + CATALOGUE_FILE);
				m_request.timeout = NetworkContext.timeoutSec;
				m_request.Send();
			}
			catch (Exception e)
			{
				// Told in the next frame, as any other outcome: the caller sets up its waiting after this call.
				m_request = null;
				m_startError = e;
			}
		}

		void Update()
		{
			if (m_startError != null)
			{
				Exception error = m_startError;
				m_startError = null;
				finish(error);
				return;
			}
			if (m_request == null || !m_request.isDone)
			{
				return;
			}
			HTTP.Request request = m_request;
			m_request = null;
			if (request.exception != null || request.response.status != 200)
			{
				finish(AssetBundleDownloadException.FromRequest(request.uri.ToString(), request));
				return;
			}
			Exception parseError = null;
			try
			{
				ABD.SetData(parse(System.Text.Encoding.UTF8.GetString(request.response.Bytes)));
			}
			catch (Exception e)
			{
				parseError = e;
			}
			finish(parseError);
		}

		void finish(Exception in_error)
		{
			Action onComplete = m_onComplete;
			Action<Exception> onError = m_onError;
			m_onComplete = null;
			m_onError = null;
			if (in_error == null)
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}
			else if (onError != null)
			{
				onError(in_error);
			}
		}

		static string folder(eMODE in_mode)
		{
			if (in_mode == eMODE.FIXED)
			{
				return FIXED_FOLDER + "/";
			}
			return string.IsNullOrEmpty(ABD.serverDataDirectory) ? string.Empty : ABD.serverDataDirectory.TrimEnd('/') + "/";
		}

		List<DownloadData> parse(string in_text)
		{
			Dictionary<string, object> json = MiniJSON.Json.Deserialize(in_text) as Dictionary<string, object>;
			List<object> entries = json == null ? null : json.ContainsKey("data") ? json["data"] as List<object> : null;
			if (entries == null)
			{
				throw new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.READ, "Not an asset catalogue: " + m_folderUrl + CATALOGUE_FILE);
			}
			if (m_mode == eMODE.DOWNLOAD && !string.IsNullOrEmpty(ABD.serverDataDirectory))
			{
				string revision = json.ContainsKey("revision") ? Convert.ToString(json["revision"]) : null;
				if (revision != ABD.serverDataDirectory.TrimEnd('/'))
				{
					throw new VersionMismatchException(ABD.serverDataDirectory, revision);
				}
			}
			List<DownloadData> list = new List<DownloadData>();
			foreach (object item in entries)
			{
				Dictionary<string, object> entry = item as Dictionary<string, object>;
				if (entry == null || !(entry.ContainsKey("name") && entry.ContainsKey("file") && entry.ContainsKey("size") && entry.ContainsKey("hash")))
				{
					throw new AssetBundleDownloadException(AssetBundleDownloadException.ERRORCODE.READ, "Catalogue entry without name, file, size or hash: " + m_folderUrl + CATALOGUE_FILE);
				}
				list.Add(new DownloadData
				{
					name = text(entry, "name"),
					file = text(entry, "file"),
					size = Convert.ToInt64(entry["size"]),
					hash = text(entry, "hash").ToLowerInvariant(),
					tag = text(entry, "tag"),
					category = text(entry, "category"),
					baseUrl = m_folderUrl,
				});
			}
			return list;
		}

		static string text(Dictionary<string, object> in_entry, string in_key)
		{
			object value;
			return in_entry.TryGetValue(in_key, out value) && value != null ? Convert.ToString(value) : string.Empty;
		}
	}
}
