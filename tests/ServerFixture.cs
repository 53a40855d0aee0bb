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
		static string s_url;

		public static string Url
		{
			get
			{
				if (s_url == null)
				{
					Start(Path.Combine(Path.GetTempPath(), "telrorex-test-server-" + Guid.NewGuid().ToString("N")), out s_url);
				}
				return s_url;
			}
		}

		/// <summary>A server stand-in with its accounts in the folder (a test's own, whose accounts the test may set up
		/// between starts); its URL.</summary>
		public static Process Start(string in_data, out string out_url)
		{
			string dll = Path.Combine(AppContext.BaseDirectory, "server", "TelrorexServer.dll");
			var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" --port 0 --data \"{in_data}\"")
			{
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			Process process = Process.Start(psi);
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { process.Kill(); } catch (InvalidOperationException) { } };
			for (string line; (line = process.StandardOutput.ReadLine()) != null; )
			{
				if (line.StartsWith("listening on "))
				{
					out_url = line.Substring("listening on ".Length).Trim();
					return process;
				}
			}
			throw new InvalidOperationException("the server stand-in did not start");
		}
	}
}
