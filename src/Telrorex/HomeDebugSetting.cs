/*
 * A debug settings window. Each dip_toggle_t binds a UIToggle to one puzzle dip switch, and a
 * popup lists every eSkillButtonPosition value for setting RuleManager.skillButtonPosition.
 * UiStart initializes the toggles and the popup from their current values and then sets
 * m_isInitialized. Both that flag and each toggle's own m_initialized keep change events fired
 * during setup from writing values back.
 */
using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeDebugSetting : UiWindow
	{
		[System.Serializable]
		public class toggle_t
		{
			public UIToggle		m_toggle;
		}

		[System.Serializable]
		public class dip_toggle_t : toggle_t
		{
			public DipSwitchTelrorex.eDIP_PUZZLE		m_dipPuzzle;
			public UILabel							m_label;

			public bool dip_value
			{
				get{return DipSwitchTelrorex.Instance[m_dipPuzzle];}
				// Writes are ignored until Initialize finishes. This way, setting m_toggle.value
				// there cannot write back to the switch through a change event.
				set{if(m_initialized){DipSwitchTelrorex.Instance[m_dipPuzzle] = value;}}
			}

			private bool m_initialized;
			public void Initialize()
			{
				m_toggle.value = dip_value;
				m_label.text = DipSwitchTelrorex.Instance._puzzleDip.GetName( (int)m_dipPuzzle );
				m_initialized = true;
			}
		}

		[System.Serializable]
		public class enum_popuplist_t<T> where T : System.IComparable
		{
			public UIPopupList		m_popupList;
			public void Initialize( T in_defaultValue )
			{
				m_popupList.Clear();
				System.Type type = typeof(T);
				foreach( object o in System.Enum.GetValues( type ) )
				{
					string enumName = System.Enum.GetName( type, o );
					m_popupList.AddItem( enumName, o );
				}
				// Starts on the first enum value. It is replaced by the item whose data
				// CompareTo-equals in_defaultValue, but only when PuzzleStatics.Instance exists
				// and a match is found.
				m_popupList.value = m_popupList.items[0];
				if( PuzzleStatics.Instance != null )
				{
					// itemData holds the boxed enum values added above, so CompareTo compares
					// same-type enums. FindIndex returns -1 if there is no match.
					int idx = m_popupList.itemData.FindIndex( (object d) => { return in_defaultValue.CompareTo(d) == 0; } );
					if( idx >= 0 )
					{
						m_popupList.value = m_popupList.items[idx];
					}
				}
			}
		}

		[Header( "- HomeDebugSetting" )]
		public dip_toggle_t[]		m_dipPuzzleToggleArray;
		public enum_popuplist_t<RuleManager.eSkillButtonPosition>	m_skillButtonPositionPopup;
		public UIToggle				m_debugStageDefToggle;
		public UIPopupList			m_debugStageDefPopup;
		
		private bool m_isInitialized;


		protected override void UiAwake()
		{
			base.UiAwake();
		}

		protected override void UiStart()
		{
			foreach( dip_toggle_t dip in m_dipPuzzleToggleArray )
			{
				dip.Initialize();
			}
			m_skillButtonPositionPopup.Initialize( RuleManager.skillButtonPosition );
			m_debugStageDefToggle.value = false;

			m_isInitialized = true;
		}

		/**
		 * @brief ディップスイッチ切替
		 */
		public void OnChange_DipToggle()
		{
			foreach( dip_toggle_t dip in m_dipPuzzleToggleArray )
			{
				// Matches by reference against UIToggle.current, so only the toggle that raised
				// the event is written.
				if( dip.m_toggle == UIToggle.current )
				{
					dip.dip_value = UIToggle.current.value;
				}
			}
		}

		/**
		 * @brief スキルボタン左右切替
		 */
		public void OnChange_SkillButtonPosition()
		{
			if( m_isInitialized && UIPopupList.current != null )
			{
				// data is the boxed enum stored by AddItem; it is unboxed to int and then cast
				// back to the enum.
				RuleManager.skillButtonPosition = ( RuleManager.eSkillButtonPosition )( int )UIPopupList.current.data;
			}
		}

		/**
		 * @brief ギミック穴埋め切替
		 */
		public void OnChange_DebugStageDefToggle()
		{
		}

		/**
		 * @brief ギミック穴埋め出力対象
		 */
		public void OnChange_DebugStageDefPopup()
		{
		}
	}
}
