using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>
	/// The game-server stand-in (stubs/server), started once for the test run as its own process on a free
	/// port of 127.0.0.1, with its accounts in a temporary folder. Each test logs in as a new account.
	/// </summary>
	public static class ServerFixture
	{
		static Process s_process;
		static string s_url;

		public static string Url
		{
			get
			{
				if (s_url == null)
				{
					start();
				}
				return s_url;
			}
		}

		static void start()
		{
			string dll = Path.Combine(AppContext.BaseDirectory, "server", "TelrorexServer.dll");
			string data = Path.Combine(Path.GetTempPath(), "telrorex-test-server-" + Guid.NewGuid().ToString("N"));
			var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" --port 0 --data \"{data}\"")
			{
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			s_process = Process.Start(psi);
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { s_process.Kill(); } catch (InvalidOperationException) { } };
			for (string line; (line = s_process.StandardOutput.ReadLine()) != null; )
			{
				if (line.StartsWith("listening on "))
				{
					s_url = line.Substring("listening on ".Length).Trim();
					return;
				}
			}
			throw new InvalidOperationException("the server stand-in did not start");
		}
	}
}
