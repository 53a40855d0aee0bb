using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// Visible toggles the whole GameObject, so a hidden button gets no clicks.
	/// </summary>
	public class HomeGachaEffectSkipButton : MonoBehaviour
	{
		[SerializeField]
		private UIButton _btn;

		#region properties
		public bool Visible
		{
			get {
				return gameObject.activeSelf;
			}
			set {
				this.gameObject.SetActive( value );
			}
		}

		/// <summary>
		/// This returns NGUI's live onClick list, so Add and Remove change the button itself.
		/// </summary>
		public List<EventDelegate> onClick
		{
			get {
				return this._btn.onClick;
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
