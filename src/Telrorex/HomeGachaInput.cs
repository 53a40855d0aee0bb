using UnityEngine;

namespace Telrorex
{
	public class HomeGachaInput : MonoBehaviour
	{
		private bool _bTapped;

		/// <summary>
		/// Reading Tapped clears it, so only the first reader in a frame sees a tap.
		/// </summary>
		public bool Tapped
		{
			get {
				bool value = _bTapped;
				_bTapped = false;
				return value;
			}
			private set {
				_bTapped = value;
			}
		}

		// Use this for initialization
		void Start ()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
			// This is overwritten every frame, so a tap not read in that frame is lost.
			_bTapped = Input.GetKeyDown( KeyCode.Mouse0 );
		}
	}
}
