// Engine stand-in (UnityEngine): Component and Behaviour, the parts that sit on a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return (object)m_go == null ? null : m_go.m_transform; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		/// <summary>
		/// A plain string comparison: a tag that is not defined just gives false here, whereas
		/// Unity reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return m_go.tag == t; }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public Component GetComponent(string type) { return m_go.GetComponent(type); }
		public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_go.GetComponentsInChildren(includeInactive, result); }
		public Component[] GetComponentsInChildren(Type type) { return m_go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return m_go.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>() { return m_go.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return m_go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_go.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName) { m_go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { m_go.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_awoken, m_onEnableCalled, m_started;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && m_awoken && (object)m_go != null && m_go.InWorld && m_go.activeInHierarchy)
				{
					if (value) World.CallEnable(mb);
					else World.CallDisable(mb);
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && (object)m_go != null && m_go.activeInHierarchy; } }
	}
}
