using UnityEngine;

namespace Framework
{
	/// <summary>Helpers over object trees.</summary>
	public static class Utility
	{
		/// <summary>
		/// Puts the object and everything under it on the layer. An object the filter turns down
		/// keeps its layer, and so does everything under it.
		/// </summary>
		public static void ChangeLayerRecursively(Transform in_transform, int in_layer, System.Predicate<GameObject> in_filter = null)
		{
			if (in_filter != null && !in_filter(in_transform.gameObject))
			{
				return;
			}
			in_transform.gameObject.layer = in_layer;
			for (int i = 0; i < in_transform.childCount; ++i)
			{
				ChangeLayerRecursively(in_transform.GetChild(i), in_layer, in_filter);
			}
		}

		/// <summary>The first object of that name in the tree under the root (the root included), or null.</summary>
		public static GameObject FindGameObject(GameObject in_root, string in_name)
		{
			if (in_root == null)
			{
				return null;
			}
			if (in_root.name == in_name)
			{
				return in_root;
			}
			Transform root = in_root.transform;
			for (int i = 0; i < root.childCount; ++i)
			{
				GameObject found = FindGameObject(root.GetChild(i).gameObject, in_name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
