/*
 * A UI window holding the serialized parts of the gacha result screen. It only exposes them
 * through read-only properties; the controller and the other parts reach each other's pieces
 * through these.
 */
using UnityEngine;

namespace Telrorex
{
	public class HomeGachaEffectUI : UiWindow
	{
		[SerializeField]
		[Header("- Parts")]
		private HomeGachaEffectAction _action;

		[SerializeField]
		private HomeGachaEffectAppearance _apperance;

		[SerializeField]
		private HomeGachaEffectInformation _information;

		[SerializeField]
		private HomeGachaEffectDoll _doll;

		[SerializeField]
		private Home10Gacha_result _10GachaResult;

		[SerializeField]
		private HomeGachaEffectSkipButton _skip_btn;

		[SerializeField]
		private HomeGachaShareButton _share_btn;

		// Use this for initialization
		protected override void UiAwake()
		{
			base.UiAwake();
		}

		#region properties
		public HomeGachaEffectAction Action
		{
			get {
				return this._action;
			}
		}

		public HomeGachaEffectAppearance Apperance
		{
			get {
				return this._apperance;
			}
		}

		public HomeGachaEffectInformation Information
		{
			get {
				return this._information;
			}
		}

		public HomeGachaEffectDoll Doll
		{
			get {
				return this._doll;
			}
		}

		public Home10Gacha_result Result
		{
			get{
				return _10GachaResult;
			}
		}

		public HomeGachaEffectSkipButton SkipButton
		{
			get {
				return this._skip_btn;
			}
		}

		public HomeGachaShareButton ShareButton
		{
			get {
				return this._share_btn;
			}
		}
		#endregion
	}
}
