/*
 * Shows the legal commercial-transactions text in a scroll view as a stack of label panels, one
 * per '|'-separated part. Preparation requests the text for the current language, and SetMessage
 * fits the panel pool to the number of parts. On the next UiUpdate, each panel's box collider is
 * sized to its label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex {
public class HomeWindowLegal : UiWindow {
	
	[HeaderAttribute("- HomeWindowLegal")]
	public	GameObject	scrollView;
	public	GameObject	m_panelPrefab;
	bool				m_needSetCollider = false;

	List<UILabel>		m_labelList = new List<UILabel>();



	protected override void UiAwake() {
		base.UiAwake();
	}

	protected override void UiUpdate() {
		// Runs once per SetMessage call, on a later update pass than the one that changed the
		// text.
		if(m_needSetCollider) {
			m_needSetCollider = false;
			int count = m_labelList.Count;
			for(int i=0; i<count; i++) {
				UILabel label = m_labelList[i];

				label.ResizeCollider();

				// drawingDimensions holds left, bottom, right, top. For example, (-100, -20, 100,
				// 20) with local position (0, -50) gives a collider on the label's parent centred
				// at (0, -50) and sized 200 by 40.
				Vector4 v = label.drawingDimensions;
				float w = v[2] - v[0];
				float h = v[3] - v[1];
				
				float x = (v[2] + v[0]) * 0.5f;
				float y = (v[3] + v[1]) * 0.5f;
				
				Vector3 pos = label.transform.localPosition;
				x += pos.x;
				y += pos.y;

				BoxCollider coll = label.transform.parent.GetComponent<BoxCollider>();
				coll.center = new Vector3(x, y, 0f);
				coll.size   = new Vector3(w, h, 0f);
			}	
		}
	}

	protected override void onStartPreparing() {
		StartCoroutine( get_legal_msg() );
	}

	IEnumerator get_legal_msg()
	{
		CommonActOnSpecifiedCommercialTransactionsResponse response_legal = null;
	
		bool ok = false;
		bool ng = false;
		var comm = gameObject.AddComponent<SimServerComm>();	
		comm.RequestComm( CommonActOnSpecifiedCommercialTransactionsRequest.Create( Framework.LocalizationManager.GetLanguageId())
						, (bool success, ServerWebResponse response) => {
							if(success) { response_legal = response as CommonActOnSpecifiedCommercialTransactionsResponse; }
							// A successful reply of another type also counts as ng, since only a
							// response that casts counts as ok.
							if( response_legal != null ) {
								ok = true; 
							}
							else {
								ng = true; 
							}
					});
		
		while( !ok && !ng ) {
			yield return new WaitForEndOfFrame();
		}

		if( ok ) {
			SetMessage(response_legal.act_on_specified_commercial_transactions);
		}
		else {
			// On failure the panels shrink to one empty label, because splitting an empty string
			// gives one part, and selfPrepared stays false below.
			SetMessage( string.Empty );
		}

		if(!ng) {
			// SetMessage の戻りが完全に終了してから
			// プレパレートがtrueになるように配慮
			selfPrepared = true;
		}

		// SimServerCommコンポーネントの実行中にオブジェクト破棄してしまうと
		// 返答データが帰ってきたのにもかかわらずダイアログが残るといった 
		// 例外ケースが発生するため、意図的に寿命を延ばします
		Object.Destroy(comm);
	
	}


	void SetMessage( string text )
	{
		string[] parts = text.Split('|');
		int currNum = parts.Length;
		// For example, three labels and the text "a|b" give diffNum -1, so the label at index 2 is
		// destroyed and removed from the list.
		int diffNum = currNum - m_labelList.Count;

		// 足りない分 作る
		if(diffNum>0) {
			for(int i=0; i<diffNum; i++) {
				GameObject go = SingletonBase<UiManager>.Instance.Instantiate( m_panelPrefab, UiManager.TAG_DEFAULT, scrollView.transform );
				UILabel label = go.GetComponentInChildren<UILabel>();
				m_labelList.Add(label);
			}
		}
		// 余剰分 消す
		else if( diffNum<0) {
			diffNum = -diffNum;
			for(int i=0; i<diffNum; i++) {
				UILabel label = m_labelList[currNum+i];
				Destroy(label.gameObject);
			}

			m_labelList.RemoveRange( currNum, diffNum );
		}

		Transform prevT = null;

		for(int i=0; i<currNum; i++) {
			UILabel label = m_labelList[i];
			label.text    = parts[i];
			// Every label after the first anchors its top edge to the previous label with no
			// offset, so the parts stack in order.
			if( i > 0 ) {
				// top
				label.topAnchor.target   = prevT;
				label.topAnchor.relative = 0f;
				label.topAnchor.absolute = 0;
			}
			prevT = label.transform;
		}
		
		scrollView.GetComponent<UIScrollView>().ResetPosition();		//!< スクロールバー位置を リセット

		m_needSetCollider = true;
	}


} // class
} // namespace
