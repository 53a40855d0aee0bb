/*
 * Runs the game's first-start asset downloads inside a throwaway MonoBehaviour whose coroutine
 * plays the engine's Start, while the test server's answer callback sends each requested path
 * through asset(). asset() builds each catalogue from the same byte arrays it serves, with their
 * sizes and SHA-256 hashes, so every stored file can be compared byte for byte under saveDir. The
 * first test runs the game twice on one save folder and counts server hits to show that stored
 * bundles are not fetched again. The theory faults a single request to one path and lets every
 * later request succeed, so the retry started from the dialog can finish.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Framework;
using Telrorex;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The asset downloads as HomeManager.Start makes them (DownloadUtil.FirstDownload: the fixed data, then the data
	/// of the revision the server named, with the progress bar and the chara_def category), against asset files the
	/// test's Listener serves under the asset URL.
	/// </summary>
	public class DownloadTests : NetWorld
	{
		const string REVISION = "7";
		/// <summary>
		/// Three distinct payloads; entry() hashes them, and the bad-bytes fault reverses s_first
		/// to get other bytes of the same length.
		/// </summary>
		static readonly byte[] s_fixed = Encoding.UTF8.GetBytes("fixed bundle"), s_first = Encoding.UTF8.GetBytes("first data bundle"), s_chara = Encoding.UTF8.GetBytes("chara bundle");

		sealed class HomeStart : MonoBehaviour
		{
			/// <summary>
			/// done is set only after every download coroutine has ended; the tests poll it.
			/// </summary>
			public bool withFixed, done;

			IEnumerator Start()
			{
				if (withFixed)
				{
					yield return StartCoroutine(DownloadUtil.FirstDownload(AssetBundleData.eMODE.FIXED));
				}
				// The callback loads the chara_def category after the revision data, which is why
				// chara/003.bundle is fetched even though it has no tag.
				yield return StartCoroutine(DownloadUtil.FirstDownload(AssetBundleData.eMODE.DOWNLOAD, progressBarPrefab: EngineHost.Placeholder("ProgressBar"),
					callback: () => AssetBundleManager.LoadStorageOrDownloadCategory("chara_def")));
				done = true;
			}
		}

		public DownloadTests() : base(typeof(AssetBundleManagerTelrorex))
		{
			EngineHost.RegisterPrefab("ProgressBar", typeof(DownloadProgress));
			// REVISION is also the folder that asset() answers under, so the requested paths have
			// to carry it.
			ABD.serverDataDirectory = REVISION;
		}

		/// <summary>
		/// Builds a catalogue row by string concatenation with no escaping, so the names must not
		/// hold quotes. For example, s_fixed ("fixed bundle") gives "size":12 and its lowercase hex
		/// SHA-256.
		/// </summary>
		static string entry(string name, string file, byte[] bytes, string tag, string category)
		{
			return "{\"name\":\"" + name + "\",\"file\":\"" + file + "\",\"size\":" + bytes.Length + ",\"hash\":\"" + Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant()
				+ "\",\"tag\":\"" + tag + "\",\"category\":\"" + category + "\"}";
		}

		/// <summary>
		/// The revision argument lets a fault serve the revision-7 catalogue claiming "6". The
		/// fixed catalogue always says "0", and any other path gets a 404.
		/// </summary>
		static Listener.Reply asset(string path, string revision)
		{
			switch (path)
			{
				case "/contents/fixed/AsblData.json":
					return Listener.Json("{\"revision\":\"0\",\"data\":[" + entry("Assets/Fixed/Title.prefab", "title.bundle", s_fixed, "fixed", "") + "]}");
				case "/contents/" + REVISION + "/AsblData.json":
					return Listener.Json("{\"revision\":\"" + revision + "\",\"data\":[" + entry("Assets/First/Home.prefab", "home/home.bundle", s_first, "first_data", "") + ","
						+ entry("Assets/Chara/Chara_003.prefab", "chara/003.bundle", s_chara, "", "chara_def") + "]}");
				case "/contents/fixed/title.bundle": return new Listener.Reply { body = s_fixed };
				case "/contents/" + REVISION + "/home/home.bundle": return new Listener.Reply { body = s_first };
				case "/contents/" + REVISION + "/chara/003.bundle": return new Listener.Reply { body = s_chara };
			}
			return new Listener.Reply { status = 404 };
		}

		HomeStart start(bool withFixed)
		{
			var home = new GameObject("HomeManager");
			// The object stays inactive until withFixed is set, so the component wakes with the
			// field already in place.
			home.SetActive(false);
			home.AddComponent<HomeStart>().withFixed = withFixed;
			home.SetActive(true);
			return home.GetComponent<HomeStart>();
		}

		void assertStored()
		{
			// The first_data-tagged bundle is expected under first_data/, and the chara_def bundle
			// (empty tag) under data/.
			Assert.Equal(s_first, File.ReadAllBytes(Path.Combine(saveDir, "AssetBundle", "first_data", "home", "home.bundle")));
			Assert.Equal(s_chara, File.ReadAllBytes(Path.Combine(saveDir, "AssetBundle", "data", "chara", "003.bundle")));
		}

		[Fact]
		public void FirstStartStoresTheDataAndASecondStartFetchesNothingAgain()
		{
			server.answer = (hit, n) => asset(hit.path, REVISION);
			HomeStart first = start(true);
			Assert.True(EngineHost.RunUntil(() => first.done, 3000));
			Assert.Equal(s_fixed, File.ReadAllBytes(Path.Combine(saveDir, "AssetBundle", "fixed", "title.bundle")));
			assertStored();
			// The first run fetches three bundles: one fixed, one first_data and one chara.
			Assert.Equal(3, server.Hits().Count(h => h.path.EndsWith(".bundle")));

			// The game starts again on the same device.
			EngineHost.Reset(saveDir);
			Boot(typeof(AssetBundleManagerTelrorex));
			HomeStart second = start(true);
			Assert.True(EngineHost.RunUntil(() => second.done, 3000));
			Assert.Equal(3, server.Hits().Count(h => h.path.EndsWith(".bundle")));
			// Four catalogue requests means the fixed and revision catalogues were each asked for
			// once per run, while the bundle count stayed at 3.
			Assert.Equal(4, server.Hits().Count(h => h.path.EndsWith("AsblData.json")));
			Assert.Empty(dialogs);
		}

		/// <summary>The catalogue or a file times out, the catalogue is of another revision than the server named, or a
		/// file is not the revision its catalogue names: the error dialog opens, and Yes tries again.</summary>
		[Theory]
		[InlineData("/contents/7/AsblData.json", "timeout", typeof(AssetBundleDownloadException), AssetBundleDownloadException.ERRORCODE.TIMEOUT)]
		[InlineData("/contents/7/AsblData.json", "revision 6", typeof(AssetBundleData.VersionMismatchException), null)]
		[InlineData("/contents/7/home/home.bundle", "timeout", typeof(AssetBundleDownloadException), AssetBundleDownloadException.ERRORCODE.TIMEOUT)]
		[InlineData("/contents/7/home/home.bundle", "other bytes", typeof(AssetBundleDownloadException), AssetBundleDownloadException.ERRORCODE.REVISION)]
		public void DownloadFaultOpensTheErrorDialogAndYesTriesAgain(string path, string fault, Type exception, AssetBundleDownloadException.ERRORCODE? code)
		{
			// The 2500 ms delay of the timeout fault exceeds this 1000 ms limit.
			NetworkContext.timeoutMsec = 1000;
			server.answer = (hit, n) =>
			{
				// The fault is served only when the path matches and n is 0; any other path, or a
				// later try, gets the normal answer.
				if (hit.path != path || n > 0) return asset(hit.path, REVISION);
				if (fault == "timeout") return new Listener.Reply { delayMs = 2500 };
				if (fault == "revision 6") return asset(hit.path, "6");
				// Same length as s_first, so the size in the catalogue still matches while the
				// bytes differ; the theory expects the REVISION error code here.
				return new Listener.Reply { body = s_first.Reverse().ToArray() };
			};
			HomeStart home = start(false);

			AnswerTheAnnouncement(exception);
			// Only the rows that name an error code check it on the first dialog's exception.
			if (code != null) Assert.Equal(code, ((AssetBundleDownloadException)dialogs[0].exception).errorCode);
			Assert.True(EngineHost.RunUntil(() => home.done, 3000));
			assertStored();
			// One dialog only: the try after Yes met no second fault.
			Assert.Single(dialogs);
		}
	}
}
