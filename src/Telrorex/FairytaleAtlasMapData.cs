using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// Which character atlas a story (or a character, for the pre-release event) uses in the puzzle
	/// background. An id without an entry has no atlas.
	/// </summary>
	public class FairytaleAtlasMapData : ScriptableObject
	{
		[System.Serializable]
		public class map_t
		{
			public int m_id;
			public int m_atlasId;
		}

		public map_t[] m_mapArray = new map_t[0];

		/// <summary>The atlas id for the story or character id, or -1 when it has none.</summary>
		public int GetAtlasId( int in_id )
		{
			map_t map = System.Array.Find( m_mapArray, m => m.m_id == in_id );
			return map != null ? map.m_atlasId : -1;
		}
	}
}
