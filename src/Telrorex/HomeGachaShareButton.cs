using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The share button on a gacha result. Visible toggles the whole object, so a hidden button
	/// gets no taps; onClick is the button's own list of handlers.
	/// </summary>
	public class HomeGachaShareButton : MonoBehaviour
	{
		[SerializeField]
		private UIButton _btn;

		public bool Visible
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public List<EventDelegate> onClick
		{
			get { return _btn.onClick; }
		}
	}
}
