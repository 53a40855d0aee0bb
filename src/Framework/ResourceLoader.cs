using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Loads assets by their project path ("Assets/Resources/Prefabs/X.prefab", also written with
	/// backslashes, or a path under Resources without its extension). Assets come as bundles
	/// downloaded from the asset URL (AssetBundleManager); a loaded asset is the engine's.
	/// </summary>
	public static class ResourceLoader
	{
		const string RESOURCES_FOLDER = "Resources/";

		/// <summary>Whether assets have to be downloaded (as bundles) before they can be loaded.</summary>
		public static bool NeedDownloadData
		{
			get { return true; }
		}

		public static T Load<T>(string in_path) where T : Object
		{
			return Resources.Load<T>(resourcesPath(in_path));
		}

		/// <summary>A copy of the loaded asset in the scene, or null when there is no such asset.</summary>
		public static T Instantiate<T>(string in_path) where T : Object
		{
			T asset = Load<T>(in_path);
			return asset == null ? null : Object.Instantiate(asset);
		}

		/// <summary>The path as Resources names it: after the Resources folder, without the extension.</summary>
		static string resourcesPath(string in_path)
		{
			string path = in_path.Replace('\\', '/');
			int folder = path.LastIndexOf(RESOURCES_FOLDER);
			if (folder >= 0)
			{
				path = path.Substring(folder + RESOURCES_FOLDER.Length);
			}
			int dot = path.LastIndexOf('.');
			if (dot > path.LastIndexOf('/'))
			{
				path = path.Substring(0, dot);
			}
			return path;
		}
	}
}
