// Engine stand-in (UnityEngine): the base of every engine object. A destroyed object compares equal to null,
// as in the engine; Instantiate copies an object tree, Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal readonly int m_id = ++s_nextId;
		internal bool m_destroyed;
		internal string m_name = "";

		public string name
		{
			get { return this is Component c && (object)c.m_go != null ? c.m_go.m_name : m_name; }
			set { if (this is Component c && (object)c.m_go != null) c.m_go.m_name = value; else m_name = value; }
		}

		public int GetInstanceID() { return m_id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override int GetHashCode() { return m_id; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return Same(this, (Object)other);
		}

		static bool Same(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed, bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.m_destroyed; }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, true, position, rotation); }

		// ---- Destroy ----
		public static void Destroy(Object obj) { World.QueueDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }
		/// <summary>
		/// The flag is ignored here, so an asset is destroyed like any other object, unlike Unity,
		/// which refuses to destroy an asset unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { World.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.m_go : target as GameObject;
			// A child object, or a component on a child, marks its whole tree from the root here,
			// unlike Unity, which only accepts root objects and warns otherwise.
			if ((object)go != null) go.transform.root.gameObject.m_dontDestroy = true;
		}

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in World.FindActive(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in World.FindActive(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(World.FindActive(type)).ToArray(); }
	}
}
