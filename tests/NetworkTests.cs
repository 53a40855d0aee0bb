using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Framework;
using Telrorex;
using Telrorex.Network;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The test's own HTTP endpoint on 127.0.0.1 (a free port): it records each request (the parameters read back
	/// with EncryptionTool) and answers it with what the test's answer gives for it and the number of earlier
	/// requests of the same path.
	/// </summary>
	public sealed class Listener : IDisposable
	{
		/// <summary>
		/// One recorded request: path is the URL's absolute path and tm is the _tm_ query value.
		/// param is the decrypted and parsed param value, and stays null when the query has no
		/// param.
		/// </summary>
		public sealed class Hit
		{
			public string path, userAgent, cookie, tm;
			public Dictionary<string, object> param;
		}

		/// <summary>
		/// The defaults give an empty 200 answer with no delay and no Set-Cookie header. delayMs
		/// holds the whole response back, which lets a test outlast the client's timeout.
		/// </summary>
		public sealed class Reply
		{
			public int status = 200, delayMs;
			public byte[] body = new byte[0];
			public string setCookie;
		}

		/// <summary>
		/// The body is the JSON text as UTF-8 bytes; setCookie, when given, goes out as a
		/// Set-Cookie header so the client can send it back.
		/// </summary>
		public static Reply Json(string json, string setCookie = null) { return new Reply { body = Encoding.UTF8.GetBytes(json), setCookie = setCookie }; }

		/// <summary>
		/// Until a test assigns its own, every request gets an empty 404. n is the number of hits
		/// on the same path recorded before this one, so 0 marks the first call, which the timeout
		/// test uses to delay only that one.
		/// </summary>
		public Func<Hit, int, Reply> answer = (hit, n) => new Reply { status = 404 };
		public readonly string url;
		readonly HttpListener http = new HttpListener();
		/// <summary>
		/// Written by serve on pool threads and read by Hits on the test thread, so both go through
		/// lock (hits).
		/// </summary>
		readonly List<Hit> hits = new List<Hit>();

		public Listener()
		{
			// Binding port 0 makes the OS pick a free loopback port; the probe is stopped at once
			// so HttpListener can take that port under its prefix, which must end with a slash.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/";
			http.Prefixes.Add(url);
			http.Start();
			// The accept loop runs in the background and hands each context to its own task, so a
			// delayed reply does not hold back a later request such as a retry. GetContextAsync
			// throws once Dispose closes the listener, and that ends the loop.
			Task.Run(async () =>
			{
				while (http.IsListening)
				{
					HttpListenerContext context;
					try { context = await http.GetContextAsync(); } catch (Exception) { return; }
					_ = Task.Run(() => serve(context));
				}
			});
		}

		/// <summary>
		/// Returns a copy taken under the lock, so the caller can index and count it while serve
		/// keeps adding.
		/// </summary>
		public List<Hit> Hits() { lock (hits) return new List<Hit>(hits); }

		void serve(HttpListenerContext context)
		{
			Reply reply;
			try
			{
				var query = context.Request.QueryString;
				var hit = new Hit { path = context.Request.Url.AbsolutePath, userAgent = context.Request.UserAgent, cookie = context.Request.Headers["Cookie"], tm = query["_tm_"] };
				if (query["param"] != null) hit.param = (Dictionary<string, object>)MiniJSON.Json.Deserialize(EncryptionTool.decrypt(query["param"]));
				int n;
				// Counting and adding inside one lock gives each request to a path a distinct n:
				// the first gets 0 and the second gets 1, even when the two arrive together.
				lock (hits) { n = hits.Count(h => h.path == hit.path); hits.Add(hit); }
				reply = answer(hit, n);
			}
			catch (Exception e)
			{
				// Any failure while reading the request, or inside the test's answer, becomes a
				// 500 whose body is the exception text, so the client still gets a reply.
				reply = new Reply { status = 500, body = Encoding.UTF8.GetBytes(e.ToString()) };
			}
			try
			{
				// The sleep comes before the status is set, so the client sees nothing at all
				// until delayMs has passed.
				Thread.Sleep(reply.delayMs);
				context.Response.StatusCode = reply.status;
				// Set-Cookie is added only when the reply carries one; the first test relies on
				// the client storing it and returning it in the Cookie header.
				if (reply.setCookie != null) context.Response.Headers.Add("Set-Cookie", reply.setCookie);
				context.Response.OutputStream.Write(reply.body, 0, reply.body.Length);
				context.Response.Close();
			}
			catch (Exception) { } // a request that timed out has gone
		}

		public void Dispose() { http.Close(); }
	}

	/// <summary>
	/// A world with the boot objects a request needs (ServerWebAccessInitializer, the game's UiManager, HomeStatics),
	/// the game pointed at the test's Listener, and a record of the network error dialogs the game opens.
	/// </summary>
	public abstract class NetWorld : World
	{
		/// <summary>
		/// Each test instance gets its own listener; the constructor points baseURL at it and
		/// Dispose closes it.
		/// </summary>
		protected readonly Listener server = new Listener();
		/// <summary>
		/// Filled by the wrapped OpenDialogDelegate that Boot installs; tests assert on its count
		/// and its contents.
		/// </summary>
		protected readonly List<NetworkExceptionDialog.NetworkExceptionInfo> dialogs = new List<NetworkExceptionDialog.NetworkExceptionInfo>();

		/// <summary>
		/// Filled by Send's completion callback: done turns true once the request has ended,
		/// whether it succeeded or not, and ok and response carry the outcome.
		/// </summary>
		protected sealed class Call
		{
			public bool done, ok;
			public ServerWebResponse response;
		}

		/// <summary>
		/// The prefab is registered and baseURL is set before Boot, so both are in place before any
		/// booted component runs; more adds further component types to the boot list.
		/// </summary>
		protected NetWorld(params Type[] more)
		{
			EngineHost.RegisterPrefab("DialogError", typeof(DialogButton));
			NetworkContext.baseURL = server.url;
			Boot(more);
		}

		/// <summary>
		/// Each type gets its own inactive GameObject under a DontDestroyOnLoad root, and the
		/// component is added and its serialized fields filled before the object is activated. A
		/// subclass calls this again after EngineHost.Reset to rebuild the world.
		/// </summary>
		protected void Boot(params Type[] more)
		{
			var resident = new GameObject("Resident");
			UnityEngine.Object.DontDestroyOnLoad(resident);
			foreach (Type type in new[] { typeof(ServerWebAccessInitializer), typeof(Telrorex.UiManager), typeof(HomeStatics) }.Concat(more))
			{
				var go = new GameObject(type.Name);
				go.SetActive(false);
				go.transform.SetParent(resident.transform, false);
				go.AddComponent(type);
				EngineHost.FillSerializedFields(go);
				go.SetActive(true);
			}
			// The delegate in place after the boot components ran is captured and still called, so
			// the game's own dialog opens as before while dialogs records its info.
			var open = NetworkExceptionDialog.OpenDialogDelegate;
			NetworkExceptionDialog.OpenDialogDelegate = info => { dialogs.Add(info); open(info); };
		}

		/// <summary>
		/// Resets baseURL, assetURL, the timeout (back to 15000 ms after the timeout test lowers
		/// it), the dialog delegate and ABD.serverDataDirectory, so the next test starts from the
		/// same statics.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			server.Dispose();
			NetworkContext.baseURL = null;
			NetworkContext.assetURL = null;
			NetworkContext.timeoutMsec = 15000;
			NetworkExceptionDialog.OpenDialogDelegate = null;
			ABD.serverDataDirectory = string.Empty;
		}

		/// <summary>
		/// Starts the request on a new SimServerComm and returns at once; the result arrives only
		/// as frames run, so callers poll call.done with EngineHost.RunUntil. handler is passed as
		/// both error handlers.
		/// </summary>
		protected Call Send(ServerWebRequest request, ServerWebAccessManager.ErrorMessageHandler handler = null, bool disableError = false)
		{
			var call = new Call();
			new GameObject("comm").AddComponent<SimServerComm>().RequestComm(request, (ok, response) => { call.done = true; call.ok = ok; call.response = response; },
				handler, handler, disableError);
			return call;
		}

		/// <summary>
		/// Waits up to 3000 ms for the callback, then asserts success and the exact response type
		/// and returns the response as T. A failure message carries the request type, res_code and
		/// exception.
		/// </summary>
		protected T Receive<T>(ServerWebRequest request) where T : ServerWebResponse
		{
			Call call = Send(request);
			Assert.True(EngineHost.RunUntil(() => call.done, 3000), "no answer to " + request.m_RequestType);
			Assert.True(call.ok, request.m_RequestType + ": " + call.response.res_code + " " + call.response.exception);
			return Assert.IsType<T>(call.response);
		}

		/// <summary>The one dialog opened is the service-end announcement (the date is past), with no No; Yes answers it.</summary>
		protected void AnswerTheAnnouncement(Type exception)
		{
			// After the first dialog appears, two more frames run so that any further dialog
			// opened just after it is recorded before Assert.Single checks that there is only one.
			Assert.True(EngineHost.RunUntil(() => dialogs.Count > 0, 3000), "no error dialog");
			EngineHost.RunFrames(2);
			var info = Assert.Single(dialogs);
			Assert.Equal("ERROR_NETWORK_ANNOUCEMENT_TITLE", info.title);
			Assert.Equal("ERROR_NETWORK_ANNOUCEMENT_MESSAGE", info.message);
			Assert.Null(info.noDelegate);
			// A null argument expects a dialog with no exception, as in the res_code cases;
			// otherwise the exception must be exactly that type.
			if (exception == null) Assert.Null(info.exception); else Assert.IsType(exception, info.exception);
			Assert.True(EngineHost.Tap("_yesButton"), "the dialog has no Yes to tap");
		}
	}

	public class NetworkTests : NetWorld
	{
		[Fact]
		public void RequestReachesTheServerAndItsReplyComesBackParsed()
		{
			// A fresh session value for each run, so the later Cookie check passes only if the
			// client sent back this run's cookie.
			string session = Guid.NewGuid().ToString("N");
			server.answer = (hit, n) => hit.path == "/GameRegistAccount"
				? Listener.Json("{\"res_code\":0,\"client_wait\":0,\"account_id\":\"A-100\"}", "sid=" + session + "; Path=/")
				: Listener.Json("{\"res_code\":0,\"client_wait\":0,\"user_data\":{\"user_id\":100,\"name\":\"Rin\"}}");

			var regist = Receive<GameRegistAccountResponse>(GameRegistAccountRequest.Create("Rin", "uuid-1", "", "device-1", 1, 0, 1, "JP", 1));
			Assert.Equal("A-100", regist.account_id);
			// Hits()[0] is the registration; its param holds the decrypted request fields, and a
			// non-null tm shows that the _tm_ query value was sent.
			Listener.Hit sent = server.Hits()[0];
			Assert.Equal("Rin", sent.param["nickname"]);
			Assert.Equal("uuid-1", sent.param["uuid"]);
			Assert.Equal("DORBETOR Web Client for CCV 2014", sent.userAgent);
			Assert.NotNull(sent.tm);

			// The account travels in the session cookie that the server set.
			var select = Receive<GameSelectTutorialCharacterResponse>(GameSelectTutorialCharacterRequest.Create(3));
			Assert.Equal("Rin", select.user_data.name);
			Assert.Contains("sid=" + session, server.Hits()[1].cookie);
		}

		[Fact]
		public void ReplyFillsNestedStructsAndArraysAndLeavesMissingKeys()
		{
			// Character 5 has no skill or level_cap object and the reply has no user_data key, so
			// parsing must leave those null rather than fail.
			server.answer = (hit, n) => Listener.Json("""
				{"res_code":0,"client_wait":0,
				 "characters":[{"character_id":3,"lv":30,"max_level":40,"skill":{"lv":2,"max_lv":5},"level_cap":{"put_on":1,"now_max":40,"next_max":50}},
				               {"character_id":5,"lv":1}],
				 "enable_character_id_list":[3,5]}
				""");
			var reply = Receive<GameUnlockCharaLevelCapResponse>(GameUnlockCharaLevelCapRequest.Create(3, 0));
			Assert.Null(reply.user_data);
			Assert.Equal(new[] { 3, 5 }, reply.characters.Select(c => c.character_id));
			Assert.Equal(2, reply.characters[0].skill.lv);
			Assert.Equal(50, reply.characters[0].level_cap.next_max);
			Assert.Equal(1, reply.characters[1].lv);
			Assert.Null(reply.characters[1].level_cap);
			Assert.Equal(new[] { 3, 5 }, reply.enable_character_id_list);
		}

		[Theory]
		[InlineData(200, "not json", typeof(JSONFormatException))]
		[InlineData(200, "{\"client_wait\":0}", typeof(JSONFormatException))]
		[InlineData(200, "{\"res_code\":0,\"user_data\":5}", typeof(JSONFormatException))]
		[InlineData(500, "{\"res_code\":0}", typeof(StatusCodeException))]
		public void BadReplyFailsTheRequest(int status, string body, Type exception)
		{
			// The four cases are a body that is not JSON, JSON without res_code, a user_data of
			// the wrong type, and a 500 status with a valid body. disableError keeps these from
			// opening a dialog, which Assert.Empty(dialogs) checks.
			server.answer = (hit, n) => new Listener.Reply { status = status, body = Encoding.UTF8.GetBytes(body) };
			Call call = Send(GameSelectTutorialCharacterRequest.Create(3), disableError: true);
			Assert.True(EngineHost.RunUntil(() => call.done, 3000));
			Assert.False(call.ok);
			Assert.IsType(exception, call.response.exception);
			Assert.Empty(dialogs);
		}

		[Fact]
		public void TimeoutShowsTheRetryDialogAndYesSendsTheRequestAgain()
		{
			// The client times out at 1000 ms and the first reply waits 2500 ms, so the first try
			// fails with a TimeoutException. Yes resends, the resend arrives with n == 1 and gets
			// the real reply, and the server sees two hits in all.
			NetworkContext.timeoutMsec = 1000;
			server.answer = (hit, n) => n == 0
				? new Listener.Reply { delayMs = 2500 }
				: Listener.Json("{\"res_code\":0,\"client_wait\":0,\"account_id\":\"A-7\"}");
			Call call = Send(GameRegistAccountRequest.Create("Rin", "uuid-1", "", "device-1", 1, 0, 1, "JP", 1));

			AnswerTheAnnouncement(typeof(TimeoutException));
			Assert.True(EngineHost.RunUntil(() => call.done, 3000));
			Assert.True(call.ok);
			Assert.Equal("A-7", ((GameRegistAccountResponse)call.response).account_id);
			Assert.Equal(2, server.Hits().Count);
		}

		[Fact]
		public void ResCodeMinusOneAfterTheServiceEndClosesTheAppInsteadOfRetrying()
		{
			// res_code -1 on every hit: the announcement dialog opens with no exception, Yes ends
			// the call with a quit request, and 30 more frames show that nothing was sent again.
			server.answer = (hit, n) => Listener.Json("{\"res_code\":-1,\"client_wait\":0}");
			Call call = Send(GameSelectTutorialCharacterRequest.Create(3));

			AnswerTheAnnouncement(null);
			Assert.True(EngineHost.RunUntil(() => call.done, 300));
			Assert.True(EngineHost.QuitRequested);
			Assert.False(call.ok);
			EngineHost.RunFrames(30);
			Assert.Single(server.Hits());
		}

		/// <summary>Error codes (the caller's handler first), fatal codes, maintenance, data update (it opens the store
		/// page), master / asset URL changes: one dialog or the handler, a failure for the caller, nothing sent again.</summary>
		[Theory]
		[InlineData(1, false, false)]
		[InlineData(1, true, false)]
		[InlineData(-2, false, false)]
		[InlineData(-2, true, false)]
		[InlineData(106, false, false)]
		[InlineData(-4, false, false)]
		[InlineData(-7, false, true)]
		[InlineData(-8, false, false)]
		[InlineData(-9, false, false)]
		public void FailedRequestEndsOnceForTheCaller(int resCode, bool handled, bool storePage)
		{
			// seen records each res_code the caller's handler received; the handler returns true.
			var seen = new List<int>();
			server.answer = (hit, n) => Listener.Json("{\"res_code\":" + resCode + ",\"client_wait\":0}");
			// With handled false, no handler is passed, so the dialog path is taken instead.
			Call call = Send(GameSelectTutorialCharacterRequest.Create(3), handled ? response => { seen.Add(response.res_code); return true; } : null);

			if (handled)
			{
				Assert.True(EngineHost.RunUntil(() => call.done, 3000));
				Assert.Equal(new[] { resCode }, seen);
				Assert.Empty(dialogs);
			}
			else
			{
				AnswerTheAnnouncement(null);
				Assert.True(EngineHost.RunUntil(() => call.done, 300));
			}
			Assert.False(call.ok);
			Assert.Equal(resCode, call.response.res_code);
			Assert.Equal(storePage, EngineHost.OpenedUrls.Any(u => u.StartsWith("market://details?id=")));
			// Running 30 extra frames before counting hits gives any resend time to happen, so
			// Assert.Single shows that none did.
			EngineHost.RunFrames(30);
			Assert.Single(server.Hits());
		}

		/// <summary>The replies that login, home, a play (start and clear) and a gacha draw rest on, in that order into
		/// one NetworkData, as the jobs store them.</summary>
		[Fact]
		public void RepliesOfLoginHomePlayAndGachaFillNetworkData()
		{
			var replies = new Dictionary<string, string>
			{
				["/GameLogin"] = """
					{"res_code":0,"client_wait":0,"user_id":7,"sn_id":"","inquiry_id":"Q7","use_tutorial_chara_id":3,"tutorial_chara_list":[1,3,5],
					 "url_list":[{"name":"cast_ranking_help","url":"http://help.example/cast"}],"achievement":"","sandbox":0}
					""",
				["/GameHome"] = """
					{"res_code":0,"client_wait":0,
					 "user_data":{"user_id":7,"account_id":"A7","name":"Rin","coin":1200,"cp":30,"player_rank":4,"use_character_id":3,"tutorial_step":99},
					 "stamina":{"stamina":5,"stamina_recovery_max":5,"recovery_rest_time":0,"recovery_time_max":1800},
					 "weekly_ranking":{"high_score":52000,"ranking_tbl_user_id":[7,8],"ranking_tbl_score":[52000,31000],"ranking_tbl_ranking":[1,2],"ranking_tbl_name":["Rin","Kai"],
					   "ranking_tbl_use_character_id":[3,5],"ranking_tbl_set_award_id":[0,0],"ranking_tbl_time_till_present":[0,0]},
					 "rival_ranking":{"high_score":0,"ranking_tbl_user_id":[],"ranking_tbl_score":[],"ranking_tbl_ranking":[],"ranking_tbl_name":[],
					   "ranking_tbl_use_character_id":[],"ranking_tbl_set_award_id":[],"ranking_tbl_time_till_present":[]},
					 "characters":[{"character_id":3,"lv":2,"max_level":30,"exp":10,"need_exp":50,"score":100,"skill":{"lv":1,"max_lv":5,"exp":0,"need_exp":10}},
					   {"character_id":5,"lv":1,"max_level":30,"exp":0,"need_exp":40,"score":80}],
					 "skill_up_ticket_num":1,"present_num":2,"poster_mission_new_num":0,"invitation_num":0,"sale_flg_coin":0,"sale_flg_cp":1,"sale_flg_heart":0,
					 "login_bonus_list":[{"month":12,"login_num":3,"message":"day 3"}],"login_bonus_sp_list":[],
					 "enable_character_id_list":[3,5],"banner_list":[{"path":"banner_1.png","type":1,"action":0,"param":""}],
					 "beginner_mission_list":[],"is_beginner_mission_comp":0,"is_first_mission_clear_all":0,"first_mission_clear_flg_list":[1,0,0],
					 "gacha_badge":1,"point_shop_new_item_flg":0,"is_new_room_item":0,"not_open_play_id":0,"opened_medal_list":[],"need_cp_open_box":0}
					""",
				["/GameGameStart"] = """
					{"res_code":0,"client_wait":0,
					 "user_data":{"user_id":7,"name":"Rin","coin":1100,"cp":30,"use_character_id":3},
					 "stamina":{"stamina":4,"stamina_recovery_max":5,"recovery_rest_time":1800,"recovery_time_max":1800},
					 "chara_score_data":[{"character_id":3,"score":100,"max_score":900,"sprite_id":1}],
					 "last_bonus_roulette_list":[100,200,300],"stage_def":"StageDef_001","sp_list":[10001,10009],"use_item_id_array":[],
					 "event_type":0,"puzzle_play_id":4242,"curtain_call_for_review":0,"is_enable_swipe_guide":1,"room_item_bonus_list":[]}
					""",
				["/GameGameClear"] = """
					{"res_code":0,"client_wait":0,
					 "user_data":{"user_id":7,"name":"Rin","coin":1350,"cp":30,"use_character_id":3},
					 "stamina":{"stamina":4,"stamina_recovery_max":5,"recovery_rest_time":1700,"recovery_time_max":1800},
					 "score":{"score":52000},"present_num":3,"gacha_push_flg":0,"is_first_mission_clear_all":0,
					 "character_level_list":[{"character_id":3,"before_level":2,"after_level":3,"after_exp":5,"after_need_exp":60,"after_score":130,"max_level":30},
					   {"character_id":99,"after_level":9}],
					 "first_mission_clear_flg_list":[1,1,0],"first_mission_clear_now_flg_list":[0,1,0],"new_character_id_list":[]}
					""",
				["/GameGachaExec"] = """
					{"res_code":0,"client_wait":0,
					 "result":[{"prize_type":1,"prize_id":7,"prize_num":1,"character_id":7,"new_flg":1,"rarity":4,"skill":{"lv":1,"max_lv":5}}],
					 "characters":[{"character_id":3,"lv":3},{"character_id":5,"lv":1},{"character_id":7,"lv":1}],
					 "enable_character_id_list":[3,5,7],"gacha_data":{"gacha_group_id":1,"name":"Normal","gacha_type":1},
					 "user_data":{"user_id":7,"name":"Rin","coin":1350,"cp":0,"use_character_id":3},
					 "gacha_list":[],"banner_list":[],"present_num":3,"is_new_room_item":1,"is_room_item_over":0}
					""",
			};
			// A path missing from replies throws inside answer, and serve turns that into a 500.
			server.answer = (hit, n) => Listener.Json(replies[hit.path]);
			var data = new NetworkData();

			// Each Set call merges its reply into the same NetworkData, so later assertions also
			// check what earlier replies left in place.
			data.Set(Receive<GameLoginResponse>(GameLoginRequest.Create("A7", "uuid-1", "", "device-1", "1", "", 1, "JP", 1, 0, 1, 0)));
			Assert.Equal("http://help.example/cast", data.GetCommonURL("cast_ranking_help"));
			Assert.Equal(new[] { 1, 3, 5 }, data.tutorialData.m_selectableCharaArray);
			Assert.Equal(0, data.sandBox_Flag);

			// sale_flg_cp 1 and gacha_badge 1 become isCpSale and isGachaBadgeActive; the weekly
			// names come from the parallel ranking_tbl arrays in their order.
			data.Set(Receive<GameHomeResponse>(GameHomeRequest.Create()));
			Assert.Equal(1200, data.userData.coin);
			Assert.Equal(5, data.staminaData.stamina);
			Assert.Equal(new[] { "Rin", "Kai" }, data.weeklyScoreList.Select(r => r.name));
			Assert.Equal(52000, data.weeklyHighscore);
			Assert.Equal(1, data.ownCharacterDataList[0].skill.lv);
			Assert.Single(data.loginBonus.normalQueue);
			Assert.Equal(new[] { 3, 5 }, data.enableCharacterIdList);
			Assert.Equal("banner_1.png", Assert.Single(data.bannerDataList).path);
			Assert.True(data.isCpSale && data.isGachaBadgeActive);

			// puzzle_play_id lands in the static PuzzleStatics.puzzlePlayId, not in data.
			data.Set(Receive<GameGameStartResponse>(GameGameStartRequest.Create(new int[0], 0, 0, 0L, 0)));
			Assert.Equal(4242, PuzzleStatics.puzzlePlayId);
			Assert.Equal("StageDef_001", data.gameStartData.stageDefFile);
			Assert.Equal(new[] { PieceParam.eSpecialKindID.TimePlus }, data.gameStartData.specialPieceArray);
			Assert.Equal(4, data.staminaData.stamina);

			// The reply's character_level_list moves character 3 to level 3, exp 5 and score 130,
			// while the entry for unowned character 99 adds nothing, so the list stays at two.
			data.Set(Receive<GameGameClearResponse>(GameGameClearRequest.Create(10, 5, 1, 0, 4, 3, 0, 0, 0, 52000L, 0, 0UL, 0UL,
				new[] { 3 }, new[] { 10 }, new int[0], new int[0], new[] { 52000 }, 1, 0, 0, 0, 0f)));
			Assert.Equal(1350, data.userData.coin);
			Assert.Equal((3, 5, 130), (data.ownCharacterDataList[0].lv, data.ownCharacterDataList[0].exp, data.ownCharacterDataList[0].score));
			Assert.Equal(2, data.ownCharacterDataList.Count);
			Assert.Equal(new[] { 1, 1, 0 }, data.firstMissionClearList);
			Assert.Equal(3, data.presentNum);

			// The gacha reply carries no stamina, so the stamina of 4 from the clear remains; its
			// characters list brings the owned ids to 3, 5, 7.
			data.Set(Receive<GameGachaExecResponse>(GameGachaExecRequest.Create(1, 1, false, "")));
			Assert.Equal(7, data.lastGachaExecResponse.result[0].character_id);
			Assert.Equal(new[] { 3, 5, 7 }, data.ownCharacterDataList.Select(c => c.character_id));
			Assert.Equal(0, data.userData.cp);
			Assert.Equal(4, data.staminaData.stamina);
			Assert.True(data.isRoomNewItem);
		}
	}
}
