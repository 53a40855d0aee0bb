using System;
using System.Linq;
using System.Reflection;
using Telrorex;
using Telrorex.Network;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The ranking-up window after a game (UiWindowFactory.OpenRankingUp), in the test's own world: its prefab
	/// carries the window, and the cells of its table are the weekly ranking's rows.
	/// </summary>
	public class RankingUpWindowTests : World
	{
		public RankingUpWindowTests()
		{
			EngineHost.RegisterPrefab("WindowRankingUp", typeof(HomeRankingUp));
			EngineHost.RegisterPrefab("HomeFriendCell", typeof(HomeFriendCell));
			foreach (string name in Enum.GetNames(typeof(CommonContainer.eAtlasFile)))
			{
				EngineHost.RegisterPrefab("Atlas" + name, typeof(UIAtlas));
			}
			GameObject resident = new GameObject("Resident");
			UnityEngine.Object.DontDestroyOnLoad(resident);
			resident.AddComponent<Telrorex.UiManager>();
			// The common container's atlases (the cells' icons come from the small icon atlas), each given with its prefab.
			GameObject common = new GameObject("CommonContainer");
			common.SetActive(false);
			common.transform.SetParent(resident.transform, false);
			CommonContainer container = common.AddComponent<CommonContainer>();
			EngineHost.FillSerializedFields(common);
			container.m_atlasFileArray = Enum.GetNames(typeof(CommonContainer.eAtlasFile)).Select(name => EngineHost.Placeholder("Atlas" + name))
				.Select(atlas => new CommonContainer.AtlasFile { m_prefab = atlas, m_atlas = atlas.GetComponent<UIAtlas>() }).ToArray();
			common.SetActive(true);
		}

		[Fact]
		public void RankingUpWindowShowsTheTableItIsGiven()
		{
			RankingTable table = new RankingTable
			{
				high_score = 12345, before_score = 900, before_ranking = 3, now_ranking = 1, user_index = 0, before_index = 2,
				ranking_tbl_user_id = new[] { TelrorexComm.userData.user_id, 77, 78 },
				ranking_tbl_score = new long[] { 12345, 9000, 800 },
				ranking_tbl_ranking = new[] { 1, 2, 3 },
				ranking_tbl_name = new[] { "Me", "Rival", "Friend" },
				ranking_tbl_use_character_id = new[] { 1, 2, 3 },
				ranking_tbl_set_award_id = new[] { 0, 0, 0 },
				ranking_tbl_time_till_present = new[] { 0, 0, 60 },
			};
			Framework.UiWindowHandle handle = UiWindowFactory.OpenRankingUp(HomeRankingUp.eRankingType.rival, table);
			HomeRankingUp window = (HomeRankingUp)handle.Instance;
			// The cell the prefab names.
			typeof(HomeRankingUp).GetField("m_cellPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, EngineHost.Placeholder("HomeFriendCell"));
			Assert.True(EngineHost.RunUntil(() => window.Opened, 100));
			EngineHost.Frame();

			Assert.Equal("3", label(window, "m_beforeRankLabel"));
			Assert.Equal("1", label(window, "m_nowRankLabel"));
			Assert.Equal("12,345", label(window, "m_scoreLabel"));
			Assert.False(window.transform.Find("m_friendTitleObj").gameObject.activeSelf);
			Assert.True(window.transform.Find("m_rivalTitleObj").gameObject.activeSelf);
			HomeFriendCell[] cells = window.GetComponentsInChildren<HomeFriendCell>();
			Assert.Equal(new[] { "1 Me 12,345", "2 Rival 9,000", "3 Friend 800" },
				cells.Select(c => label(c, "m_rankLabel") + " " + label(c, "m_nameLabel") + " " + label(c, "m_scoreLabel")));
			// The player's own row is marked; its heart, and one not yet due, cannot be sent.
			Assert.Equal(new[] { true, false, false }, cells.Select(c => c.transform.Find("m_myselfObj").gameObject.activeSelf));
			Assert.Equal(new[] { false, true, false }, cells.Select(c => c.transform.Find("m_heartButton").GetComponent<UIButton>().isEnabled));
			Assert.Empty(errors);
		}

		static string label(Component in_root, string in_child)
		{
			return in_root.transform.Find(in_child).GetComponent<UILabel>().text;
		}
	}
}
