// Stand-in for NGUI's NGUITools: the helpers the game calls (AddChild, DestroyChildren), plus the
// few the other widget stand-ins share.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab, made a child of the parent at its origin with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>Detaches every child at once and destroys it (at the end of the frame, as Destroy does).</summary>
	public static void DestroyChildren(Transform t)
	{
		if (t == null)
		{
			return;
		}
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>True when the object and all its parents are active.</summary>
	internal static bool IsActive(GameObject go)
	{
		if (go == null)
		{
			return false;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (!t.gameObject.activeSelf)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>True when the component is enabled and its object active in the hierarchy.</summary>
	internal static bool IsActive(Behaviour b)
	{
		return b != null && b.enabled && IsActive(b.gameObject);
	}

	/// <summary>
	/// Whether the object's collider lets it receive taps. An object with no collider counts as
	/// tappable: the stand-in's taps come from the host, not from a ray against colliders.
	/// </summary>
	internal static bool ColliderEnabled(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		if (col != null)
		{
			return col.enabled;
		}
		Collider2D col2 = go.GetComponent<Collider2D>();
		if (col2 != null)
		{
			return col2.enabled;
		}
		return true;
	}

	/// <summary>The nearest component of type T on the transform or one of its parents.</summary>
	internal static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>Position of t in the space of its ancestor (local positions added up; scale and rotation are not used).</summary>
	internal static Vector3 OffsetFrom(Transform t, Transform ancestor)
	{
		Vector3 p = Vector3.zero;
		for (; t != null && t != ancestor; t = t.parent)
		{
			p += t.localPosition;
		}
		return p;
	}
}
