using System;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// SeManagerBase keyed by the game's SE id enum T. With no manager on the resident sound object Play does
	/// nothing and gives null.
	/// </summary>
	public abstract class CriSeManager<T> : SeManagerBase where T : struct
	{
		/// <summary>
		/// Null when the id has no cue.
		/// </summary>
		public static HandleOfSE Play(T in_id)
		{
			return s_instance != null ? s_instance.play(Convert.ToInt32(in_id)) : null;
		}
	}
}
