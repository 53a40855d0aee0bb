using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Saved values (kept in PlayerPrefs and written out at once) and the loading indicator.
	/// ShowIndicator(true/false) are counted, so the LoadingIndicator stays while any request holds
	/// it; ShowIndicatorForce(false) hides it whatever the count until ShowIndicatorForce(true).
	/// </summary>
	public static class SystemFunction
	{
		static int s_indicatorCount;
		static bool s_indicatorForceHidden;

		public static bool HasKey(string in_key)
		{
			return PlayerPrefs.HasKey(in_key);
		}

		public static string LoadString(string in_key, string in_default)
		{
			return PlayerPrefs.GetString(in_key, in_default);
		}

		public static void SaveString(string in_key, string in_value)
		{
			PlayerPrefs.SetString(in_key, in_value);
			PlayerPrefs.Save();
		}

		public static int LoadInt(string in_key, int in_default)
		{
			return PlayerPrefs.GetInt(in_key, in_default);
		}

		public static void SaveInt(string in_key, int in_value)
		{
			PlayerPrefs.SetInt(in_key, in_value);
			PlayerPrefs.Save();
		}

		public static void ShowIndicator(bool in_show)
		{
			bool shown = indicatorShown;
			s_indicatorCount = in_show ? s_indicatorCount + 1 : Mathf.Max(s_indicatorCount - 1, 0);
			apply(shown);
		}

		/// <summary>Hides (false) or lets show again (true); tells whether the shown state changed.</summary>
		public static bool ShowIndicatorForce(bool in_show)
		{
			bool shown = indicatorShown;
			s_indicatorForceHidden = !in_show;
			apply(shown);
			return shown != indicatorShown;
		}

		static bool indicatorShown
		{
			get { return s_indicatorCount > 0 && !s_indicatorForceHidden; }
		}

		static void apply(bool in_wasShown)
		{
			if (in_wasShown == indicatorShown)
			{
				return;
			}
			if (indicatorShown)
			{
				LoadingIndicator.Show();
			}
			else
			{
				LoadingIndicator.Hide();
			}
		}
	}
}
