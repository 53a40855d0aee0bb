// Engine stand-in (UnityEngine): Transform, the parent/child tree with local and world position, rotation and scale.
// Nothing is rendered; the values are plain numbers kept for the code that reads them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		// ---- tree ----
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while ((object)t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return m_children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)m_parent) return;
			for (Transform t = p; (object)t != null; t = t.m_parent)
			{
				if ((object)t == this) { Debug.LogError("SetParent: " + name + " cannot be its own ancestor"); return; }
			}
			GameObject go = m_go;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			Detach();
			m_parent = p;
			if ((object)p != null) p.m_children.Add(this);
			else if (!go.m_isAsset) World.roots.Add(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				m_localScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
			}
			bool now = go.activeInHierarchy;
			if (go.InWorld && was != now)
			{
				if (now) World.Activate(go);
				else World.Deactivate(go);
			}
		}

		internal void Detach()
		{
			if ((object)m_parent != null) m_parent.m_children.Remove(this);
			else World.roots.Remove(m_go);
			m_parent = null;
		}

		List<Transform> Siblings() { return (object)m_parent != null ? m_parent.m_children : null; }

		public int GetSiblingIndex()
		{
			List<Transform> s = Siblings();
			return s != null ? s.IndexOf(this) : World.roots.IndexOf(m_go);
		}

		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings();
			if (s != null)
			{
				s.Remove(this);
				s.Insert(Mathf.Clamp(index, 0, s.Count), this);
			}
			else if (World.roots.Remove(m_go))
			{
				World.roots.Insert(Mathf.Clamp(index, 0, World.roots.Count), m_go);
			}
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void DetachChildren()
		{
			foreach (Transform c in m_children.ToArray()) c.SetParent(null, true);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; (object)t != null; t = t.m_parent)
			{
				if ((object)t == (object)p) return true;
			}
			return false;
		}

		/// <summary>A child by name, or a path of names separated by '/'; inactive children count.</summary>
		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				if (part == "..") { cur = cur.m_parent; if ((object)cur == null) return null; continue; }
				Transform next = null;
				foreach (Transform c in cur.m_children)
				{
					if (c.m_go.m_name == part) { next = c; break; }
				}
				if ((object)next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Transform FindChild(string n) { return Find(n); }

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
	}
}
