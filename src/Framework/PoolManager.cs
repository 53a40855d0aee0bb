using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Reuses instances of prefabs. PopInstance takes an idle copy of the prefab (or makes one),
	/// places it under the parent, turns it on and sends it onPopMsgFuncName; SafePushInstance
	/// turns it off and keeps it for the next pop (a copy that did not come from the pool is
	/// destroyed). An NGUI pop also puts the copy on the parent's layer at the parent's origin.
	/// </summary>
	public static class PoolManager
	{
		public enum ePOOL_TYPE
		{
			OBJECT,
			NGUI,
		}

		public const string onPopMsgFuncName = "OnPopFromPool";
		const string onPushMsgFuncName = "OnPushToPool";

		static readonly Dictionary<GameObject, Stack<GameObject>> s_idle = new Dictionary<GameObject, Stack<GameObject>>();
		static readonly Dictionary<GameObject, GameObject> s_prefabOf = new Dictionary<GameObject, GameObject>();
		static readonly HashSet<GameObject> s_inUse = new HashSet<GameObject>();

		public static GameObject PopInstance(GameObject in_prefab, Transform in_parent, ePOOL_TYPE in_type)
		{
			GameObject obj = null;
			Stack<GameObject> idle;
			if (s_idle.TryGetValue(in_prefab, out idle))
			{
				// Copies destroyed with their scene are skipped.
				while (obj == null && idle.Count > 0)
				{
					obj = idle.Pop();
				}
			}
			if (obj == null)
			{
				obj = Object.Instantiate(in_prefab);
				s_prefabOf[obj] = in_prefab;
			}

			obj.transform.parent = in_parent;
			if (in_type == ePOOL_TYPE.NGUI && in_parent != null)
			{
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;
				obj.layer = in_parent.gameObject.layer;
			}
			obj.SetActive(true);
			s_inUse.Add(obj);
			obj.SendMessage(onPopMsgFuncName, SendMessageOptions.DontRequireReceiver);
			return obj;
		}

		/// <summary>Gives the copy back (if any) and clears the reference.</summary>
		public static void SafePushInstance(ref GameObject io_obj)
		{
			if (io_obj != null)
			{
				push(io_obj);
			}
			io_obj = null;
		}

		/// <summary>Whether the copy is popped and still on.</summary>
		public static bool IsActive(GameObject in_obj)
		{
			return in_obj != null && s_inUse.Contains(in_obj) && in_obj.activeSelf;
		}

		/// <summary>Destroys the idle copies and forgets every copy.</summary>
		public static void ClearAll()
		{
			foreach (Stack<GameObject> idle in s_idle.Values)
			{
				foreach (GameObject obj in idle)
				{
					if (obj != null)
					{
						Object.Destroy(obj);
					}
				}
			}
			s_idle.Clear();
			s_prefabOf.Clear();
			s_inUse.Clear();
		}

		static void push(GameObject in_obj)
		{
			GameObject prefab;
			if (!s_prefabOf.TryGetValue(in_obj, out prefab))
			{
				Object.Destroy(in_obj);
				return;
			}
			if (!s_inUse.Remove(in_obj))
			{
				return;
			}
			in_obj.SendMessage(onPushMsgFuncName, SendMessageOptions.DontRequireReceiver);
			in_obj.SetActive(false);
			Stack<GameObject> idle;
			if (!s_idle.TryGetValue(prefab, out idle))
			{
				idle = new Stack<GameObject>();
				s_idle.Add(prefab, idle);
			}
			idle.Push(in_obj);
		}
	}
}
