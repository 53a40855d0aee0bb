// The start: plays the engine's part for the game. It takes its settings from the command line
// (--server URL, the game server; --save DIR, the device's save folder; --link URL, a link the phone opened the app
// from, such as a friend's invite link; --hold title, while the title is up the game's data (the server's contents/)
// loads only at the command `load`, as a phone's user has the title while the data loads), builds the boot objects and
// lets the game route to its first scene, then reads typed commands on standard input:
//   tap NAME   the active object of that name gets a tap (the first in tree order that takes taps; NAME#k the k-th),
//              else the button of that text that a script's OnGUI drew
//   type NAME TEXT   the text input (UIInput) of the active object of that name gets the text, as typed
//   swipe DIR  a finger swiped across the middle of the screen to the left, right, up or down
//   slide NAME VALUE   the slider (UISlider) of the active object of that name is dragged to VALUE (0 to 1)
//   pick NAME ITEM   the popup list (UIPopupList) of the active object of that name gets ITEM chosen
//   drag X,Y X,Y ...   a finger put down at the first screen point (pixels from the bottom left), moved through the
//              others, one a frame, and lifted at the last
//   pieces     the puzzle's pieces on the board, as the player sees them: "piece KIND X,Y" (screen point in pixels), no frame run
//   back       the Back key
//   away       the phone shows another app, then the game again
//   debug      the developer's tools over the current scene: the debug settings window (HomeDebugSetting, which the
//              engine's editor opens), the stamina test buttons (TestEditStamina) and the frame counter (fpsCounter)
//   frames N   N more frames
//   load       the game's data, held by --hold title, loads (from then on without holding)
//   show       the scene, then the active objects' label texts in tree order (the screen as text), buttons in [ ],
//              a web view's page address, then what OnGUI drew ("gui: " labels, [ ] buttons)
//   quit
// After each command it runs frames until the game is idle, so that what `show` prints is stable.
// The game's log goes to standard error, what the host prints to standard output.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
	static class Program
	{
		/// <summary>Frames in a row with nothing changing and nothing in progress that count as idle (5 s of game time).</summary>
		const int IdleFrames = 150;
		/// <summary>While the player holds the board in a puzzle round, whose clock runs on, half a second of stillness
		/// is enough: the player gets the turn (a swipe, the pause button; `frames N` lets the time run).</summary>
		const int PlayIdleFrames = 15;
		/// <summary>At most this many frames after one command (10 min of game time).</summary>
		const int MaxFrames = 18000;
		/// <summary>Frames in a row in which only digits changed (a clock) that count as idle (30 s of game time).</summary>
		const int ClockIdleFrames = 900;

		static int Main(string[] args)
		{
			string server = null, save = null, link = null;
			bool holdTitle = false;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--server": server = args[i + 1]; break;
					case "--save": save = args[i + 1]; break;
					case "--link": link = args[i + 1]; break;
					case "--hold": holdTitle = args[i + 1] == "title"; break;
					default: return usage("unknown option " + args[i]);
				}
			}
			if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(save))
			{
				return usage("--server and --save are needed");
			}

			Framework.NetworkContext.baseURL = server;
			Branch.OpenedFrom = link;
			save = Path.GetFullPath(save);
			Directory.CreateDirectory(save);
			EngineHost.Reset(save);
			Scenes.Register();
			Scenes.Boot();
			if (holdTitle)
			{
				HTTP.Request.Held = uri => uri.AbsolutePath.Contains("/contents/") && GameObject.Find(Scenes.TITLE + "(Clone)") != null;
			}
			settle();

			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				string arg = words.Length > 1 ? words[1].Trim() : "";
				switch (words[0])
				{
					case "tap":
						GameObject target = tappable(arg);
						if (target == null && EngineHost.PressGuiButton(arg))
						{
							settle();
							break;
						}
						if (target == null)
						{
							Console.WriteLine("no active object can be tapped by that name: " + arg);
							break;
						}
						EngineHost.Tap(target);
						settle();
						break;
					case "type":
						string[] input = arg.Split(' ', 2);
						UIInput field = find<UIInput>(input[0]);
						if (field == null || input.Length < 2)
						{
							Console.WriteLine("type NAME TEXT: no active text input by that name: " + input[0]);
							break;
						}
						field.value = input[1];
						settle();
						break;
					case "slide":
						string[] slide = arg.Split(' ', 2);
						UISlider bar = find<UISlider>(slide[0]);
						float to;
						if (bar == null || slide.Length < 2 || !float.TryParse(slide[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out to))
						{
							Console.WriteLine("slide NAME VALUE: no active slider by that name, or VALUE is not a number: " + arg);
							break;
						}
						bar.value = to;
						settle();
						break;
					case "pick":
						string[] pick = arg.Split(' ', 2);
						UIPopupList list = find<UIPopupList>(pick[0]);
						if (list == null || pick.Length < 2 || !list.items.Contains(pick[1]))
						{
							Console.WriteLine("pick NAME ITEM: no active popup list by that name, or it has no such item: " + arg);
							break;
						}
						list.value = pick[1];
						settle();
						break;
					case "swipe":
						Vector2 middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
						Vector2 way = arg == "left" ? Vector2.left : arg == "right" ? Vector2.right : arg == "up" ? Vector2.up : arg == "down" ? Vector2.down : Vector2.zero;
						if (way == Vector2.zero)
						{
							Console.WriteLine("swipe left|right|up|down");
							break;
						}
						EngineHost.Drag(middle - way * 150f, middle - way * 50f, middle + way * 50f, middle + way * 150f);
						settle();
						break;
					case "drag":
						string[] points = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Vector2[] stroke = new Vector2[points.Length];
						bool read = points.Length > 0;
						for (int i = 0; i < points.Length && read; i++)
						{
							string[] xy = points[i].Split(',');
							float x = 0f, y = 0f;
							read = xy.Length == 2 && float.TryParse(xy[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
								&& float.TryParse(xy[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
							stroke[i] = new Vector2(x, y);
						}
						if (!read)
						{
							Console.WriteLine("drag X,Y X,Y ...: screen points in pixels");
							break;
						}
						EngineHost.Drag(stroke);
						settle();
						break;
					case "back":
						EngineHost.PressBack();
						settle();
						break;
					case "away":
						EngineHost.Away();
						settle();
						break;
					case "debug":
						Framework.UiManager.CommandReq(Framework.UiManager.eCommand.Open, EngineHost.Placeholder("HomeDebugSetting"));
						if (UnityEngine.Object.FindObjectOfType<fpsCounter>() == null)
						{
							new GameObject("fpsCounter").AddComponent<fpsCounter>();
						}
						if (UnityEngine.Object.FindObjectOfType<Telrorex.TestEditStamina>() == null)
						{
							new GameObject("TestEditStamina").AddComponent<Telrorex.TestEditStamina>();
						}
						settle();
						break;
					case "frames":
						int n;
						if (!int.TryParse(arg, out n) || n < 0)
						{
							Console.WriteLine("frames N: N is a count of frames");
							break;
						}
						EngineHost.RunFrames(n);
						settle();
						break;
					case "load":
						HTTP.Request.Held = null;
						settle();
						break;
					case "pieces":
						Camera camera = UICamera.mainCamera;
						foreach (Telrorex.PuzzlePiece piece in Telrorex.PuzzleRiver.GetTouchablePieceList())
						{
							Vector3 at = camera != null ? camera.WorldToScreenPoint(piece.transform.position) : piece.transform.position;
							Console.WriteLine(FormattableString.Invariant($"piece {piece.kindId} {at.x:0},{at.y:0}"));
						}
						break;
					case "show":
						Console.Write(screen());
						Console.WriteLine("--");
						break;
					case "quit":
						return 0;
					default:
						Console.WriteLine("commands: tap NAME, type NAME TEXT, slide NAME VALUE, pick NAME ITEM, swipe DIR, drag X,Y X,Y ..., pieces, back, away, debug, frames N, show, quit");
						break;
				}
			}
			if (EngineHost.QuitRequested)
			{
				Console.WriteLine("the game has quit");
			}
			return 0;
		}

		static int usage(string why)
		{
			Console.Error.WriteLine(why);
			Console.Error.WriteLine("usage: TelrorexHost --server http://127.0.0.1:PORT/ --save DIR [--link URL] [--hold title]");
			return 2;
		}

		/// <summary>The first active object of that name, in tree order, that takes taps (it has no collider, or one switched on).</summary>
		static GameObject tappable(string in_name)
		{
			// "NAME#k": the k-th of the objects of that name that take taps.
			int hash = in_name.LastIndexOf('#'), k = 1;
			if (hash > 0 && int.TryParse(in_name.Substring(hash + 1), out k))
			{
				in_name = in_name.Substring(0, hash);
			}
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				if (go.name != in_name)
				{
					continue;
				}
				Collider[] colliders = go.GetComponents<Collider>();
				if ((colliders.Length == 0 || Array.Exists(colliders, c => c.enabled)) && --k == 0)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>The component of the first active object of that name, in tree order.</summary>
		static T find<T>(string in_name) where T : Component
		{
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				if (go.name == in_name && go.GetComponent<T>() != null)
				{
					return go.GetComponent<T>();
				}
			}
			return null;
		}

		/// <summary>Runs frames until the screen has stayed the same, with nothing in progress, for IdleFrames frames
		/// (PlayIdleFrames while the player holds the board).</summary>
		static void settle()
		{
			string last = screen();
			int still = 0, clockStill = 0;
			for (int i = 0; i < MaxFrames && still < (Telrorex.PuzzleCursor.isControllable ? PlayIdleFrames : IdleFrames) && clockStill < ClockIdleFrames && !EngineHost.QuitRequested; i++)
			{
				EngineHost.Frame();
				string now = screen();
				bool quiet = idle();
				still = now == last && quiet ? still + 1 : 0;
				// A clock on screen (a countdown) changes only its digits: that counts as still after a while.
				clockStill = digitless(now) == digitless(last) && quiet ? clockStill + 1 : 0;
				last = now;
			}
		}

		static string digitless(string in_text)
		{
			return System.Text.RegularExpressions.Regex.Replace(in_text, "[0-9]", "#");
		}

		/// <summary>No scene change, fade, UI command, finger on the screen or server request is in progress.</summary>
		static bool idle()
		{
			if (!Framework.SceneManager.IsDone || !Framework.Fade.IsDone || Framework.UiManager.IsExecutingCommand || EngineHost.Touching)
			{
				return false;
			}
			foreach (Framework.SimServerComm comm in UnityEngine.Object.FindObjectsOfType<Framework.SimServerComm>())
			{
				if (comm.isCommunicating)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The label texts of the active objects in tree order ("name: text"), and their buttons ("[name]").</summary>
		static string screen()
		{
			StringBuilder text = new StringBuilder("scene: " + Framework.SceneManager.CurrentScene.name + "\n");
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					text.Append(go.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
				}
				// A web view shows its page (no page is drawn here: its address stands for it).
				Telrorex.ActionWebView page = go.GetComponent<Telrorex.ActionWebView>();
				if (page != null && page.Visibility)
				{
					text.Append(go.name).Append(": page ").Append(page.m_URL).Append('\n');
				}
				UIButton button = go.GetComponent<UIButton>();
				if (button != null && button.enabled)
				{
					text.Append('[').Append(go.name).Append("]\n");
				}
			}
			foreach (string item in EngineHost.GuiItems)
			{
				text.Append(item.StartsWith("[") ? item : "gui: " + item).Append('\n');
			}
			// What the game offered the phone's share sheet.
			foreach (string shared in ShareBunch.Offered)
			{
				text.Append("shared: ").Append(shared).Append('\n');
			}
			return text.ToString();
		}
	}
}
