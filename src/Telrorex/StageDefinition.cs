using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// A stage: how the river runs at each step of the story. PuzzleRiver.SetProgress picks the
	/// step (the cut scene moves it on with the acts, the tutorial sets it itself). The values below
	/// are the ones a stage has when its file holds no data.
	/// </summary>
	public class StageDefinition : ScriptableObject
	{
		[System.Serializable]
		public class scene_progress_param_t
		{
			public int		m_pieceKindNum = 4;		// kinds 1 to this number come in
			public int		m_pieceNum = 30;		// pieces the river keeps on the board
			public float	m_flowSpeed = 0.02f;	// units a second the river flows down

			public scene_progress_param_t()
			{
			}

			public scene_progress_param_t( int in_pieceKindNum, int in_pieceNum, float in_flowSpeed )
			{
				m_pieceKindNum = in_pieceKindNum;
				m_pieceNum = in_pieceNum;
				m_flowSpeed = in_flowSpeed;
			}
		}

		public scene_progress_param_t[] m_sceneProgressParamArray =
		{
			new scene_progress_param_t( 4, 30, 0.02f ),
			new scene_progress_param_t( 4, 30, 0.025f ),
			new scene_progress_param_t( 5, 30, 0.03f ),
			new scene_progress_param_t( 5, 30, 0.035f ),
			new scene_progress_param_t( 5, 30, 0.04f ),
		};
	}
}
