// Engine stand-in (UnityEngine): assets that hold no data here: ScriptableObject (created with CreateInstance,
// which calls Awake/OnEnable as the engine does), blank textures (LoadImage reads only the size of a PNG) and fonts.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Call(so, "Awake");
			Messages.Call(so, "OnEnable");
			return so;
		}
	}

	public class Texture : Object
	{
		[SerializeField] internal int m_width, m_height;
		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { m_width = width; m_height = height; }

		/// <summary>Takes the size from PNG data; false (texture unchanged) for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
			m_width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			m_height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { m_name = name; }

		/// <summary>A blank font has no glyph table; every character counts as drawable.</summary>
		public bool HasCharacter(char c) { return true; }
	}
}
