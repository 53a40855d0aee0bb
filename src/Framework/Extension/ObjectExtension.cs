using UnityEngine;

namespace Framework.Extension
{
	/// <summary>Destroy calls written as methods of the object they remove.</summary>
	public static class ObjectExtension
	{
		/// <summary>Destroys the object with its children (at the end of the frame).</summary>
		public static void CallDestroy(this GameObject in_gameObject)
		{
			Object.Destroy(in_gameObject);
		}

		/// <summary>Removes only this component from its object.</summary>
		public static void CallDestroyComponent(this Component in_component)
		{
			Object.Destroy(in_component);
		}
	}
}
