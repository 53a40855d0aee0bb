using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Textures from the web (banners), kept in memory by their path under textureDirectoryURL
	/// and on disk by their full URL, so a new directory (another language) downloads anew.
	/// LoadTexure gives a handler that is done once the texture is in textureDictionary (or could
	/// not be had). The loads run on a resident object of their own.
	/// </summary>
	public class WebTextureLoader : MonoBehaviour
	{
		public class TextureData
		{
			public Texture2D textrue;
		}

		public class LoadWebTextureDataHandler
		{
			public bool isDone { get; internal set; }
		}

		const string CACHE_FOLDER = "WebTexture";
		// The game's usual network timeout (NetworkContextObject.timeoutMsec).
		const float TIMEOUT_SECONDS = 15.0f;

		static WebTextureLoader s_runner;

		public static readonly Dictionary<string, TextureData> textureDictionary = new Dictionary<string, TextureData>();

		public static string textureDirectoryURL = string.Empty;

		public static LoadWebTextureDataHandler LoadTexure(string in_path)
		{
			LoadWebTextureDataHandler handler = new LoadWebTextureDataHandler();
			if (textureDictionary.ContainsKey(in_path))
			{
				handler.isDone = true;
				return handler;
			}
			if (s_runner == null)
			{
				GameObject obj = new GameObject("WebTextureLoader");
				DontDestroyOnLoad(obj);
				s_runner = obj.AddComponent<WebTextureLoader>();
			}
			s_runner.StartCoroutine(load(textureDirectoryURL + in_path, in_path, handler));
			return handler;
		}

		/// <summary>Forgets the textures in memory; the files stay.</summary>
		public static void RemoveCachedTextures()
		{
			foreach (TextureData data in textureDictionary.Values)
			{
				if (data.textrue != null)
				{
					Destroy(data.textrue);
				}
			}
			textureDictionary.Clear();
		}

		/// <summary>Deletes the downloaded files and forgets the textures.</summary>
		public static void DeleteAllFiles()
		{
			RemoveCachedTextures();
			if (Directory.Exists(cacheFolder))
			{
				Directory.Delete(cacheFolder, true);
			}
		}

		static string cacheFolder
		{
			get { return Path.Combine(Application.persistentDataPath, CACHE_FOLDER); }
		}

		static IEnumerator load(string in_url, string in_path, LoadWebTextureDataHandler io_handler)
		{
			string file = Path.Combine(cacheFolder, System.Uri.EscapeDataString(in_url));
			byte[] bytes = null;
			if (File.Exists(file))
			{
				bytes = File.ReadAllBytes(file);
			}
			else
			{
				HTTP.Request request = null;
				try
				{
					request = new HTTP.Request("GET", in_url);
					request.timeout = TIMEOUT_SECONDS;
					request.Send();
				}
				catch (System.UriFormatException)
				{
					// No directory URL set yet: there is nothing to fetch.
					request = null;
				}
				while (request != null && !request.isDone)
				{
					yield return null;
				}
				if (request != null && request.exception == null && request.response.status == 200)
				{
					bytes = request.response.Bytes;
					Directory.CreateDirectory(cacheFolder);
					File.WriteAllBytes(file, bytes);
				}
			}

			if (bytes != null)
			{
				Texture2D texture = new Texture2D(2, 2);
				if (texture.LoadImage(bytes))
				{
					textureDictionary[in_path] = new TextureData { textrue = texture };
				}
			}
			io_handler.isDone = true;
		}
	}
}
