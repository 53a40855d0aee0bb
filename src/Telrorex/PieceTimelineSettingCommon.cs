using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Telrorex
{
	public class PieceTimelineSettingCommon : ScriptableObject
	{
		public RuleDefinition m_ruleDefinition;

		public float	m_gridSize;

		static PieceTimelineSettingCommon m_instance = null;
		public static readonly string c_path = "Assets/Application/ScriptableObjects/PieceTimelineSettingCommon.asset";
	}
}
