using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The frame a collection item sits in inside the collection box; the item goes under
	/// m_objRoot.
	/// </summary>
	public class HomeEventCollectionBox_ObjFrame : MonoBehaviour
	{
		public Transform m_objRoot;
	}
}
