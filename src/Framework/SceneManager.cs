using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Scene changes with a stack. ChangeScene loads a scene by name (a level replaces the loaded
	/// scenes, an additive object scene is loaded on top of them) and keeps it with its arguments;
	/// with the stack flag the scene is pushed over the current one, otherwise it takes its place.
	/// BackScene leaves the current scene and returns to the one below it. Requests run one after
	/// another on a resident object, fading through Fade; IsDone tells that none is left.
	/// </summary>
	public class SceneManager : MonoBehaviour
	{
		public enum Type
		{
			Level,
			AdditiveObject,
		}

		/// <summary>A scene to go to (set in the inspector) or one on the stack, with its arguments.</summary>
		[Serializable]
		public class Scene
		{
			public string name;
			public Type type;
			public bool stack;

			[NonSerialized]
			KeyValuePair<string, object>[] m_args;

			public Scene()
			{
			}

			public Scene(string in_name, Type in_type, bool in_stack, KeyValuePair<string, object>[] in_args)
			{
				name = in_name;
				type = in_type;
				stack = in_stack;
				m_args = in_args;
			}

			/// <summary>The argument passed under the key, or the default when there is none of type T.</summary>
			public T GetArgValue<T>(string in_key, T in_default = default(T))
			{
				if (m_args != null)
				{
					foreach (KeyValuePair<string, object> arg in m_args)
					{
						if (arg.Key == in_key && arg.Value is T)
						{
							return (T)arg.Value;
						}
					}
				}
				return in_default;
			}
		}

		static SceneManager s_runner;

		readonly List<Scene> m_stack = new List<Scene>();
		readonly Queue<IEnumerator> m_requests = new Queue<IEnumerator>();

		/// <summary>The scene on top of the stack; before any change, the scene the engine has loaded.</summary>
		public static Scene CurrentScene
		{
			get
			{
				if (s_runner == null)
				{
					return activeScene();
				}
				return s_runner.m_stack[s_runner.m_stack.Count - 1];
			}
		}

		public static bool IsDone
		{
			get { return s_runner == null || s_runner.m_requests.Count == 0; }
		}

		/// <summary>
		/// Goes to the named scene. fadeOutResolvedScene fades the screen to black before the
		/// load and fadeInStartScene fades it back in after it (a scene that fades itself in
		/// passes false); unloadUnusedAssets and collectGarbage free what the left scene held.
		/// </summary>
		public static void ChangeScene(string in_name, Type in_type, bool in_stack = false, float in_fadeTime = 0.0f,
			bool in_fadeInStartScene = false, bool in_unloadUnusedAssets = false, bool in_collectGarbage = false,
			bool in_fadeOutResolvedScene = false, params KeyValuePair<string, object>[] in_args)
		{
			SceneManager runner = getRunner();
			Scene scene = new Scene(in_name, in_type, in_stack, in_args);
			runner.request(runner.change(scene, in_fadeTime, in_fadeInStartScene, in_unloadUnusedAssets, in_collectGarbage, in_fadeOutResolvedScene));
		}

		/// <summary>Leaves the current scene for the one below it on the stack; nothing happens when there is none.</summary>
		public static void BackScene(float in_fadeTime = 0.0f, bool in_fadeIn = false, bool in_fadeOut = false, bool in_unloadUnusedAssets = false)
		{
			SceneManager runner = getRunner();
			runner.request(runner.back(in_fadeTime, in_fadeIn, in_fadeOut, in_unloadUnusedAssets));
		}

		static Scene activeScene()
		{
			return new Scene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, Type.Level, false, null);
		}

		static SceneManager getRunner()
		{
			if (s_runner == null)
			{
				GameObject obj = new GameObject("SceneManager");
				DontDestroyOnLoad(obj);
				s_runner = obj.AddComponent<SceneManager>();
				s_runner.m_stack.Add(activeScene());
			}
			return s_runner;
		}

		void request(IEnumerator in_job)
		{
			m_requests.Enqueue(in_job);
			if (m_requests.Count == 1)
			{
				StartCoroutine(process());
			}
		}

		IEnumerator process()
		{
			while (m_requests.Count > 0)
			{
				yield return m_requests.Peek();
				m_requests.Dequeue();
			}
		}

		IEnumerator change(Scene in_scene, float in_fadeTime, bool in_fadeIn, bool in_unloadUnusedAssets, bool in_collectGarbage, bool in_fadeOut)
		{
			if (in_fadeOut)
			{
				yield return fade(Color.black, in_fadeTime);
			}
			// The load waits for the next frame, so it never runs inside the caller's own frame.
			yield return null;

			if (!in_scene.stack)
			{
				m_stack.RemoveAt(m_stack.Count - 1);
			}
			m_stack.Add(in_scene);
			load(in_scene);
			yield return null;

			yield return cleanUp(in_unloadUnusedAssets, in_collectGarbage);
			if (in_fadeIn)
			{
				yield return fade(Color.clear, in_fadeTime);
			}
		}

		IEnumerator back(float in_fadeTime, bool in_fadeIn, bool in_fadeOut, bool in_unloadUnusedAssets)
		{
			if (m_stack.Count < 2)
			{
				yield break;
			}
			if (in_fadeOut)
			{
				yield return fade(Color.black, in_fadeTime);
			}
			yield return null;

			Scene left = m_stack[m_stack.Count - 1];
			m_stack.RemoveAt(m_stack.Count - 1);
			if (left.type == Type.AdditiveObject)
			{
				UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(left.name);
			}
			else
			{
				// The level below is loaded again, with the additive scenes that stood on it.
				int level = m_stack.FindLastIndex(scene => scene.type == Type.Level);
				for (int i = Math.Max(level, 0); i < m_stack.Count; ++i)
				{
					load(m_stack[i]);
				}
			}
			yield return null;

			yield return cleanUp(in_unloadUnusedAssets, false);
			if (in_fadeIn)
			{
				yield return fade(Color.clear, in_fadeTime);
			}
		}

		static void load(Scene in_scene)
		{
			if (in_scene.type == Type.AdditiveObject)
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene(in_scene.name, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			}
			else
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene(in_scene.name);
			}
		}

		static IEnumerator cleanUp(bool in_unloadUnusedAssets, bool in_collectGarbage)
		{
			if (in_unloadUnusedAssets)
			{
				AsyncOperation op = Resources.UnloadUnusedAssets();
				while (!op.isDone)
				{
					yield return null;
				}
			}
			if (in_collectGarbage)
			{
				GC.Collect();
			}
		}

		static IEnumerator fade(Color in_color, float in_time)
		{
			Fade.Start(in_color, in_time);
			while (!Fade.IsDone)
			{
				yield return null;
			}
		}
	}
}
