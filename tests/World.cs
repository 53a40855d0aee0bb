using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A fresh engine world in its own save folder for each test.</summary>
	public abstract class World : IDisposable
	{
		protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "telrorex-test-" + Guid.NewGuid().ToString("N"));

		/// <summary>The errors and exceptions the game logged during the test.</summary>
		protected readonly List<string> errors = new List<string>();

		protected World()
		{
			Directory.CreateDirectory(saveDir);
			EngineHost.Reset(saveDir);
			CriAtomHost.Reset();
			Application.logMessageReceived += collect;
		}

		void collect(string in_text, string in_stack, LogType in_type)
		{
			if (in_type == LogType.Error || in_type == LogType.Exception)
			{
				errors.Add(in_text);
			}
		}

		public virtual void Dispose()
		{
			Application.logMessageReceived -= collect;
			EngineHost.Reset(saveDir);
			try { Directory.Delete(saveDir, true); } catch (IOException) { }
		}
	}
}
