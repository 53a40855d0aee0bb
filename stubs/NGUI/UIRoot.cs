// Stand-in for NGUI's UIRoot: the top of a UI tree. Broadcast sends a message down every active root.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> list = new List<UIRoot>();

	protected virtual void OnEnable()
	{
		list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>Calls the named method on every component under every enabled root that has it.</summary>
	public static void Broadcast(string funcName)
	{
		list.RemoveAll(r => r == null);
		UIRoot[] roots = list.ToArray();
		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] != null)
			{
				roots[i].BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
