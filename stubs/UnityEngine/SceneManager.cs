// Engine stand-in (UnityEngine.SceneManagement): scene loading by name. The load happens at the start of the next
// frame: every object not kept by DontDestroyOnLoad goes (not for Additive), then the builder that the host
// registered for the name (EngineHost.RegisterScene) makes the scene's objects. Objects belong to the scene
// whose builder made them, or else to the active scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string m_name;
		public string name { get { return m_name; } }
		public bool isLoaded { get { return !string.IsNullOrEmpty(m_name); } }
		public bool IsValid() { return isLoaded; }

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject r in World.roots) if (!r.m_dontDestroy && r.m_scene == m_name) l.Add(r);
			return l.ToArray();
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { m_name = World.activeScene }; }
		public static void LoadScene(string sceneName) { World.LoadScene(sceneName, false); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { World.LoadScene(sceneName, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return World.LoadScene(sceneName, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return World.LoadScene(sceneName, mode == LoadSceneMode.Additive); }

		/// <summary>The objects that the builder of that scene made go at once.</summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return World.UnloadScene(sceneName); }
	}
}
