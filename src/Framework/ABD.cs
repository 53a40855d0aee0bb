using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// The asset bundle catalogue in force (the entries of the catalogue that AssetBundleData read last)
	/// and the store of downloaded files: Application.persistentDataPath/AssetBundle/, one folder per
	/// download tag ("data" for files without one), and there the local catalogue AsblData.json that
	/// records which revision (hash) of each asset is stored.
	/// </summary>
	public static class ABD
	{
		const string ROOT_FOLDER = "AssetBundle";
		const string UNTAGGED_FOLDER = "data";
		const string LOCAL_CATALOGUE = "AsblData.json";

		static readonly List<DownloadData> s_data = new List<DownloadData>();
		static readonly Dictionary<string, DownloadData> s_dictionary = new Dictionary<string, DownloadData>();

		// Asset name -> hash of the stored file, as the local catalogue holds it; read when first needed.
		static Dictionary<string, string> s_stored;
		static string s_storedRoot;

		/// <summary>The catalogue's entries, in its order.</summary>
		public static List<DownloadData> Data
		{
			get { return s_data; }
		}

		/// <summary>The catalogue's entries by asset name.</summary>
		public static Dictionary<string, DownloadData> DataDictionary
		{
			get { return s_dictionary; }
		}

		/// <summary>
		/// The folder under the asset URL that holds the current data revision's catalogue and files (the
		/// server's asset_bundle_ver); empty for the asset URL itself. The login request reports it.
		/// </summary>
		public static string serverDataDirectory = string.Empty;

		/// <summary>Which copy of quality-dependent assets this device uses: an index into QualityTags.</summary>
		public static int QualityMode = 0;

		/// <summary>The tag that quality-dependent asset names carry, by QualityMode (high, standard).</summary>
		public static readonly string[] QualityTags = { "hd", "sd" };

		/// <summary>Deletes every stored file and the local catalogue; the next download fetches all again.</summary>
		public static void DeleteDownloadData()
		{
			string root = RootFolder();
			if (Directory.Exists(root))
			{
				Directory.Delete(root, true);
			}
			s_stored = new Dictionary<string, string>();
			s_storedRoot = root;
			foreach (DownloadData data in s_data)
			{
				data.Forget();
			}
		}

		/// <summary>Puts a newly read catalogue in force (null: none).</summary>
		public static void SetData(List<DownloadData> in_data)
		{
			s_data.Clear();
			s_dictionary.Clear();
			if (in_data == null)
			{
				return;
			}
			foreach (DownloadData data in in_data)
			{
				s_data.Add(data);
				s_dictionary[data.name] = data;
			}
		}

		/// <summary>The entry named so, or null.</summary>
		public static DownloadData Find(string in_name)
		{
			DownloadData data;
			if (string.IsNullOrEmpty(in_name) || !s_dictionary.TryGetValue(in_name.Replace('\\', '/'), out data))
			{
				return null;
			}
			return data;
		}

		/// <summary>The folder where the files of a download tag are stored.</summary>
		public static string LocalFolder(string in_tag)
		{
			return Path.Combine(RootFolder(), string.IsNullOrEmpty(in_tag) ? UNTAGGED_FOLDER : in_tag);
		}

		/// <summary>The hash of the asset's stored file by the local catalogue, or null.</summary>
		public static string StoredHash(string in_name)
		{
			string hash;
			return storedTable().TryGetValue(in_name, out hash) ? hash : null;
		}

		/// <summary>Records a downloaded file in the local catalogue and writes the catalogue out.</summary>
		public static void SetStoredHash(string in_name, string in_hash)
		{
			Dictionary<string, string> table = storedTable();
			table[in_name] = in_hash;
			Dictionary<string, object> json = new Dictionary<string, object>();
			foreach (KeyValuePair<string, string> pair in table)
			{
				json[pair.Key] = pair.Value;
			}
			Directory.CreateDirectory(RootFolder());
			File.WriteAllText(Path.Combine(RootFolder(), LOCAL_CATALOGUE), MiniJSON.Json.Serialize(json));
		}

		static string RootFolder()
		{
			return Path.Combine(Application.persistentDataPath, ROOT_FOLDER);
		}

		// The local catalogue of the current data folder (read again when persistentDataPath changed).
		static Dictionary<string, string> storedTable()
		{
			string root = RootFolder();
			if (s_stored != null && s_storedRoot == root)
			{
				return s_stored;
			}
			s_stored = new Dictionary<string, string>();
			s_storedRoot = root;
			string path = Path.Combine(root, LOCAL_CATALOGUE);
			if (File.Exists(path))
			{
				Dictionary<string, object> json = MiniJSON.Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>;
				if (json != null)
				{
					foreach (KeyValuePair<string, object> pair in json)
					{
						s_stored[pair.Key] = pair.Value as string;
					}
				}
			}
			return s_stored;
		}
	}
}
