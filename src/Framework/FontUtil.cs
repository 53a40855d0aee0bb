using System.Text;
using UnityEngine;

namespace Framework
{
	/// <summary>Font helpers.</summary>
	public static class FontUtil
	{
		/// <summary>
		/// The text with every character the font cannot draw replaced by in_replacement. A
		/// surrogate pair (a character outside the font's 16-bit range) becomes one replacement;
		/// line breaks are kept. Without a font the text is returned as it is.
		/// </summary>
		public static string ReplaceUndrawable(Font in_font, string in_text, char in_replacement = '?')
		{
			if (in_font == null || string.IsNullOrEmpty(in_text))
			{
				return in_text;
			}
			StringBuilder result = new StringBuilder(in_text.Length);
			for (int i = 0; i < in_text.Length; ++i)
			{
				char c = in_text[i];
				if (char.IsHighSurrogate(c) && i + 1 < in_text.Length && char.IsLowSurrogate(in_text[i + 1]))
				{
					++i;
					result.Append(in_replacement);
				}
				else if (c == '\n' || c == '\r' || in_font.HasCharacter(c))
				{
					result.Append(c);
				}
				else
				{
					result.Append(in_replacement);
				}
			}
			return result.ToString();
		}
	}
}
