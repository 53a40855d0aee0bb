// The asset server part of the stand-in: the catalogues and files under <base URL>contents/, in the
// format described at the top of src/Framework/AssetBundleDownload.cs. data/assets/catalogue.json
// names the assets (name, file, tag, category) of the fixed data and of the data revision; the
// files are data/assets/fixed/<file> and data/assets/data/<file>, and each catalogue entry gets the
// size and SHA-256 of its file. The revision's catalogue is served both at contents/ and at
// contents/<revision>/. The banners' pictures, data/assets/banner/<file>, are at contents/banner/<file>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Telrorex.ServerStandIn
{
	public class Assets
	{
		public const string ROOT = "contents/";
		private const string CATALOGUE = "AsblData.json";

		private class Entry
		{
			public string name;
			public string file;
			public string tag = "";
			public string category = "";
		}

		private class Catalogue
		{
			public string revision;
			public List<Entry> @fixed = new List<Entry>();
			public List<Entry> data = new List<Entry>();
		}

		/// <summary>The files by their path under contents/.</summary>
		private readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>();

		public Assets(string dir)
		{
			Catalogue catalogue = JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(Path.Combine(dir, "catalogue.json")), Json.Files);
			Add(catalogue.revision, catalogue.@fixed, Path.Combine(dir, "fixed"), "fixed/");
			Add(catalogue.revision, catalogue.data, Path.Combine(dir, "data"), "", catalogue.revision + "/");
			// The banners' pictures (banner_url is contents/banner/).
			foreach (string file in Directory.GetFiles(Path.Combine(dir, "banner")))
			{
				m_files["banner/" + Path.GetFileName(file)] = File.ReadAllBytes(file);
			}
		}

		private void Add(string revision, List<Entry> entries, string dir, params string[] folders)
		{
			List<object> list = new List<object>();
			foreach (Entry entry in entries)
			{
				byte[] bytes = File.ReadAllBytes(Path.Combine(dir, entry.file));
				list.Add(new Dictionary<string, object>
				{
					{ "name", entry.name },
					{ "file", entry.file },
					{ "size", bytes.Length },
					{ "hash", Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant() },
					{ "tag", entry.tag },
					{ "category", entry.category },
				});
				foreach (string folder in folders)
				{
					m_files[folder + entry.file] = bytes;
				}
			}
			byte[] json = Encoding.UTF8.GetBytes(Json.Write(new Dictionary<string, object> { { "revision", revision }, { "data", list } }));
			foreach (string folder in folders)
			{
				m_files[folder + CATALOGUE] = json;
			}
		}

		/// <summary>The file at the path under contents/, or null.</summary>
		public byte[] Get(string path)
		{
			byte[] bytes;
			return m_files.TryGetValue(path, out bytes) ? bytes : null;
		}
	}
}
