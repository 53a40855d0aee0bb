using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// A cast skill as loaded by CommonContainer.LoadSkillDefinition: its data and the effect
	/// prefabs it brings onto the board. The values below are the ones a skill has when its file
	/// holds no data: it erases pieces at random, more and for fewer charged pieces as it levels up.
	/// </summary>
	public class SkillDefinition : ScriptableObject
	{
		/// <summary>Prefabs of a skill that the player works with: m_board is laid over the board
		/// while the skill lasts, m_piece is what the board hands out (a pinball, for example).</summary>
		[System.Serializable]
		public class efc_prefab_t
		{
			public GameObject m_board;
			public GameObject m_piece;
		}

		public SkillData	m_skillData = default_skill_data();
		public efc_prefab_t	m_efcPrefab = new efc_prefab_t();

		static SkillData default_skill_data()
		{
			SkillData data = new SkillData();
			data.m_ability[ SkillData.eAbility.EraseRandomPiece ] = true;
			data.m_levelParamArray = new SkillData.LevelParam[7];
			for( int i = 0; i < data.m_levelParamArray.Length; ++i )
			{
				SkillData.LevelParam param = new SkillData.LevelParam();
				param.m_chargePieceNum = 15 - i;
				param.m_scoreRatio = 1.0f + 0.1f * i;
				param.m_eraseRandomePieceParam.m_eraseNum = 8 + 2 * i;
				data.m_levelParamArray[i] = param;
			}
			return data;
		}
	}
}
