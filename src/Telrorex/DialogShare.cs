/*
 * Share dialog that shows the saved screenshot and hides share buttons that cannot be used with
 * the current login or device.
 */
using Framework;
using UnityEngine;

namespace Telrorex
{
	public class DialogShare : Dialog2Buttons
	{
		[SerializeField]
		UITexture m_texture;
		public GameObject twitterBtn;
		public GameObject lineBtn;
		public GameObject facebookBtn;
		public UIGrid grid;

		[SerializeField]
		GameObject m_dia_line;
		[SerializeField]
		GameObject m_dia_twitter;
		[SerializeField]
		GameObject m_dia_facebook;


		public bool chanceDia
		{
			set
			{
				if (m_dia_line != null) m_dia_line.SetActive(value);
				if (m_dia_twitter != null) m_dia_twitter.SetActive(value);
				if (m_dia_facebook != null) m_dia_facebook.SetActive(value);
			}
		}

		protected override void UiAwake()
		{
			base.UiAwake();

			bool _changeGrid = false;
			// The Facebook button stays visible only when the user logged in through Facebook.
			if (SNManager.Instance.LoginMethod != SNManager.LoginMethodType.FACEBOOK)
			{
				if (facebookBtn != null)
				{
					facebookBtn.SetActive (false);
					_changeGrid = true;
				}
			}
			// The LINE button is hidden when the LINE Android app package is not installed.
			bool is_has_line = Util.isPackageExisted ("jp.naver.line.android");
			if (!is_has_line)
			{
				lineBtn.SetActive(false);
				_changeGrid = true;
			}

			// The grid is laid out again only when a button was hidden, so the gap it leaves is
			// closed.
			if(_changeGrid && grid != null)
			{
				grid.repositionNow = true;
				grid.Reposition();
			}
		}
		
		protected override void UiStart()
		{
			base.UiStart();
			
			m_texture.mainTexture = CaptureScreenUtil.savedImage;
		}

		/// <summary>
		/// Plays the Yes sound effect even though the result reported is No.
		/// </summary>
		public override void OnSelectNo()
		{
			this.PlaySE(UiConfig.eSE.Yes);

			set_result(UiDialogHandle.eResult.No);
		}
	}
}
