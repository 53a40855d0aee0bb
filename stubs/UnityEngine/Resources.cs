// Engine stand-in (UnityEngine): Resources. The repository holds no assets: a path loads a placeholder, a blank
// GameObject named after the file that carries the components EngineHost.RegisterPrefab named for it, or a
// blank asset of the asked type (texture, font, ScriptableObject).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), Object> s_assets = new Dictionary<(Type, string), Object>();
		internal static readonly Dictionary<string, Type[]> prefabTable = new Dictionary<string, Type[]>();

		internal static string AssetName(string path)
		{
			return Path.GetFileNameWithoutExtension((path ?? "").Replace('\\', '/').TrimEnd('/').Split('/')[^1]);
		}

		internal static GameObject Placeholder(string path)
		{
			path = path ?? "";
			if (s_prefabs.TryGetValue(path, out GameObject go) && !go.m_destroyed) return go;
			string name = AssetName(path);
			go = new GameObject(name, true);
			if (prefabTable.TryGetValue(name, out Type[] components))
			{
				foreach (Type t in components) go.AddComponent(t);
			}
			Cloner.Fill(go, 0);
			return s_prefabs[path] = go;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance ?? typeof(Object);
			if (t == typeof(Object) || t == typeof(GameObject)) return Placeholder(path);
			if (typeof(Component).IsAssignableFrom(t)) return Placeholder(path).GetComponent(t);
			if (t.IsAbstract) return null;
			if (s_assets.TryGetValue((t, path), out Object a) && a) return a;
			a = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
			a.m_name = AssetName(path);
			return s_assets[(t, path)] = a;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// The request is done before it is returned and its asset is already loaded, unlike Unity,
		/// where the request completes asynchronously.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { m_asset = Load(path, type), m_isDone = true }; }

		/// <summary>
		/// This is done at once and frees nothing, unlike Unity, which unloads unreferenced assets
		/// asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_isDone = true }; }
		/// <summary>
		/// This does nothing here, unlike Unity, which frees the asset's loaded data.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		internal static void Reset()
		{
			foreach (GameObject go in s_prefabs.Values) World.Walk(go, g => { g.m_destroyed = true; foreach (Component c in g.m_components) c.m_destroyed = true; }, true);
			s_prefabs.Clear();
			s_assets.Clear();
		}
	}
}
