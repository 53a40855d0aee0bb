/*
 * Fills the response objects for account linking, transfer checks, invites and the friend screens
 * from decoded JSON dictionaries, with one coroutine per reply type. Each coroutine first fills
 * the shared ServerWebResponse fields through ParseClass_ServerWebResponse. It then reads the
 * reply's own keys in a fixed order and yields null after every step, so the caller can spread one
 * reply over several iterations. All steps of one call append to a single StringBuilder created at
 * its start, and the nested struct parsers add their convert error lines to it. The target is
 * filled in place, so it is complete only after the enumerator has run to its end.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * アカウント・フレンド
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// No code runs until the caller's first MoveNext, and each later MoveNext runs one step.
		/// Here the base fields arrive on the first step and is_enable on the second, so reading
		/// target.is_enable before the enumerator finishes gives whatever it held before.
		/// </summary>
		public static IEnumerator ParseClass_CommonCheckEnableTransferResponse(Dictionary<string, object> dictionary, CommonCheckEnableTransferResponse target)
		{
			// The builder starts empty for each reply and is passed by ref to every step of this
			// call, so all parse notes for one reply collect in one place.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_enable", ref target.is_enable, ref strBld);
			yield return null;
		}

		/// <summary>
		/// account_id is read as a string; GameSetSnIDResponse below reads the same key the same
		/// way, in the same two steps.
		/// </summary>
		public static IEnumerator ParseClass_CommonGetAccountIDFromSnIDResponse(Dictionary<string, object> dictionary, CommonGetAccountIDFromSnIDResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "account_id", ref target.account_id, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameSetSnIDResponse(Dictionary<string, object> dictionary, GameSetSnIDResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "account_id", ref target.account_id, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Replies with no fields of their own still run the base step and yield once before the
		/// enumerator ends, so callers can step them like any other reply.
		/// </summary>
		public static IEnumerator ParseClass_GameRelinkAccountSnIDResponse(Dictionary<string, object> dictionary, GameRelinkAccountSnIDResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameRelinkAccountUuidResponse(Dictionary<string, object> dictionary, GameRelinkAccountUuidResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameRemoveSnIDResponse(Dictionary<string, object> dictionary, GameRemoveSnIDResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		/// <summary>
		/// prizepack_id is read before info_msg, each with its own yield, so this reply takes three
		/// steps in total.
		/// </summary>
		public static IEnumerator ParseClass_GameInviteResponse(Dictionary<string, object> dictionary, GameInviteResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "prizepack_id", ref target.prizepack_id, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "info_msg", ref target.info_msg, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameUpdateFacebookFriendResponse(Dictionary<string, object> dictionary, GameUpdateFacebookFriendResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameUpdateGoogleFriendResponse(Dictionary<string, object> dictionary, GameUpdateGoogleFriendResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		/// <summary>
		/// friend_list is read as an array of FriendData rows into target.friend_list. The
		/// wait-approval reply below reads the same row type, but from the user_list key.
		/// </summary>
		public static IEnumerator ParseClass_GameFriendListResponse(Dictionary<string, object> dictionary, GameFriendListResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_FriendData(dictionary, "friend_list", ref target.friend_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameFriendPresentsResponse(Dictionary<string, object> dictionary, GameFriendPresentsResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

		/// <summary>
		/// The two counters are read in the order party_friend_request_num, then new_friend_num,
		/// each on its own step. The home replies read the same two keys.
		/// </summary>
		public static IEnumerator ParseClass_GameFriendMenuTopResponse(Dictionary<string, object> dictionary, GameFriendMenuTopResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "party_friend_request_num", ref target.party_friend_request_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "new_friend_num", ref target.new_friend_num, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameFriendWaitApprovalListResponse(Dictionary<string, object> dictionary, GameFriendWaitApprovalListResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_FriendData(dictionary, "user_list", ref target.user_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// personal_data is a nested object, read whole by ParseStruct_PersonalData into
		/// target.personal_data after the base fields.
		/// </summary>
		public static IEnumerator ParseClass_GameUserPersonalDataResponse(Dictionary<string, object> dictionary, GameUserPersonalDataResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_PersonalData(dictionary, "personal_data", ref target.personal_data, ref strBld);
			yield return null;
		}
	}
}
