// Engine stand-in (UnityEngine): Application, Screen and SystemInfo for an Android phone. Quit only sets a flag that
// the host reads (EngineHost.QuitRequested); OpenURL records the address and opens nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		internal static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-standin-data");
		internal static bool s_quit;
		internal static readonly List<string> s_openedUrls = new List<string>();

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		public static string persistentDataPath { get { return s_persistentDataPath; } }
		/// <summary>
		/// The platform is always Android in this stub, whatever the host runs on, unlike Unity,
		/// which reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get { return "1.0"; } }
		public static string identifier { get { return "com.example.telrorex"; } }
		/// <summary>
		/// Always Japanese in this stub, unlike Unity, which gives the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get { return World.activeScene; } }

		public static void Quit() { s_quit = true; }
		public static void OpenURL(string url) { s_openedUrls.Add(url); }

		public static void LoadLevel(string name) { World.LoadScene(name, false); }
		public static void LoadLevelAdditive(string name) { World.LoadScene(name, true); }

		internal static void Report(string text, string stack, LogType type)
		{
			LogCallback cb = logMessageReceived;
			if (cb != null) cb(text, stack, type);
		}

		internal static void Reset(string path)
		{
			s_persistentDataPath = path;
			Directory.CreateDirectory(path);
			s_quit = false;
			s_openedUrls.Clear();
			targetFrameRate = 30;
			runInBackground = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 640 by 1136 in this stub, unlike Unity, which reports the current screen size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class SystemInfo
	{
		static string s_id;

		/// <summary>A random identifier made once per save folder and kept in it.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_id != null) return s_id;
				string file = Path.Combine(Application.persistentDataPath, "device_id.txt");
				if (File.Exists(file)) s_id = File.ReadAllText(file).Trim();
				if (string.IsNullOrEmpty(s_id))
				{
					s_id = Guid.NewGuid().ToString("N");
					Directory.CreateDirectory(Application.persistentDataPath);
					File.WriteAllText(file, s_id);
				}
				return s_id;
			}
		}

		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Android OS 9 / API-28 (stand-in)"; } }
		public static int systemMemorySize { get { return 2048; } }

		internal static void Reset() { s_id = null; }
	}
}
