using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telrorex;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The master data as each start loads it (MasterDataManagerFenvebex, GameGetMasterData), from the test's server:
	/// the device tells the version it has stored, and the server sends the tables only for another version.
	/// </summary>
	public class SessionTests : NetWorld
	{
		public SessionTests() : base(typeof(MasterDataManagerFenvebex))
		{
		}

		/// <summary>The server stand-in's tables as JSON texts by data name, the first cast named in_name.</summary>
		static List<object> tables(string in_name)
		{
			var master = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "data", "master.json")));
			var list = new List<object>();
			foreach (var table in (Dictionary<string, object>)master["tables"])
			{
				if (table.Key == "DataCharacterBase")
				{
					var first = (Dictionary<string, object>)((List<object>)((Dictionary<string, object>)table.Value)["character_base_list"])[0];
					first["names"] = Enumerable.Repeat((object)in_name, 5).ToList();
				}
				list.Add(new Dictionary<string, object> { ["name"] = table.Key, ["data"] = MiniJSON.Json.Serialize(table.Value) });
			}
			return list;
		}

		/// <summary>A start of the app on this device: the master data loaded; the first cast's name as the game reads it.</summary>
		string start()
		{
			MasterDataManagerFenvebex.Instance.LoadMasterData();
			Assert.True(EngineHost.RunUntil(() => MasterDataManagerFenvebex.Instance.IsValid(), 3000), "the master data was not read");
			return TelrorexComm.GetCharacterName(1);
		}

		void restart()
		{
			EngineHost.Reset(saveDir);
			Boot(typeof(MasterDataManagerFenvebex));
		}

		[Fact]
		public void ANewVersionReplacesTheStoredTablesAndTheSameVersionKeepsThem()
		{
			string version = "v1", name = "Old";
			var asked = new List<string>();
			server.answer = (hit, n) =>
			{
				string stored = (string)hit.param["master_version"];
				asked.Add(stored);
				var md = new List<object> { new Dictionary<string, object> { ["name"] = "master_version", ["data"] = version } };
				if (stored != version)
				{
					md.AddRange(tables(name));
				}
				return Listener.Json(MiniJSON.Json.Serialize(new Dictionary<string, object> { ["res_code"] = 0, ["client_wait"] = 0, ["md_base"] = md }));
			};

			Assert.Equal("Old", start());

			restart();
			(version, name) = ("v2", "New");
			Assert.Equal("New", start());

			// The server has nothing new: the tables stored at the last start are read.
			restart();
			name = "Newer";
			Assert.Equal("New", start());

			Assert.Equal(new[] { "", "v1", "v2" }, asked);
			Assert.Empty(errors);
		}
	}
}
