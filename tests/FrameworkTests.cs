/*
 * Builds game components directly in the engine host and checks four flows: the opening movie
 * handing off to its next scene, the logo sequence and its timing, the highscore board that lets
 * only its first instance live, and a gacha draw refused by a local HTTP server. build() imitates
 * a prefab instantiation, so fields are filled before the component wakes. residentUiManager()
 * gives the scene-surviving UiManager root that dialogs and windows need. refusingServer() points
 * NetworkContext.baseURL at itself, and Dispose clears it again.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Framework;
using Telrorex;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FrameworkTests : World
	{
		[Fact]
		public void OpeningMovieEndsIntoItsNextScene()
		{
			var built = new List<string>();
			// The scene builder records when "home" is built, which is what the test waits for.
			EngineHost.RegisterScene("home", () => built.Add("home"));
			var go = new GameObject("movie");
			go.AddComponent<CriManaPlayer>();
			var main = go.AddComponent<OpeningMovieMain>();
			main.m_nextScene = new Framework.SceneManager.Scene { name = "home", type = Framework.SceneManager.Type.Level };

			Assert.True(EngineHost.RunUntil(() => built.Count > 0, 600));
			Assert.Equal("home", Framework.SceneManager.CurrentScene.name);
		}

		/// <summary>An object as a scene or prefab holds it: its fields filled before it wakes, after in_setup.</summary>
		static T build<T>(string in_name, System.Action<T> in_setup = null) where T : Component
		{
			GameObject go = new GameObject(in_name);
			// Inactive while the fields are filled and in_setup runs, so Awake/OnEnable only see a
			// complete object once SetActive(true) is called.
			go.SetActive(false);
			T component = go.AddComponent<T>();
			EngineHost.FillSerializedFields(go);
			if (in_setup != null) in_setup(component);
			go.SetActive(true);
			return component;
		}

		/// <summary>The boot scene's resident objects: the game's UiManager, and web access when asked.</summary>
		internal static GameObject residentUiManager(bool in_webAccess = false)
		{
			GameObject resident = new GameObject("Resident");
			// Kept across LoadScene, as the gacha test loads "home" after creating it.
			Object.DontDestroyOnLoad(resident);
			if (in_webAccess)
			{
				GameObject initializer = new GameObject("ServerWebAccessInitializer");
				initializer.transform.SetParent(resident.transform, false);
				initializer.AddComponent<ServerWebAccessInitializer>();
			}
			resident.AddComponent<Telrorex.UiManager>();
			return resident;
		}

		static bool shown(string in_prefab)
		{
			// Unity names instantiated copies "<prefab>(Clone)", so this finds a shown prefab by
			// its name.
			return GameObject.Find(in_prefab + "(Clone)") != null;
		}

		static LogoMain logos(params string[] in_logos)
		{
			return build<LogoMain>("logo", logo =>
			{
				logo.m_logoPrefabs = System.Array.ConvertAll(in_logos, EngineHost.Placeholder);
				logo.m_bgPrefab = EngineHost.Placeholder("LogoBg");
				logo.m_fadeTime = 0.5f;
				logo.m_displayTime = 1f;
				logo.m_spaceTime = 0.5f;
			});
		}

		[Fact]
		public void LogosShowInTurnThenTheScreenEndsBlack()
		{
			residentUiManager();
			LogoMain logo = logos("LogoA", "LogoB");

			// Each logo fades in (0.5 s), stays (1 s) and fades out (0.5 s); 0.5 s of white lies between them.
			float aGone = 0f, bShown = 0f;
			// The predicate runs every frame: the inner Assert ensures both logos are never up at
			// once. aGone is taken on the first frame LogoA is missing before LogoB appears.
			Assert.True(EngineHost.RunUntil(() =>
			{
				Assert.False(shown("LogoA") && shown("LogoB"));
				if (aGone == 0f && bShown == 0f && !shown("LogoA")) aGone = Time.time;
				if (bShown == 0f && shown("LogoB")) bShown = Time.time;
				return logo.IsDone;
			}, 300));
			// LogoA: 0.5 s fade in + 1 s stay + 0.5 s fade out = 2.0 s; plus 0.5 s of space, LogoB
			// shows at 2.5 s and ends at 4.5 s. Each range allows 0.15 s for frame steps.
			Assert.InRange(aGone, 2.0f, 2.15f);
			Assert.InRange(bShown, 2.5f, 2.65f);
			Assert.InRange(Time.time, 4.5f, 4.65f);
			Assert.Equal(Color.black, Fade.GetColor());
			Assert.True(shown("LogoBg"));
			Assert.Empty(errors);
		}

		[Fact]
		public void TapCutsALogoShortAndNoLogosEndAtOnce()
		{
			residentUiManager();
			LogoMain logo = logos("LogoA");
			// At 1 s LogoA has faded in and is on display; a tap then leaves a 0.5 s fade out, so
			// the logo ends at about 1.5 s.
			EngineHost.RunUntil(() => Time.time >= 1f);
			EngineHost.Tap(GameObject.Find("LogoA(Clone)"));
			Assert.True(EngineHost.RunUntil(() => logo.IsDone, 300));
			Assert.InRange(Time.time, 1.5f, 1.65f);

			// With no logos, a single frame suffices and the screen is still left black.
			LogoMain none = logos();
			EngineHost.Frame();
			Assert.True(none.IsDone);
			Assert.Equal(Color.black, Fade.GetColor());
			Assert.Empty(errors);
		}

		[Fact]
		public void SecondHighscoreBoardGivesWayToTheFirst()
		{
			HomeHighscore first = board("first");
			HomeHighscore second = board("second");
			EngineHost.Frame();
			HomeHighscore.Set(42);
			// 42 lands low digit first: d0 shows num_2, d1 shows num_4. For 7 the empty tens place
			// shows num_0.
			Assert.Equal(new[] { "num_2", "num_4" }, digits(first));
			// Unity's == reports a destroyed component as null: the second board removed itself,
			// leaving its sprites blank.
			Assert.True(second == null);
			Assert.Equal(new[] { "", "" }, digits(GameObject.Find("second").transform));

			// With the board gone a score goes nowhere until another board wakes.
			Object.Destroy(first.gameObject);
			EngineHost.Frame();
			HomeHighscore.Set(7);
			HomeHighscore third = board("third");
			// The earlier Set(7) had no board to reach, so it is set again once the third board
			// exists.
			HomeHighscore.Set(7);
			Assert.Equal(new[] { "num_7", "num_0" }, digits(third));
			Assert.Empty(errors);
		}

		/// <summary>A two-digit highscore board as its prefab holds it.</summary>
		static HomeHighscore board(string in_name)
		{
			return build<HomeHighscore>(in_name, board =>
			{
				GameObject root = new GameObject("figure");
				root.transform.SetParent(board.transform, false);
				UISprite[] sprites = { new GameObject("d0").AddComponent<UISprite>(), new GameObject("d1").AddComponent<UISprite>() };
				foreach (UISprite sprite in sprites) sprite.transform.SetParent(root.transform, false);
				board.m_numberArray = new[] { new UiFigure { m_rootObj = root, m_spriteArray = sprites, m_spriteNameFormat = "num_{0}" } };
			});
		}

		static string[] digits(Component in_board)
		{
			return System.Array.ConvertAll(in_board.GetComponentsInChildren<UISprite>(), sprite => sprite.spriteName);
		}

		/// <summary>A game server on a free local port that refuses every request (a fatal result code).</summary>
		internal static HttpListener refusingServer()
		{
			// Port 0 makes the OS pick a free port; the probe is stopped so that HttpListener can
			// bind that same port.
			var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			var http = new HttpListener();
			http.Prefixes.Add(url);
			http.Start();
			Task.Run(() =>
			{
				while (http.IsListening)
				{
					HttpListenerContext context;
					// GetContext throws once the listener is stopped at the end of the test's
					// using, which ends this loop.
					try { context = http.GetContext(); } catch (System.Exception) { return; }
					// Every reply carries res_code -2, the FATAL code of ResCode.
					byte[] body = Encoding.UTF8.GetBytes("{\"res_code\":-2,\"client_wait\":0}");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
			NetworkContext.baseURL = url;
			return http;
		}

		[Fact]
		public void RefusedGachaDrawGoesBackToTheHomeBelowIt()
		{
			using HttpListener server = refusingServer();
			EngineHost.RegisterPrefab("HomeGachaStage", typeof(HomeGachaStage));
			EngineHost.RegisterPrefab("DialogConfirmation", typeof(Telrorex.UiDialog));
			EngineHost.RegisterPrefab("DialogError", typeof(DialogButton));
			EngineHost.RegisterScene("home", () => new GameObject("HomeRoot"));
			// The gacha scene: HomeGacha with its effect objects (the doll's as deep as its prefab).
			EngineHost.RegisterScene("gacha", () => EngineHost.FillSerializedFields(build<HomeGacha>("HomeGacha").transform.Find("_effectController/_ui/_doll").gameObject));
			residentUiManager(true);
			UnityEngine.SceneManagement.SceneManager.LoadScene("home");
			EngineHost.Frame();
			GameObject home = GameObject.Find("HomeRoot");
			// A dialog on home lets the test see home's UI hidden during the draw and restored
			// after it.
			UiDialogHandle notice = UiDialogFactory.OpenConfirmation("N", "n");
			Assert.True(EngineHost.RunUntil(() => notice.Instance.Opened, 100));

			// The draw's scene goes over home with its sequence; home's UI hides while it runs.
			HomeGacha.Start(HomeGacha.eSequence.GetFirstCharacter);
			Assert.True(EngineHost.RunUntil(() => HomeGacha.Instance != null, 100));
			Assert.Equal("gacha", Framework.SceneManager.CurrentScene.name);
			Assert.Equal(HomeGacha.eSequence.GetFirstCharacter, HomeGacha.Sequence);
			Assert.True(home != null);
			Assert.DoesNotContain(notice.Instance.GetComponentsInChildren<UIWidget>(), w => w.enabled);

			// The server refuses the draw: its error answered, the gacha scene leaves and home is as it was.
			Assert.True(EngineHost.RunUntil(() => GameObject.Find("DialogError(Clone)") != null, 600));
			EngineHost.RunFrames(2);
			// The yes button is found by name among all the dialog's descendants.
			EngineHost.Tap(System.Array.Find(GameObject.Find("DialogError(Clone)").GetComponentsInChildren<Transform>(), t => t.name == "_yesButton").gameObject);
			// Waits both for the gacha instance to go and for the scene manager to finish its
			// change.
			Assert.True(EngineHost.RunUntil(() => HomeGacha.Instance == null && Framework.SceneManager.IsDone, 300));
			Assert.Equal("home", Framework.SceneManager.CurrentScene.name);
			Assert.True(home != null);
			Assert.Contains(notice.Instance.GetComponentsInChildren<UIWidget>(), w => w.enabled);
			Assert.Empty(errors);
		}

		public override void Dispose()
		{
			base.Dispose();
			// Cleared so that later tests do not reach this test's stopped listener.
			NetworkContext.baseURL = null;
		}
	}
}
