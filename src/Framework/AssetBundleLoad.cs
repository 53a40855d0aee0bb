using System;
using System.Collections.Generic;
using System.IO;

namespace Framework
{
	/// <summary>
	/// Loads stored bundles, one a frame: a bundle loads when its stored file is there, whole. The
	/// engine data in it is not read; its asset is the blank placeholder named after it that
	/// ResourceLoader gives. TotalCount and GetCurrentCount count the bundles of the current load,
	/// which the progress window shows.
	/// </summary>
	public class AssetBundleLoad : SingletonBase<AssetBundleLoad>
	{
		private readonly List<DownloadData> m_queue = new List<DownloadData>();
		private readonly List<DownloadData> m_failed = new List<DownloadData>();
		private Action<List<DownloadData>, List<DownloadData>> m_onDone;
		private readonly List<DownloadData> m_loaded = new List<DownloadData>();
		private int m_doneCount;

		/// <summary>The bundles of the current load: those done and those still to come.</summary>
		public int TotalCount
		{
			get { return m_doneCount + m_queue.Count; }
		}

		/// <summary>The bundles of the current load that are done.</summary>
		public int GetCurrentCount()
		{
			return m_doneCount;
		}

		/// <summary>The part of the bundle being loaded that is done: a bundle loads within its frame, so 0.</summary>
		public float GetProgress()
		{
			return 0f;
		}

		/// <summary>
		/// Loads the bundles; in_onDone follows with those loaded and those whose stored file was missing or
		/// not whole.
		/// </summary>
		public void LoadStart(List<DownloadData> in_data, Action<List<DownloadData>, List<DownloadData>> in_onDone)
		{
			m_queue.Clear();
			m_queue.AddRange(in_data);
			m_failed.Clear();
			m_loaded.Clear();
			m_doneCount = 0;
			m_onDone = in_onDone;
		}

		void Update()
		{
			if (m_onDone == null)
			{
				return;
			}
			if (m_queue.Count > 0)
			{
				DownloadData data = m_queue[0];
				m_queue.RemoveAt(0);
				FileInfo info = new FileInfo(data.localPath);
				if (info.Exists && info.Length == data.size)
				{
					m_loaded.Add(data);
				}
				else
				{
					data.SetStored(false);
					m_failed.Add(data);
				}
				m_doneCount++;
				return;
			}
			Action<List<DownloadData>, List<DownloadData>> onDone = m_onDone;
			m_onDone = null;
			onDone(new List<DownloadData>(m_loaded), new List<DownloadData>(m_failed));
		}
	}
}
