/*
 * Fetches the user agreement pages for the current language while the dialog prepares, then shows
 * one page at a time. Each page's text is split on '|' into lines, and each line goes into a label
 * inside a panel prefab under the scroll view. The labels are chained by top anchors below the
 * page label, which shows the next page's title. Clicking cycles through the pages. SetMessage
 * raises m_needSetCollider, and the next UiUpdate sizes each panel's BoxCollider to its label's
 * drawn area. selfPrepared is set only when the fetch succeeded and the loading indicator has
 * stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Telrorex
{
	public class DialogKiyaku : UiDialog
	{
		public DialogKiyaku() { }

		[Header("- DialogKiyaku")]
		public UILabel m_labelPage;
		public GameObject scrollView;
		public GameObject m_panelPrefab;

		/// <summary>
		/// Null until the request callback stores a successful response of this type; OnClick and
		/// change_page read it without a null check.
		/// </summary>
		Network.CommonUserAgreementResponse m_userResponseAgreement;
		int m_pageIndex;

		/// <summary>
		/// One label per text line, in display order; each label's parent panel is the object
		/// created and destroyed for it.
		/// </summary>
		List<UILabel> m_labelList = new List<UILabel>();
		/// <summary>
		/// Deferred flag: colliders are sized in UiUpdate after the labels already hold the new
		/// text, rather than inside SetMessage.
		/// </summary>
		bool m_needSetCollider;

		protected override void onStartPreparing()
		{
			StartCoroutine(get_kiyaku());
		}

		protected override void UiAwake()
		{
			m_labelPage.text = string.Empty;
			base.UiAwake();
		}

		protected override void UiUpdate()
		{
			if( m_needSetCollider )
			{
				m_needSetCollider = false;
				int count = m_labelList.Count;
				for( int i = 0; i < count; ++i )
				{
					UILabel label = m_labelList[i];
					label.ResizeCollider();

					// drawingDimensions is (left, bottom, right, top) in label space; e.g.
					// (-100,-20,100,20) with localPosition (0,-60) gives size 200x40 centred at
					// (0,-60).
					Vector4 vertices = label.drawingDimensions;
					float width = vertices[2] - vertices[0];
					float height = vertices[3] - vertices[1];
					float centerX = (vertices[2] + vertices[0]) * 0.5f;
					float centerY = (vertices[3] + vertices[1]) * 0.5f;
					Vector3 v = label.transform.localPosition;
					centerX += v.x;
					centerY += v.y;

					// The collider sits on the panel, so the label-space centre is shifted by the
					// label's local position into the panel's space; rotation and scale are not
					// applied.
					BoxCollider collider = label.transform.parent.GetComponent<BoxCollider>();
					collider.center = new Vector3(centerX, centerY, 0);
					collider.size = new Vector3(width, height, 0);
				}
			}
		}

		public void OnClick()
		{
			// With a single page there is nothing to cycle to, so the click plays no sound and
			// changes nothing.
			if( m_userResponseAgreement.user_agreement_list.Length <= 1 )
			{
				return;
			}
			PlaySE(UiConfig.eSE.Select);

			// Wraps to the first page; e.g. with 3 pages, index 2 becomes 0.
			m_pageIndex = ((m_pageIndex + 1) % m_userResponseAgreement.user_agreement_list.Length);
			change_page(m_pageIndex);
		}

		IEnumerator get_kiyaku()
		{
			bool ok = false;
			bool ng = false;
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(
				Network.CommonUserAgreementRequest.Create(LocalizationManager.GetLanguageId()),
				delegate(bool success, ServerWebResponse response)
				{
					if( success )
					{
						m_userResponseAgreement = response as Network.CommonUserAgreementResponse;
					}
					// A failed call, or a response of another type (the 'as' cast gives null),
					// leaves the field null and takes the ng path.
					if( m_userResponseAgreement != null )
					{
						ok = true;
					}
					else
					{
						ng = true;
					}
				});

			// Polls at each frame's end until the callback has set exactly one of the two flags.
			while( !ok && !ng )
			{
				yield return new WaitForEndOfFrame();
			}
			if( ok )
			{
				change_page(0);
			}
			else
			{
				// Split on an empty string yields one empty line, so one blank label remains
				// shown.
				SetMessage("");
			}

			while( LoadingIndicator.IsPlaying )
			{
				yield return null;
			}
			// On failure selfPrepared is never set by this routine.
			if( !ng )
			{
				selfPrepared = true;
			}
			Destroy(comm);
		}
		
		void change_page(int in_pageIndex)
		{
			Network.UserAgreement page = m_userResponseAgreement.user_agreement_list[in_pageIndex];
			// The page label names the page a click leads to; e.g. 3 pages at index 2 shows page
			// 0's title followed by " >>".
			if( m_userResponseAgreement.user_agreement_list.Length > 1 )
			{
				int nextPageIndex = (in_pageIndex + 1) % m_userResponseAgreement.user_agreement_list.Length;
				Network.UserAgreement nextPage = m_userResponseAgreement.user_agreement_list[nextPageIndex];
				m_labelPage.text = nextPage.title + " >>";

				SetMessage(page.text);
			}
			else
			{
				m_labelPage.text = string.Empty;

				SetMessage(page.text);
			}
		}

		void SetMessage(string text)
		{
			// E.g. "a|b|c" gives three lines; existing labels are reused and panels are added or
			// destroyed so the list length matches the line count.
			string[] textlines = text.Split('|');
			int textLineCount = textlines.Length;

			int deltaCount = textLineCount - m_labelList.Count;
			
			if( deltaCount > 0 )
			{
				for( int i = 0; i < deltaCount; ++i )
				{
					GameObject panel = UiManager.Instance.Instantiate(m_panelPrefab, UiManager.TAG_DEFAULT, this.scrollView.transform);
					UILabel label = panel.GetComponentInChildren<UILabel>();
					m_labelList.Add(label);
				}
			}
			else if( deltaCount < 0 )
			{
				deltaCount = -deltaCount;
				for( int i = 0; i < deltaCount; ++i )
				{
					// Surplus labels are the tail of the list, starting at index textLineCount.
					UILabel label = m_labelList[textLineCount + i];
					Destroy(label.transform.parent.gameObject);
				}
				m_labelList.RemoveRange(textLineCount, deltaCount);
			}

			// Each label's top edge follows the previous one; the first follows the page label.
			Transform relativeTarget = m_labelPage.transform;
			for( int i = 0; i < textLineCount; ++i )
			{
				UILabel label = m_labelList[i];

				label.text = textlines[i];
				label.topAnchor.target = relativeTarget;
				label.topAnchor.relative = 0;
				// A 50-unit gap below the page label is used only when it shows a title, that is,
				// when there are several pages.
				if( i == 0 && !string.IsNullOrEmpty(m_labelPage.text) )
				{
					label.topAnchor.absolute = -50;
				}
				else
				{
					label.topAnchor.absolute = 0;
				}
				relativeTarget = label.transform;
			}

			m_needSetCollider = true;
		}
	}
}
