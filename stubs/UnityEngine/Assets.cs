// Engine stand-in (UnityEngine): assets that hold no data here: ScriptableObject (created with CreateInstance,
// which calls Awake/OnEnable as the engine does), blank textures (LoadImage reads only the size of a PNG; nothing is
// drawn, so ReadPixels reads black and EncodeToPNG writes a black image of the texture's size) and fonts.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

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

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			Put(header, 0, (uint)m_width);
			Put(header, 4, (uint)m_height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + 3 * m_width];
				for (int y = 0; y < m_height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4], crc = new byte[4];
			Put(len, 0, (uint)data.Length);
			byte[] typed = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
			Buffer.BlockCopy(data, 0, typed, 4, data.Length);
			uint c = 0xFFFFFFFF;
			foreach (byte x in typed)
			{
				c ^= x;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			Put(crc, 0, c ^ 0xFFFFFFFF);
			s.Write(len, 0, 4);
			s.Write(typed, 0, typed.Length);
			s.Write(crc, 0, 4);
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
