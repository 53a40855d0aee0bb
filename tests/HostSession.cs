using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The program as the README starts it: the host (host/) in its own process, pointed at the server stand-in
	/// (ServerFixture), with a save folder of its own. Each command is followed by `show`; Do gives the screen
	/// (the scene, then "name: text" per label and "[name]" per button) and what the host said about the command.
	/// </summary>
	public sealed class HostSession : IDisposable
	{
		readonly Process m_process;
		public readonly string saveDir;
		public string screen { get; private set; }

		/// <summary>A new device (empty save folder), or an earlier session's device when in_saveDir is given; in_link is a
		/// link that the app is opened from; in_server another server stand-in's URL; in_holdAtTitle holds the game's data at
		/// the title until the command load (--hold title).</summary>
		public HostSession(string in_saveDir = null, string in_link = null, string in_server = null, bool in_holdAtTitle = false)
		{
			saveDir = in_saveDir ?? Path.Combine(Path.GetTempPath(), "telrorex-host-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(saveDir);
			string dll = Path.Combine(AppContext.BaseDirectory, "host", "TelrorexHost.dll");
			var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" --server {in_server ?? ServerFixture.Url} --save \"{saveDir}\"" + (in_link != null ? $" --link \"{in_link}\"" : "") + (in_holdAtTitle ? " --hold title" : ""))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			m_process = Process.Start(psi);
			m_process.ErrorDataReceived += (s, e) => { };
			m_process.BeginErrorReadLine();
			Do("show");
		}

		/// <summary>Runs the command (tap NAME, type NAME TEXT, swipe DIR, back, frames N) and gives the screen after it.</summary>
		public string Do(string in_command)
		{
			if (in_command != "show")
			{
				m_process.StandardInput.WriteLine(in_command);
			}
			m_process.StandardInput.WriteLine("show");
			var text = new StringBuilder();
			for (string line; (line = m_process.StandardOutput.ReadLine()) != null && line != "--"; )
			{
				text.Append(line).Append('\n');
			}
			screen = text.ToString();
			return screen;
		}

		/// <summary>Taps the object and fails the test when the host finds none that takes taps.</summary>
		public string Tap(string in_name)
		{
			string after = Do("tap " + in_name);
			Assert.DoesNotContain("no active object can be tapped by that name", after);
			return after;
		}

		/// <summary>Closes what the session's later Homes put up at the start (the news, the notices' page) by their return buttons.</summary>
		public void CloseStartupPopups()
		{
			while (screen.Contains("[return_btn]"))
			{
				Tap("return_btn");
			}
		}

		public void Dispose()
		{
			try
			{
				m_process.StandardInput.WriteLine("quit");
				if (!m_process.WaitForExit(10000))
				{
					m_process.Kill();
				}
			}
			catch (InvalidOperationException) { }
			catch (IOException) { }
		}
	}
}
