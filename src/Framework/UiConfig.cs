using System.Collections.Generic;

namespace Framework
{
	/// <summary>
	/// Settings shared by every UI. SE names the sound effect played for each kind of UI sound; a
	/// null or empty name means that sound plays nothing. The names are SE id names as
	/// SeManagerBase.Play takes them.
	/// </summary>
	public static class UiConfig
	{
		public enum eSE
		{
			Select,
			Yes,
			No,
		}

		private static readonly Dictionary<eSE, string> s_se = new Dictionary<eSE, string>
		{
			{ eSE.Select,	"sys_select" },
			{ eSE.Yes,		"sys_ok" },
			{ eSE.No,		"sys_ng" },
		};

		public static IDictionary<eSE, string> SE
		{
			get { return s_se; }
		}
	}
}
