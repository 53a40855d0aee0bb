// Engine stand-in (UnityEngine): Debug writes to the console (standard error) and tells
// Application.logMessageReceived, as the engine's log does.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// Fixed at false here; in Unity it is true in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		internal static void Write(LogType type, string text, string stack)
		{
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "Error: ";
			Console.Error.WriteLine(prefix + text);
			Application.Report(text, stack ?? "", type);
		}

		public static void Log(object message) { Write(LogType.Log, Convert.ToString(message), null); }
		/// <summary>
		/// The context object is ignored here; Unity uses it to link the console message to that
		/// object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace); Console.Error.WriteLine(exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Convert.ToString(message), null); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
	}
}
