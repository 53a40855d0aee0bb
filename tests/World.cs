using System;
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

		protected World()
		{
			Directory.CreateDirectory(saveDir);
			EngineHost.Reset(saveDir);
			CriAtomHost.Reset();
		}

		public virtual void Dispose()
		{
			EngineHost.Reset(saveDir);
			try { Directory.Delete(saveDir, true); } catch (IOException) { }
		}
	}
}
