using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// Scene component that only holds the mapping type; its lifecycle methods are empty.
	/// </summary>
	public class PieceTimelineSetting : MonoBehaviour
	{
		public PieceTimeline.eMappingType	m_mappingType;

		void Awake()
		{
		}

		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		void OnDestroy()
		{
		}
	}
}
