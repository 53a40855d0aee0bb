using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Tuning of the room screens, set in the inspector of the room scene's object: the pulsing of
	/// the impact gauges, their colours (one per eImpactGauge, in that order) and what each menu
	/// button shows. The static accessors read the scene's instance.
	/// </summary>
	public class RoomDefinition : SingletonBase<RoomDefinition>
	{
		[SerializeField] private RoomDef.ImpactGaugeAnim m_impactGaugeAnim = new RoomDef.ImpactGaugeAnim();

		[ArrayEnumLabelAttribute(typeof(RoomDef.eImpactGauge))]
		[SerializeField] private RoomDef.ImpactGaugeColor[] m_impactGaugeColorArray =
		{
			new RoomDef.ImpactGaugeColor(),
			new RoomDef.ImpactGaugeColor(),
			new RoomDef.ImpactGaugeColor(),
			new RoomDef.ImpactGaugeColor(),
		};

		[SerializeField] private RoomDef.MenuButtonParam[] m_menuButtonParamArray = new RoomDef.MenuButtonParam[0];

		public static RoomDef.ImpactGaugeAnim impactGaugeAnim
		{
			get { return Instance.m_impactGaugeAnim; }
		}

		public static RoomDef.ImpactGaugeColor GetImpactGaugeColor(RoomDef.eImpactGauge in_impactGauge)
		{
			return Instance.m_impactGaugeColorArray[(int)in_impactGauge];
		}

		/// <summary>
		/// The entry set for the button; a button that has none shows no label or icon of its own.
		/// </summary>
		public static RoomDef.MenuButtonParam GetMenuButtonParam(RoomDef.eMenuButton in_menuButton)
		{
			RoomDef.MenuButtonParam param = System.Array.Find(Instance.m_menuButtonParamArray, p => p != null && p.menuButton == in_menuButton);
			return param ?? new RoomDef.MenuButtonParam { menuButton = in_menuButton };
		}
	}
}
