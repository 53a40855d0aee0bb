/*
 * Lets the player ask friends for stamina. Preparation fetches the friend list and builds one
 * toggleable cell per friend who can be asked now. Each toggle adds or removes that friend's user
 * id in the selection list, which enables or disables the request button. Sending asks for
 * confirmation, posts the selected ids, and shows a result dialog. It then destroys every cell,
 * clears both lists and runs preparation again to rebuild the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
	public class HomeRequestStamina : UiWindow
	{
		[SerializeField][Header("- GameObject")]
		private GameObject _friendCellPrefab;
		[SerializeField][Header("- Component")]
		UIButton _requestBtn;
		[SerializeField]
		UILabel _requestLabel;
		[SerializeField]
		UIGrid _grid;
		[SerializeField]
		UIScrollView _scrollView;
		[SerializeField]
		GameObject _noFriendObj;
		/// <summary>
		/// Holds the user ids of the currently checked cells, which become the payload of the
		/// stamina request.
		/// </summary>
		List<int> _friendRequestList = new List<int>();
		/// <summary>
		/// Tracks every created cell so they can all be destroyed before the list is rebuilt.
		/// </summary>
		List<HomeRequestStaminaCell> _staminaCellList = new List<HomeRequestStaminaCell>();

		protected override void UiAwake ()
		{
			base.UiAwake ();
		}

		protected override void onStartPreparing ()
		{
			StartCoroutine (co_Prepare ());
		}

		public void OnClickRequest ()
		{
			StartCoroutine (on_push_request ());
		}
		
		public void OnClickInviteFriend()
		{
			if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK) {
				StartCoroutine(SNManager.Instance.Coroutine_Invite_Facebook(true));
			}
		}

		public void OnClickShop()
		{
			ShopManager.OpenShop(HomeShopMoney.eShopType.STAMINA, Framework.UiManager.ePanel.Middle, true);
		}

		void process_friend_response(GameFriendListResponse in_friendResponse)
		{
			bool hasFriend = false;
			//友達処理
			if(in_friendResponse.friend_list != null)
			{
				List<FriendData> friendDataList = new List<FriendData>();
				
				foreach(FriendData friendData in in_friendResponse.friend_list)
				{
					// Only friends whose time_till_onedari is zero or less are listed.
					if(friendData.time_till_onedari <= 0)
					{
						friendDataList.Add( friendData);
					}
				}
				// Sorts by ascending last_access, so 5000 comes before 90000. Subtracting the
				// values assumes their difference fits in an int.
				friendDataList.Sort((FriendData a, FriendData b) => {
					return a.last_access - b.last_access;
				});
				
				if(friendDataList.Count > 0){
					_noFriendObj.SetActive(false);
					hasFriend = true;
					
					foreach(FriendData friendData in friendDataList)
					{
						GameObject cellObj = UiManager.Instance.Instantiate(_friendCellPrefab,UiManager.TAG_DEFAULT,_grid.transform);
						HomeRequestStaminaCell cell = cellObj.GetComponent<HomeRequestStaminaCell>();
						cell.onCellChecked += new HomeRequestStaminaCell.OnCheckCell (callbackOnStaminaCellChecked);
						cell.RefData = friendData;
						_staminaCellList.Add(cell);
					}
					
					_grid.repositionNow = true;
					_grid.Reposition();
					_scrollView.ResetPosition ();
				}
			}
			
			// The no-friend object is shown only under a Facebook login. Otherwise, it is hidden
			// even when nobody is listed.
			if (!hasFriend) {
				if(SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK){
					_noFriendObj.SetActive(true);
				}else{
					_noFriendObj.SetActive(false);
				}
			}
			check_if_friend_selected ();
		}

		void callbackOnStaminaCellChecked( HomeRequestStaminaCell requestStaminaCell ,bool cellToggle ){
			// A checked cell appends its id. An unchecked cell removes the first matching id, and
			// the Count guard skips removal when nothing is selected.
			if(cellToggle)_friendRequestList.Add( requestStaminaCell.UserID);
			else if(_friendRequestList.Count > 0) {
				int removeIndex = _friendRequestList.FindIndex( userId =>{
					return userId == requestStaminaCell.UserID;
				});
				_friendRequestList.RemoveAt(removeIndex);
			}
			check_if_friend_selected ();
		}

		/// <summary>
		/// The button and label colour always follow whether at least one friend is selected.
		/// </summary>
		void check_if_friend_selected()
		{
			if (_friendRequestList.Count > 0) {
				_requestBtn.isEnabled = true;
				_requestLabel.color = Color.white;
			} else {
				_requestBtn.isEnabled = false;
				_requestLabel.color = Color.gray; 
			}
		}

		IEnumerator co_Prepare ()
		{
			var comm = gameObject.AddComponent<SimServerComm> ();
			comm.RequestComm (GameFriendListRequest.Create (0), (bool success, ServerWebResponse response) => {

				if (success) {
					GameFriendListResponse res = response as GameFriendListResponse;
					if (res != null) {
						process_friend_response(res);
					}
				}
			}, null, null, false);

			// Waits for the friend-list request. The window becomes prepared only if the request
			// succeeded, and the temporary comm component is removed in either case.
			while (comm.isCommunicating) {
				yield return null;
			}



			if (comm.isSuccess) {
				selfPrepared = true;
			}

			GameObject.Destroy (comm);
		}

		IEnumerator on_push_request ()
		{
			UiDialogHandle handle = UiDialogFactory.OpenYesNo ("STAMINA_REQUEST_STAMINA", "STAMINA_REQUEST_CONFIRM", "DIALOG_NO", "DIALOG_YES", UiManager.ePanel.Middle, false);
			yield return StartCoroutine (handle.WaitForResponse ());

			if( handle.Result== UiDialogHandle.eResult.Yes){
				
				bool _ok = false;
				bool _ng = false;

				var _comm = gameObject.AddComponent<SimServerComm> ();
				
				// フレンド依頼
				_comm.RequestComm (GameFriendPresentsRequest.Create (_friendRequestList.ToArray (), 1), (bool success, ServerWebResponse response) => {			
					// A success with a null response counts as a failure, so exactly one of _ok
					// and _ng becomes true.
					if( success){
						if( response != null){
							_ok = true;
						}else{
							_ng = true;
						}
					}else{
						_ng = true;
					}	
				}, null, null, false);
				
				// Yields until the callback has set one of the two flags.
				while ( !_ok && !_ng) {
					yield return new WaitForEndOfFrame();
				}

				if (_ok) {
					handle = UiDialogFactory.OpenConfirmation ("STAMINA_REQUEST_STAMINA", "STAMINA_REQUEST_COMPLETE", UiManager.ePanel.Middle, false, false);
					yield return StartCoroutine (handle.WaitForResponse ());
				} else if (_ng) {
					handle = UiDialogFactory.OpenConfirmation ("STAMINA_REQUEST_STAMINA", "STAMINA_REQUEST_FAIL", UiManager.ePanel.Middle, false, false);
					yield return StartCoroutine (handle.WaitForResponse ());
				}

				//友達依頼	表示更新
				GameObject.Destroy (_comm);
				// Each cell is detached before it is destroyed, so the next grid reposition no
				// longer counts it while the destroy is still pending.
				foreach( HomeRequestStaminaCell each in _staminaCellList)
				{
					Transform trans = each.transform;
					trans.parent = null;
					GameObject.Destroy(trans.gameObject);
				}
				_staminaCellList.Clear();
				_friendRequestList.Clear();

				// Both lists are cleared first, so the rebuilt view starts with no selection and a
				// disabled request button.
				StartCoroutine(co_Prepare());
			}

		}
	}
}
