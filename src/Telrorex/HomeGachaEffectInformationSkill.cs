/*
 * Fills the skill part of the result card through write-only setters: the name, explanation, new
 * and level-up marks, the gauge percent, and a localized level line.
 */
using UnityEngine;

namespace Telrorex
{
	public class HomeGachaEffectInformationSkill : MonoBehaviour
	{
		[SerializeField]
		private UILabel _label_name;

		[SerializeField]
		private UILabel _label_level;

		[SerializeField]
		private UILabel _label_explanation;

		[SerializeField]
		private UILabel _label_gauge_percent;

		[SerializeField]
		private UISprite _sign_new;

		[SerializeField]
		private UISprite _sign_lvup;

		#region properties
		public string Name
		{
			// Only the name label may be absent.
			set { if( _label_name != null ) _label_name.text = value; }
		}

		public string Explanation
		{
			set { _label_explanation.text = value; }
		}

		public bool New
		{
			set { _sign_new.gameObject.SetActive( value ); }
		}

		public bool LvUp
		{
			set { _sign_lvup.gameObject.SetActive( value ); }
		}

		public float Percent
		{
			set{
				// Truncates rather than rounds, so 0.456 shows as "45%".
				_label_gauge_percent.text = string.Format( "{0}%", (int)(value*100.0f) );
			}
		}

		public string PercentText
		{
			set{
				_label_gauge_percent.text = value;
			}
		}
		#endregion

		// Use this for initialization
		void Awake ()
		{
		
		}

		// Use this for initialization
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update()
		{
		
		}

		void OnDestroy()
		{

		}

		public void SetLevel( int current, int max )
		{
			// The localized format receives the current level first and the max level second.
			_label_level.text = string.Format( Localization.Get( "GACHA_SELECT_SKILL_LV" ), current, max );
		}
	}
}
