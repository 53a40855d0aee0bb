// Engine stand-in (UnityEngine): GameObject, a named node of the object tree that carries components.
// AddComponent calls Awake/OnEnable at once when the object is active in the scene, later on its first activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		internal bool m_dontDestroy;
		internal string m_scene = World.loadingScene ?? World.activeScene;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset, bool register = true)
		{
			m_name = name ?? "";
			m_isAsset = asset;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			if (register && !asset) World.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				{
					if (!t.m_go.m_activeSelf) return false;
				}
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>True while the object is in the scene (not an asset, not destroyed).</summary>
		internal bool InWorld { get { return !m_isAsset && !m_destroyed; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (InWorld && was != now)
			{
				if (now) World.Activate(this);
				else World.Deactivate(this);
			}
		}

		/// <summary>
		/// Only compares the strings, so a tag that is not defined gives false in this stub, unlike
		/// Unity, which reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType) || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + m_name);
				return null;
			}
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (req != null && !req.IsAbstract && (object)GetComponent(req) == null) AddComponent(req);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_go = this;
			m_components.Add(c);
			if (InWorld && activeInHierarchy && c is MonoBehaviour mb) World.Wake(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(l, false, true, false); return l.ToArray(); }
		public Component[] GetComponents(Type type) { return Collect(type, false, true, false); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = Collect(type, true, includeInactive, false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(l, true, includeInactive, false); return l.ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); Collect(result, true, includeInactive, false); }
		public Component[] GetComponentsInChildren(Type type) { return Collect(type, true, false, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive, false); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			Component[] all = Collect(type, false, false, true);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(l, false, includeInactive, true); return l.ToArray(); }

		Component[] Collect(Type type, bool children, bool includeInactive, bool parents)
		{
			List<Component> l = new List<Component>();
			Visit(this, children, includeInactive, parents, c => { if (type.IsInstanceOfType(c)) l.Add(c); });
			return l.ToArray();
		}

		void Collect<T>(List<T> list, bool children, bool includeInactive, bool parents)
		{
			Visit(this, children, includeInactive, parents, c => { if (c is T t) list.Add(t); });
		}

		static void Visit(GameObject go, bool children, bool includeInactive, bool parents, Action<Component> f)
		{
			if (parents)
			{
				for (Transform t = go.m_transform; (object)t != null; t = t.m_parent)
				{
					if (includeInactive || t.m_go.activeInHierarchy) VisitOwn(t.m_go, f);
				}
				return;
			}
			if (!children) { VisitOwn(go, f); return; }
			if (!includeInactive && !go.activeInHierarchy) return;
			VisitOwn(go, f);
			foreach (Transform ch in go.m_transform.m_children.ToArray())
			{
				if (includeInactive || ch.m_go.m_activeSelf) Visit(ch.m_go, true, includeInactive, false, f);
			}
		}

		static void VisitOwn(GameObject go, Action<Component> f)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (!c.m_destroyed) f(c);
			}
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			List<GameObject> all = new List<GameObject>();
			World.Walk(this, g => all.Add(g), false);
			foreach (GameObject g in all) any |= Messages.Send(g, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_transform; (object)t != null; t = t.m_parent) any |= Messages.Send(t.m_go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// ---- find ----
		/// <summary>The first active object in the scene with this name ('/' separates a path from a root).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				foreach (GameObject r in World.roots.ToArray())
				{
					if (r.m_name != first || !r.activeInHierarchy) continue;
					Transform t = path == first ? r.m_transform : r.m_transform.Find(path.Substring(first.Length + 1));
					if ((object)t != null && t.m_go.activeInHierarchy) return t.m_go;
				}
				return null;
			}
			GameObject found = null;
			foreach (GameObject r in World.roots.ToArray())
			{
				World.Walk(r, g => { if ((object)found == null && g.m_name == name) found = g; }, false);
				if ((object)found != null) return found;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, while Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject r in World.roots.ToArray()) World.Walk(r, g => { if (g.tag == tag) l.Add(g); }, false);
			return l.ToArray();
		}
	}
}
