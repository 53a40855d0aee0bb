/*
 * Fills the room item part of the result card through write-only setters for the description, new
 * mark and star rarity.
 */
using UnityEngine;

namespace Telrorex
{
	public class HomeGachaEffectInformationRoomItem : MonoBehaviour
	{
		[SerializeField]
		private UISprite[]	_starSprites;

		[SerializeField]
		private UILabel	_label_description;

		[SerializeField]
		private UISprite _sign_new;

		#region properties
		public string Description
		{
			set { _label_description.text = value; }
		}

		public bool New
		{
			set { _sign_new.gameObject.SetActive( value ); }
		}

		/// <summary>
		/// Turns on the first value stars and turns off the rest; value 3 with five sprites gives
		/// on, on, on, off, off.
		/// </summary>
		public int Rarity
		{
			set {
				for ( int i=0; i<_starSprites.Length; ++i )
				{
					UISprite sprite = _starSprites[i];
					string s = ( value > i ) ? "on" : "off";
					sprite.spriteName = string.Format( "gacha_star_{0}", s );
				}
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
	}
}
