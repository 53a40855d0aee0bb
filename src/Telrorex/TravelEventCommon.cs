/*
 * The serializable Mission class pairs a label with a clear mark for a travel event mission. One
 * overload clears the label; the others fill it from stage data or from sub-mission data.
 */
namespace  Telrorex
{
	using UnityEngine;

	using UI.Selvelix;

	public class TravelEventCommon : MonoBehaviour
	{
		[System.Serializable]
		public class Mission
		{
			public UILabel m_explanationLabel;
			public HomeCommon.Clearmark m_clearMark;

			public void Initialize()
			{
				this.m_explanationLabel.text = string.Empty;
			}

			public void Initialize(Network.TravelEventStageData in_stageData)
			{
				this.m_explanationLabel.text = in_stageData.message;

				// The clear mark plays only for a positive is_clear; otherwise it is left
				// untouched rather than reset.
				if( in_stageData.is_clear > 0 )
				{
					this.m_clearMark.PlayStay();
				}
			}

			public void Initialize(Network.TravelEventSubMissionData in_subMissionData)
			{
				this.m_explanationLabel.text = in_subMissionData.message;

				if( in_subMissionData.is_clear > 0 )
				{
					this.m_clearMark.PlayStay();
				}
			}
		}
	}
}
