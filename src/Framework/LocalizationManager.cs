namespace Framework
{
	/// <summary>
	/// The game's language. The language id is kept in the saved values (SaveContext.language)
	/// and indexes language_names and the language codes; texts come from the widget library's
	/// loaded table (Localization), which gives the key back when it has no text for it.
	/// </summary>
	public static class LocalizationManager
	{
		/// <summary>Language names by id (the order of GameDef.eLANGUAGE).</summary>
		public static readonly string[] language_names = { "japanese", "english", "simplified_chinese", "traditional_chinese", "thai" };

		static readonly string[] s_languageCodes = { "ja", "en", "sc", "tc", "th" };

		/// <summary>The current language's name; setting it switches the language and tells every screen (OnLocalize).</summary>
		public static string language
		{
			get { return language_names[GetLanguageId()]; }
			set
			{
				SetLanguageNoBroadcast(value);
				UIRoot.Broadcast("OnLocalize");
			}
		}

		/// <summary>Switches the language without telling the screens.</summary>
		public static void SetLanguageNoBroadcast(string in_language)
		{
			SaveContext.language = GetLanguageId(in_language);
			Localization.language = language_names[SaveContext.language];
		}

		public static int GetLanguageId()
		{
			int id = SaveContext.language;
			return (id >= 0 && id < language_names.Length) ? id : 0;
		}

		/// <summary>The id of the named language; 0 for a name that is not known.</summary>
		public static int GetLanguageId(string in_language)
		{
			int id = System.Array.IndexOf(language_names, in_language);
			return id >= 0 ? id : 0;
		}

		public static string GetLanguageCode()
		{
			return s_languageCodes[GetLanguageId()];
		}

		public static string Get(string in_key)
		{
			return Localization.Get(in_key);
		}
	}
}
