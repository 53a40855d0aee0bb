// Engine stand-in (UnityEngine): the scene and its frame loop. One frame: pending scene loads (a level's load ends with
// OnLevelWasLoaded to every script), clock, input, Start (before a script's first Update), Update, Animator ticks,
// Invoke calls, coroutines, LateUpdate, end-of-frame coroutines, then the objects that Destroy asked for go. All state
// is static; EngineHost.Reset clears it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	internal static class World
	{
		internal enum Phase { Outside, Update, EndOfFrame }

		internal sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, double at)> s_destroyQueue = new List<(Object, double)>();
		static readonly List<(string name, bool additive, AsyncOperation op)> s_sceneLoads = new List<(string, bool, AsyncOperation)>();
		internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static string activeScene = "";
		internal static string loadingScene;
		internal static Phase phase = Phase.Outside;
		static int s_realWork;

		// ---- walking the tree ----
		/// <summary>Pre-order over go and its descendants; inactive subtrees are left out unless includeInactive.</summary>
		internal static void Walk(GameObject go, Action<GameObject> f, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			f(go);
			foreach (Transform c in go.m_transform.m_children.ToArray())
			{
				if (includeInactive || c.m_go.m_activeSelf) Walk(c.m_go, f, includeInactive);
			}
		}

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Walk(r, l.Add, false);
			return l;
		}

		internal static IEnumerable<Object> FindActive(Type type)
		{
			foreach (GameObject g in ActiveObjects())
			{
				if (type.IsInstanceOfType(g)) { yield return g; continue; }
				foreach (Component c in g.m_components.ToArray())
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		// ---- lifecycle ----
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.m_awoken) return;
			mb.m_awoken = true;
			Messages.Call(mb, "Awake");
			if (!mb.m_destroyed && mb.m_enabled && mb.m_go.activeInHierarchy) CallEnable(mb);
		}

		internal static void CallEnable(MonoBehaviour mb)
		{
			if (mb.m_onEnableCalled) return;
			mb.m_onEnableCalled = true;
			Messages.Call(mb, "OnEnable");
		}

		internal static void CallDisable(MonoBehaviour mb)
		{
			if (!mb.m_onEnableCalled) return;
			mb.m_onEnableCalled = false;
			Messages.Call(mb, "OnDisable");
		}

		/// <summary>go has just become active in the scene: Awake (first time) and OnEnable down its active subtree.</summary>
		internal static void Activate(GameObject go)
		{
			List<GameObject> sub = new List<GameObject>();
			Walk(go, sub.Add, false);
			foreach (GameObject g in sub)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_destroyed || !g.InWorld || !g.activeInHierarchy) continue;
					if (!mb.m_awoken) Wake(mb);
					else if (mb.m_enabled) CallEnable(mb);
				}
			}
		}

		/// <summary>go has just become inactive: OnDisable down the subtree that was active; its coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			List<GameObject> sub = new List<GameObject> { go };
			foreach (Transform c in go.m_transform.m_children.ToArray())
			{
				if (c.m_go.m_activeSelf) Walk(c.m_go, sub.Add, true);
			}
			foreach (GameObject g in sub)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
					CallDisable(mb);
					Coroutines.Stop(mb, x => true);
				}
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float t)
		{
			if (!obj) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			GameObject go = obj as GameObject ?? (obj as Component)?.m_go;
			if ((object)go != null && go.m_isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ")."); return; }
			s_destroyQueue.Add((obj, Time.s_time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			if (obj is GameObject go) DestroyTree(go);
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				CallDisable(mb);
				Coroutines.Stop(mb, x => true);
				invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
				if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
			}
			c.m_go.m_components.Remove(c);
			c.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			List<GameObject> sub = new List<GameObject>();
			Walk(go, sub.Add, true);
			if (go.InWorld && go.activeInHierarchy) Deactivate(go);
			foreach (GameObject g in sub)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					Coroutines.Stop(mb, x => true);
					invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
					if (mb.m_awoken && !mb.m_destroyed) Messages.Call(mb, "OnDestroy");
				}
			}
			if (!go.m_destroyed) go.m_transform.Detach();
			foreach (GameObject g in sub) MarkDestroyed(g);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.m_destroyed = true;
			foreach (Component c in g.m_components) c.m_destroyed = true;
		}

		static void RunDestroyQueue()
		{
			List<(Object obj, double at)> due = s_destroyQueue.FindAll(e => e.at <= Time.s_time + 1e-6);
			s_destroyQueue.RemoveAll(e => e.at <= Time.s_time + 1e-6);
			foreach (var e in due) DestroyNow(e.obj);
		}

		// ---- invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.s_time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.m_destroyed) { invokes.Remove(e); continue; }
				if (e.at > Time.s_time + 1e-6) continue;
				if (e.repeat > 0f) e.at += e.repeat;
				else invokes.Remove(e);
				var m = Messages.Find(e.owner.GetType(), e.method, 0);
				if (m != null) Messages.Invoke(m, e.owner, null);
				else Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		// ---- scenes ----
		internal static AsyncOperation LoadScene(string name, bool additive)
		{
			if (name == null || !sceneBuilders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings (no builder registered).");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			s_sceneLoads.Add((name, additive, op));
			return op;
		}

		static void RunSceneLoads()
		{
			while (s_sceneLoads.Count > 0)
			{
				var (name, additive, op) = s_sceneLoads[0];
				s_sceneLoads.RemoveAt(0);
				Action builder = sceneBuilders[name];
				if (!additive)
				{
					foreach (GameObject r in roots.ToArray())
					{
						if (!r.m_dontDestroy) DestroyNow(r);
					}
					activeScene = name;
				}
				loadingScene = name;
				try
				{
					builder();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					loadingScene = null;
				}
				if (!additive)
				{
					// After a level's load, every script in the world is told its index (the order the builders were registered in).
					object[] level = { new List<string>(sceneBuilders.Keys).IndexOf(name) };
					foreach (GameObject g in ActiveObjects())
					{
						foreach (Component c in g.m_components.ToArray())
						{
							System.Reflection.MethodInfo m = c is MonoBehaviour mb && Live(mb) ? Messages.Find(mb.GetType(), "OnLevelWasLoaded", 1) : null;
							if (m != null) Messages.Invoke(m, c, level);
						}
					}
				}
				op.m_isDone = true;
			}
		}

		/// <summary>
		/// The scene's objects go at once and the operation comes back already done, unlike Unity's
		/// UnloadSceneAsync, whose unloading finishes over later frames.
		/// </summary>
		internal static AsyncOperation UnloadScene(string name)
		{
			foreach (GameObject r in roots.ToArray())
			{
				if (r.m_scene == name && !r.m_dontDestroy) DestroyNow(r);
			}
			return new AsyncOperation { m_isDone = true };
		}

		// ---- the frame ----
		internal static void RealWorkBegin() { Interlocked.Increment(ref s_realWork); }
		internal static void RealWorkEnd() { Interlocked.Decrement(ref s_realWork); }

		static bool Live(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_enabled && mb.m_awoken && mb.m_go.InWorld && mb.m_go.activeInHierarchy;
		}

		internal static void Frame(float step)
		{
			if (phase != Phase.Outside) throw new InvalidOperationException("Frame() called inside a frame");
			if (Volatile.Read(ref s_realWork) > 0) Thread.Sleep(10);
			RunSceneLoads();
			Time.Advance(step);
			Input.BeginFrame();
			phase = Phase.Update;
			try
			{
				List<MonoBehaviour> scripts = new List<MonoBehaviour>();
				List<Animator> animators = new List<Animator>();
				foreach (GameObject g in ActiveObjects())
				{
					foreach (Component c in g.m_components)
					{
						if (c is MonoBehaviour mb) scripts.Add(mb);
						else if (c is Animator a) animators.Add(a);
					}
				}
				foreach (MonoBehaviour mb in scripts)
				{
					if (!Live(mb) || mb.m_started) continue;
					mb.m_started = true;
					if (Messages.Call(mb, "Start") is System.Collections.IEnumerator routine && Live(mb)) Coroutines.Start(mb, routine, null);
				}
				// There is no FixedUpdate pass in this loop, so a script's FixedUpdate is never
				// called here, unlike Unity, which calls it on a fixed timestep ahead of Update.
				foreach (MonoBehaviour mb in scripts)
				{
					if (Live(mb) && mb.m_started) Messages.Call(mb, "Update");
				}
				foreach (Animator a in animators)
				{
					if (!a.m_destroyed && a.m_enabled && a.m_go.activeInHierarchy) a.Tick();
				}
				RunInvokes();
				Coroutines.Run(false);
				foreach (MonoBehaviour mb in scripts)
				{
					if (Live(mb) && mb.m_started) Messages.Call(mb, "LateUpdate");
				}
				GUI.BeginPass();
				// OnGUI runs once per frame in this stub, unlike Unity, which calls it at least
				// twice a frame (a layout event and a repaint event) and again for each input
				// event.
				foreach (MonoBehaviour mb in scripts)
				{
					if (Live(mb) && mb.m_started) Messages.Call(mb, "OnGUI");
				}
				GUI.EndPass();
				phase = Phase.EndOfFrame;
				Coroutines.Run(true);
				RunDestroyQueue();
			}
			finally
			{
				phase = Phase.Outside;
			}
		}

		/// <summary>A fresh world: every object goes (without callbacks), queues and the clock start over.</summary>
		internal static void Reset()
		{
			foreach (GameObject r in roots.ToArray())
			{
				Walk(r, MarkDestroyed, true);
			}
			roots.Clear();
			invokes.Clear();
			s_destroyQueue.Clear();
			s_sceneLoads.Clear();
			Coroutines.all.Clear();
			activeScene = "";
			loadingScene = null;
			phase = Phase.Outside;
			Time.Reset();
			Input.Reset();
		}
	}
}
