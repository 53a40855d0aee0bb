using System.IO;

namespace Framework
{
	/// <summary>
	/// One entry of the asset bundle catalogue (ABD.Data): an asset named by its project path, the
	/// bundle file that holds it on the asset server, its size and hash, and the download tag and
	/// category it belongs to. CheckState looks whether this exact file is already stored under
	/// Application.persistentDataPath.
	/// </summary>
	public class DownloadData
	{
		/// <summary>The asset's project path, the key of ABD.DataDictionary.</summary>
		public string name;

		/// <summary>The bundle file, relative to the folder of the catalogue that names it.</summary>
		public string file;

		/// <summary>The file's size in bytes.</summary>
		public long size;

		/// <summary>The lower-case hex SHA-256 of the file: the revision of it that the catalogue names.</summary>
		public string hash;

		/// <summary>The download tag ("fixed", "first_data") or empty; the stored file sits in a folder of that name.</summary>
		public string tag;

		/// <summary>The category ("chara_def", a font category) or empty.</summary>
		public string category;

		/// <summary>Where the file came from: the URL of the catalogue's folder.</summary>
		public string baseUrl;

		private bool m_checked;
		private bool m_stored;

		/// <summary>Whether this revision of the file is stored; looked up once, then kept until CheckState runs again.</summary>
		public bool isStored
		{
			get
			{
				if (!m_checked)
				{
					CheckState();
				}
				return m_stored;
			}
		}

		/// <summary>The stored file's path under Application.persistentDataPath.</summary>
		public string localPath
		{
			get { return Path.Combine(ABD.LocalFolder(tag), file.Replace('\\', '/')); }
		}

		/// <summary>The file's address on the asset server.</summary>
		public string url
		{
			get { return baseUrl + file.Replace('\\', '/'); }
		}

		/// <summary>
		/// Looks again whether the file is stored: the local catalogue names this hash for the asset and
		/// the file is there at its full size.
		/// </summary>
		public void CheckState()
		{
			m_checked = true;
			FileInfo info = new FileInfo(localPath);
			m_stored = ABD.StoredHash(name) == hash && info.Exists && info.Length == size;
		}

		/// <summary>After a download: the file is stored.</summary>
		public void SetStored(bool in_stored)
		{
			m_checked = true;
			m_stored = in_stored;
		}

		/// <summary>After the stored files were deleted: look again at the next isStored.</summary>
		public void Forget()
		{
			m_checked = false;
		}
	}
}
