using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of the master data manager. A game registers its tables (InsertMasterData: a key, the
	/// table's data name and the response class it is read into) and downloads them in
	/// MasterDataDownLoad, handing each received entry to setMasterDataEnctyption.
	///
	/// LoadMasterData asks the server for the tables, telling it the version of the tables stored
	/// under the documents path ("" when none, or when the stored set is incomplete). The server
	/// answers with an entry named "master_version" holding its version, and with every table when
	/// that version differs from the client's. A new version drops the stored tables and stores
	/// the received ones (one file "&lt;data name&gt;.data" each, encrypted through EncryptionTool, and
	/// "master_version.data"); the same version keeps the stored ones. Each table is then read
	/// into its response class by the parser ParseClass_&lt;Response&gt; that the response class's
	/// assembly holds, and IsValid turns true once every registered table is read.
	/// </summary>
	public abstract class MasterDataManager : SingletonBase<MasterDataManager>
	{
		/// <summary>Name of the entry (and of the stored file) that holds the master data version.</summary>
		public const string VERSION_NAME = "master_version";

		private const string FILE_EXTENSION = ".data";
		private const string PARSER_PREFIX = "ParseClass_";

		private class Table
		{
			public string key;
			public string dataName;
			public Type responseType;
			public ServerWebResponse response;
		}

		private readonly Dictionary<string, Table> m_tables = new Dictionary<string, Table>();

		// The entries of the download under way, by name.
		private readonly Dictionary<string, string> m_received = new Dictionary<string, string>();

		private bool m_isLoading = false;

		//==========================================
		//		Public Function
		//------------------------------------------

		/// <summary>True once every registered table has been read.</summary>
		public bool IsValid()
		{
			if (m_tables.Count == 0)
			{
				return false;
			}
			foreach (Table table in m_tables.Values)
			{
				if (table.response == null)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Starts loading the tables; a load already under way goes on instead.</summary>
		public void LoadMasterData()
		{
			if (m_isLoading)
			{
				return;
			}
			m_isLoading = true;
			StartCoroutine(load_master_data());
		}

		/// <summary>The table registered under the key, or null when it is not read (or not registered).</summary>
		public ServerWebResponse GetWebResponse(string in_key)
		{
			Table table;
			return m_tables.TryGetValue(in_key, out table) ? table.response : null;
		}

		//==========================================
		//		Protected Function
		//------------------------------------------

		/// <summary>
		/// Registers a table: the key it is looked up by, the name the server and the stored file
		/// give it, and the full name of the response class it is read into.
		/// </summary>
		protected void InsertMasterData(string in_key, string in_dataName, string in_responseTypeName)
		{
			Type type = Type.GetType(in_responseTypeName);
			if (type == null || !typeof(ServerWebResponse).IsAssignableFrom(type))
			{
				UnityEngine.Debug.LogError("MasterDataManager: no response class " + in_responseTypeName + " for " + in_key);
				return;
			}
			m_tables[in_key] = new Table { key = in_key, dataName = in_dataName, responseType = type };
		}

		/// <summary>The folder that the tables are stored in.</summary>
		protected string GetDocumentsPath()
		{
			return Application.persistentDataPath;
		}

		/// <summary>Sends the request for the tables (the client's version in mVer) and hands what it receives to setMasterDataEnctyption.</summary>
		protected abstract IEnumerator MasterDataDownLoad(string mVer);

		/// <summary>Starts a new download: what an earlier one received is forgotten.</summary>
		protected void clearMasterDataEncryption()
		{
			m_received.Clear();
		}

		/// <summary>Takes one received entry: a table by its data name, or the version.</summary>
		protected void setMasterDataEnctyption(string in_name, string in_data)
		{
			if (string.IsNullOrEmpty(in_name) || in_data == null)
			{
				return;
			}
			m_received[in_name] = in_data;
		}

		//==========================================
		//		Private Function
		//------------------------------------------

		private IEnumerator load_master_data()
		{
			string stored_version = read_file(VERSION_NAME);
			bool stored_complete = stored_version != null;
			foreach (Table table in m_tables.Values)
			{
				stored_complete = stored_complete && File.Exists(file_path(table.dataName));
			}

			clearMasterDataEncryption();
			yield return StartCoroutine(MasterDataDownLoad(stored_complete ? stored_version : string.Empty));

			string version;
			if (!m_received.TryGetValue(VERSION_NAME, out version))
			{
				// Failed, or the server sent no version: nothing is read, and a later call tries again.
				UnityEngine.Debug.LogError("MasterDataManager: the master data download gave no " + VERSION_NAME);
				m_isLoading = false;
				yield break;
			}

			bool use_stored = stored_complete && version == stored_version;
			if (!use_stored)
			{
				// A new version: the stored tables go, and the received ones take their place.
				foreach (Table table in m_tables.Values)
				{
					delete_file(table.dataName);
				}
				delete_file(VERSION_NAME);
				foreach (Table table in m_tables.Values)
				{
					string data;
					if (m_received.TryGetValue(table.dataName, out data))
					{
						write_file(table.dataName, data);
					}
				}
				write_file(VERSION_NAME, version);
			}

			foreach (Table table in m_tables.Values)
			{
				string data;
				if (!m_received.TryGetValue(table.dataName, out data))
				{
					data = read_file(table.dataName);
				}
				if (data == null)
				{
					UnityEngine.Debug.LogError("MasterDataManager: master data " + table.dataName + " is missing (version " + version + ")");
					continue;
				}
				table.response = parse(table, data);
				yield return null;
			}

			m_received.Clear();
			m_isLoading = false;
		}

		/// <summary>Reads the table's JSON text into a new response of its class; null when it cannot be read.</summary>
		private ServerWebResponse parse(Table in_table, string in_data)
		{
			Dictionary<string, object> dict = MiniJSON.Json.Deserialize(in_data) as Dictionary<string, object>;
			MethodInfo parser = find_parser(in_table.responseType);
			if (dict == null || parser == null)
			{
				UnityEngine.Debug.LogError("MasterDataManager: master data " + in_table.dataName + (dict == null ? " is not a JSON object" : " has no parser"));
				return null;
			}

			ServerWebResponse response = (ServerWebResponse)Activator.CreateInstance(in_table.responseType);
			Stack<IEnumerator> steps = new Stack<IEnumerator>();
			steps.Push((IEnumerator)parser.Invoke(null, new object[] { dict, response }));
			try
			{
				while (steps.Count > 0)
				{
					IEnumerator top = steps.Peek();
					if (!top.MoveNext())
					{
						steps.Pop();
					}
					else if (top.Current is IEnumerator)
					{
						steps.Push((IEnumerator)top.Current);
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("MasterDataManager: master data " + in_table.dataName + " does not fit " + in_table.responseType.Name + ": " + e.Message);
				return null;
			}
			return response;
		}

		/// <summary>The static ParseClass_&lt;Response&gt;(Dictionary&lt;string, object&gt;, Response) of the response class's assembly.</summary>
		private static MethodInfo find_parser(Type in_responseType)
		{
			Type[] parameters = new Type[] { typeof(Dictionary<string, object>), in_responseType };
			foreach (Type type in in_responseType.Assembly.GetTypes())
			{
				if (!(type.IsAbstract && type.IsSealed))
				{
					continue;
				}
				MethodInfo method = type.GetMethod(PARSER_PREFIX + in_responseType.Name, BindingFlags.Public | BindingFlags.Static, null, parameters, null);
				if (method != null && typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
				{
					return method;
				}
			}
			return null;
		}

		private string file_path(string in_name)
		{
			return Path.Combine(GetDocumentsPath(), in_name + FILE_EXTENSION);
		}

		/// <summary>The stored text under the name, or null when there is none or it cannot be read.</summary>
		private string read_file(string in_name)
		{
			string path = file_path(in_name);
			if (!File.Exists(path))
			{
				return null;
			}
			try
			{
				return EncryptionTool.decrypt(File.ReadAllText(path));
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("MasterDataManager: cannot read " + path + ": " + e.Message);
				return null;
			}
		}

		private void write_file(string in_name, string in_data)
		{
			Directory.CreateDirectory(GetDocumentsPath());
			File.WriteAllText(file_path(in_name), EncryptionTool.encrypt(in_data));
		}

		private void delete_file(string in_name)
		{
			string path = file_path(in_name);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}
	}
}
