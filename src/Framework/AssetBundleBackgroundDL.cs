using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Downloads the catalogue's files that are not stored yet, one at a time, while nothing else
	/// downloads and nothing holds it back: the application (held back from the start until
	/// ResumeByApplication) and each category of screen (e.g. home while it is touched, the gacha) can
	/// suspend it. A file in flight finishes; after an error it waits RETRY_WAIT seconds.
	/// </summary>
	public class AssetBundleBackgroundDL : SingletonBase<AssetBundleBackgroundDL>
	{
		public enum eCategory
		{
			Generic00,
			Generic01,
		}

		const float RETRY_WAIT = 30.0f;

		static readonly HashSet<eCategory> s_suspended = new HashSet<eCategory>();
		static bool s_suspendedByApplication = true;

		private bool m_running;
		private float m_retryTime;

		public static void Suspend(eCategory in_category)
		{
			s_suspended.Add(in_category);
		}

		public static void Resume(eCategory in_category)
		{
			s_suspended.Remove(in_category);
		}

		public static void SuspendByApplication()
		{
			s_suspendedByApplication = true;
		}

		public static void ResumeByApplication()
		{
			s_suspendedByApplication = false;
		}

		void Update()
		{
			if (m_running || s_suspendedByApplication || s_suspended.Count > 0 || Time.realtimeSinceStartup < m_retryTime)
			{
				return;
			}
			AssetBundleDownload download = SingletonBase<AssetBundleDownload>.Instance;
			if (download == null || download.isRunning || download.IsDownloadData)
			{
				return;
			}
			foreach (DownloadData data in ABD.Data)
			{
				if (!data.isStored)
				{
					download.AddDownloadData(data);
					m_running = true;
					download.DownloadStart((e) =>
					{
						m_running = false;
						if (e != null)
						{
							m_retryTime = Time.realtimeSinceStartup + RETRY_WAIT;
						}
					}, false, false, true);
					return;
				}
			}
		}
	}
}
