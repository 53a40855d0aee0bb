using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The box of a collection event: one attach node per collection item, in item id order (id n
	/// goes to node n-1).
	/// </summary>
	public class HomeEventCollectionBox : MonoBehaviour
	{
		public Transform[] m_attachNodeArray = new Transform[0];
	}
}
