/*
 * Fills typed server response objects from a dictionary of decoded response fields, with one
 * coroutine per response type. Each response type has a pair of methods: an extension on
 * ServerResponseParseHelper that yields the static overload's iterator as one nested item, and the
 * static overload that does the work. The static overload makes a StringBuilder and passes it by
 * reference to every field parser in turn, first for the ServerWebResponse part of the target and
 * then for each keyed field. Each parser writes its result straight into a target field through a
 * ref argument. The overload yields null between steps, so the target is complete only after the
 * iterator has run to its end.
 */
using Framework;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace Telrorex.Network
{
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// Extension entry point for the URL response; the helper instance is not read here, and
		/// the work is handed to the static overload below.
		/// </summary>
		public static IEnumerator ParseClass_CommonGetUrlResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, CommonGetUrlResponse target)
		{
			// The static overload's iterator is yielded as a single value rather than run inline,
			// so whatever drives this coroutine must step into the nested enumerator, or no field
			// of target is ever written.
			yield return ParseClass_CommonGetUrlResponse(dictionary, target);
		}

		/// <summary>
		/// Parses the URL response in three steps: the base response part, then the url_list
		/// struct, then env. Four MoveNext calls are needed, and the fourth returns false.
		/// </summary>
		public static IEnumerator ParseClass_CommonGetUrlResponse(Dictionary<string, object> dictionary, CommonGetUrlResponse target)
		{
			// Created per call and passed by ref to every parser in this method, so anything one
			// parser appends is still there for the ones that follow; it is not returned to the
			// caller.
			StringBuilder sb = new StringBuilder();
			// The ServerWebResponse part is always parsed first, before any type-specific key, in
			// every static overload in this file.
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			// Yielding null hands control back after each step, so a large response is spread over
			// several resumptions instead of being parsed all at once.
			yield return null;
			// url_list is read as a single struct through ParseStruct_URLs, unlike
			// GameLoginResponse, which reads its url_list key as an array of UrlData.
			ParseStruct_URLs(dictionary, "url_list", ref target.url_list, ref sb);
			yield return null;
			// The key string must match the field name in the server payload exactly; env is the
			// last field, so it is set only on the final resumption.
			ServerResponseParseHelper.ParseString(dictionary, "env", ref target.env, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the user agreement response, delegating to the static overload
		/// as a nested iterator.
		/// </summary>
		public static IEnumerator ParseClass_CommonUserAgreementResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, CommonUserAgreementResponse target)
		{
			yield return ParseClass_CommonUserAgreementResponse(dictionary, target);
		}

		/// <summary>
		/// Two steps: the base part, then the list of user agreement entries; the caller sees two
		/// yields before the iterator ends.
		/// </summary>
		public static IEnumerator ParseClass_CommonUserAgreementResponse(Dictionary<string, object> dictionary, CommonUserAgreementResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// The whole user_agreement_list key is parsed in one step, however many entries it
			// holds, so list length does not change the number of yields.
			ParseStructArray_UserAgreement(dictionary, "user_agreement_list", ref target.user_agreement_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the game login response; the nested iterator must be driven to
		/// the end for every login field to be set.
		/// </summary>
		public static IEnumerator ParseClass_GameLoginResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameLoginResponse target)
		{
			yield return ParseClass_GameLoginResponse(dictionary, target);
		}

		/// <summary>
		/// Parses the login response in eight steps. Example: the yields at the end of each step
		/// mean a driver needs nine MoveNext calls, and only after the ninth (false) is sandbox
		/// set.
		/// </summary>
		public static IEnumerator ParseClass_GameLoginResponse(Dictionary<string, object> dictionary, GameLoginResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// user_id and sn_id are parsed in the same step with no yield between them, so after
			// that resumption both are written together.
			ServerResponseParseHelper.ParseInt(dictionary, "user_id", ref target.user_id, ref sb);
			ServerResponseParseHelper.ParseString(dictionary, "sn_id", ref target.sn_id, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "inquiry_id", ref target.inquiry_id, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "use_tutorial_chara_id", ref target.use_tutorial_chara_id, ref sb);
			yield return null;
			// tutorial_chara_list is read as an int array through the shared helper, not as a
			// struct array.
			ServerResponseParseHelper.ParseIntArray(dictionary, "tutorial_chara_list", ref target.tutorial_chara_list, ref sb);
			yield return null;
			// Here url_list is an array of UrlData, a different shape from the url_list in
			// CommonGetUrlResponse.
			ParseStructArray_UrlData(dictionary, "url_list", ref target.url_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "achievement", ref target.achievement, ref sb);
			yield return null;
			// sandbox is read as an int, not a bool, so callers compare it against numbers.
			ServerResponseParseHelper.ParseInt(dictionary, "sandbox", ref target.sandbox, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the account registration response.
		/// </summary>
		public static IEnumerator ParseClass_GameRegistAccountResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRegistAccountResponse target)
		{
			yield return ParseClass_GameRegistAccountResponse(dictionary, target);
		}

		/// <summary>
		/// Two steps: the base part, then account_id as a string.
		/// </summary>
		public static IEnumerator ParseClass_GameRegistAccountResponse(Dictionary<string, object> dictionary, GameRegistAccountResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "account_id", ref target.account_id, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the mission list response.
		/// </summary>
		public static IEnumerator ParseClass_GameMissionListResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameMissionListResponse target)
		{
			yield return ParseClass_GameMissionListResponse(dictionary, target);
		}

		/// <summary>
		/// Parses the mission list in ten steps, in a fixed key order; reordering the calls changes
		/// which fields are filled by the time any given resumption returns.
		/// </summary>
		public static IEnumerator ParseClass_GameMissionListResponse(Dictionary<string, object> dictionary, GameMissionListResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// The regular, daily and limited lists all use the same MissionData array parser and
			// differ only in key and target field.
			ParseStructArray_MissionData(dictionary, "regular_mission_list", ref target.regular_mission_list, ref sb);
			yield return null;
			ParseStructArray_MissionData(dictionary, "daily_mission_list", ref target.daily_mission_list, ref sb);
			yield return null;
			ParseStructArray_MissionData(dictionary, "limited_mission_list", ref target.limited_mission_list, ref sb);
			yield return null;
			// poster_list uses the PosterData array parser that GamePosterOpenResponse and
			// GamePosterSwitchResponse also use.
			ParseStructArray_PosterData(dictionary, "poster_list", ref target.poster_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "regular_mission_clear_num", ref target.regular_mission_clear_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "limited_mission_clear_num", ref target.limited_mission_clear_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "daily_mission_sale_flg", ref target.daily_mission_sale_flg, ref sb);
			yield return null;
			// critic_event is a single struct, not an array, and is parsed in one step.
			ParseStruct_MissionDispCriticEvent(dictionary, "critic_event", ref target.critic_event, ref sb);
			yield return null;
			// limited_mission_end_tm is kept as a string; no time conversion happens here.
			ServerResponseParseHelper.ParseString(dictionary, "limited_mission_end_tm", ref target.limited_mission_end_tm, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the mission prize receive response.
		/// </summary>
		public static IEnumerator ParseClass_GameMissionPrizeReceiveResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameMissionPrizeReceiveResponse target)
		{
			yield return ParseClass_GameMissionPrizeReceiveResponse(dictionary, target);
		}

		/// <summary>
		/// Parses an update count and a list in two separate steps for regular missions, then does
		/// the same for limited missions, and finally reads present_num.
		/// </summary>
		public static IEnumerator ParseClass_GameMissionPrizeReceiveResponse(Dictionary<string, object> dictionary, GameMissionPrizeReceiveResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// regular_mission_update is read as an int, just before the regular list it sits next
			// to.
			ServerResponseParseHelper.ParseInt(dictionary, "regular_mission_update", ref target.regular_mission_update, ref sb);
			yield return null;
			ParseStructArray_MissionData(dictionary, "regular_mission_list", ref target.regular_mission_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "regular_mission_clear_num", ref target.regular_mission_clear_num, ref sb);
			yield return null;
			// The limited mission fields follow the same update, list, clear count order as the
			// regular ones above.
			ServerResponseParseHelper.ParseInt(dictionary, "limited_mission_update", ref target.limited_mission_update, ref sb);
			yield return null;
			ParseStructArray_MissionData(dictionary, "limited_mission_list", ref target.limited_mission_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "limited_mission_clear_num", ref target.limited_mission_clear_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the poster open response.
		/// </summary>
		public static IEnumerator ParseClass_GamePosterOpenResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePosterOpenResponse target)
		{
			yield return ParseClass_GamePosterOpenResponse(dictionary, target);
		}

		/// <summary>
		/// Three steps: the base part, the new poster mission count, then the poster list.
		/// </summary>
		public static IEnumerator ParseClass_GamePosterOpenResponse(Dictionary<string, object> dictionary, GamePosterOpenResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "poster_mission_new_num", ref target.poster_mission_new_num, ref sb);
			yield return null;
			ParseStructArray_PosterData(dictionary, "poster_list", ref target.poster_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the poster switch response.
		/// </summary>
		public static IEnumerator ParseClass_GamePosterSwitchResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePosterSwitchResponse target)
		{
			yield return ParseClass_GamePosterSwitchResponse(dictionary, target);
		}

		/// <summary>
		/// Reads two mission counters and then the poster list, yielding after each.
		/// </summary>
		public static IEnumerator ParseClass_GamePosterSwitchResponse(Dictionary<string, object> dictionary, GamePosterSwitchResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "mission_num", ref target.mission_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "clear_mission_num", ref target.clear_mission_num, ref sb);
			yield return null;
			ParseStructArray_PosterData(dictionary, "poster_list", ref target.poster_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the invite status response.
		/// </summary>
		public static IEnumerator ParseClass_GameInviteStatusResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameInviteStatusResponse target)
		{
			yield return ParseClass_GameInviteStatusResponse(dictionary, target);
		}

		/// <summary>
		/// invite_num is read as an int and invite_num_str as a separate string key; both are
		/// copied from the payload, and neither is derived from the other here.
		/// </summary>
		public static IEnumerator ParseClass_GameInviteStatusResponse(Dictionary<string, object> dictionary, GameInviteStatusResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "campaign_flg", ref target.campaign_flg, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "invite_num", ref target.invite_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "invite_num_str", ref target.invite_num_str, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "disp_message", ref target.disp_message, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the party friend request response.
		/// </summary>
		public static IEnumerator ParseClass_GamePartyFriendRequestResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePartyFriendRequestResponse target)
		{
			yield return ParseClass_GamePartyFriendRequestResponse(dictionary, target);
		}

		/// <summary>
		/// Only the base response part is parsed, so the iterator yields once and ends on the
		/// second MoveNext.
		/// </summary>
		public static IEnumerator ParseClass_GamePartyFriendRequestResponse(Dictionary<string, object> dictionary, GamePartyFriendRequestResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the party invite response.
		/// </summary>
		public static IEnumerator ParseClass_GamePartyInviteResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePartyInviteResponse target)
		{
			yield return ParseClass_GamePartyInviteResponse(dictionary, target);
		}

		/// <summary>
		/// Base part only, the same shape as the friend request overload above.
		/// </summary>
		public static IEnumerator ParseClass_GamePartyInviteResponse(Dictionary<string, object> dictionary, GamePartyInviteResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the recommended user list response.
		/// </summary>
		public static IEnumerator ParseClass_GameRecommendedUserListResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRecommendedUserListResponse target)
		{
			yield return ParseClass_GameRecommendedUserListResponse(dictionary, target);
		}

		/// <summary>
		/// Two steps: the base part, then user_list parsed as FriendData entries.
		/// </summary>
		public static IEnumerator ParseClass_GameRecommendedUserListResponse(Dictionary<string, object> dictionary, GameRecommendedUserListResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ParseStructArray_FriendData(dictionary, "user_list", ref target.user_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the send invitation response.
		/// </summary>
		public static IEnumerator ParseClass_GameSendInvitationResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameSendInvitationResponse target)
		{
			yield return ParseClass_GameSendInvitationResponse(dictionary, target);
		}

		/// <summary>
		/// Base part only; one yield.
		/// </summary>
		public static IEnumerator ParseClass_GameSendInvitationResponse(Dictionary<string, object> dictionary, GameSendInvitationResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the set party ID response.
		/// </summary>
		public static IEnumerator ParseClass_GameSetPartyIDResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameSetPartyIDResponse target)
		{
			yield return ParseClass_GameSetPartyIDResponse(dictionary, target);
		}

		/// <summary>
		/// Reads the base part and then is_account_transfer, an int flag.
		/// </summary>
		public static IEnumerator ParseClass_GameSetPartyIDResponse(Dictionary<string, object> dictionary, GameSetPartyIDResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_account_transfer", ref target.is_account_transfer, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the party friend update response.
		/// </summary>
		public static IEnumerator ParseClass_GameUpdatePartyFriendResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameUpdatePartyFriendResponse target)
		{
			yield return ParseClass_GameUpdatePartyFriendResponse(dictionary, target);
		}

		/// <summary>
		/// Reads three int fields after the base part, one per step.
		/// </summary>
		public static IEnumerator ParseClass_GameUpdatePartyFriendResponse(Dictionary<string, object> dictionary, GameUpdatePartyFriendResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "regular_mission_clear_num", ref target.regular_mission_clear_num, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "reload_time_friend", ref target.reload_time_friend, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_update_friend", ref target.is_update_friend, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the pre-registration response.
		/// </summary>
		public static IEnumerator ParseClass_GamePreRegistrationResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePreRegistrationResponse target)
		{
			yield return ParseClass_GamePreRegistrationResponse(dictionary, target);
		}

		/// <summary>
		/// Reads info_msg and code after the base part; code here is the payload key "code", parsed
		/// as an int into the target's code field.
		/// </summary>
		public static IEnumerator ParseClass_GamePreRegistrationResponse(Dictionary<string, object> dictionary, GamePreRegistrationResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "info_msg", ref target.info_msg, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "code", ref target.code, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the present list response.
		/// </summary>
		public static IEnumerator ParseClass_GamePresentListResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePresentListResponse target)
		{
			yield return ParseClass_GamePresentListResponse(dictionary, target);
		}

		/// <summary>
		/// Two type-specific steps: the PresentData list, then pre_registration_redeem as an int.
		/// </summary>
		public static IEnumerator ParseClass_GamePresentListResponse(Dictionary<string, object> dictionary, GamePresentListResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ParseStructArray_PresentData(dictionary, "present_list", ref target.present_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "pre_registration_redeem", ref target.pre_registration_redeem, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the present receive response.
		/// </summary>
		public static IEnumerator ParseClass_GamePresentRecvResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePresentRecvResponse target)
		{
			yield return ParseClass_GamePresentRecvResponse(dictionary, target);
		}

		/// <summary>
		/// Parses eleven steps after construction, one struct, array or int per step. Example: a
		/// driver needs twelve MoveNext calls before is_new_room_item is set and the iterator
		/// reports the end.
		/// </summary>
		public static IEnumerator ParseClass_GamePresentRecvResponse(Dictionary<string, object> dictionary, GamePresentRecvResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// user_data, stamina, character_get and room_item_get are each parsed as one nested
			// struct in one step.
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref sb);
			yield return null;
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref sb);
			yield return null;
			ParseStruct_CharacterGet(dictionary, "character_get", ref target.character_get, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_character_convert_ticket", ref target.is_character_convert_ticket, ref sb);
			yield return null;
			ParseStruct_RoomItemGet(dictionary, "room_item_get", ref target.room_item_get, ref sb);
			yield return null;
			// present_list uses the same PresentData array parser as GamePresentListResponse.
			ParseStructArray_PresentData(dictionary, "present_list", ref target.present_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "skill_up_ticket_num", ref target.skill_up_ticket_num, ref sb);
			yield return null;
			// send_heart_user_id_list is an int array, read in one step regardless of length.
			ServerResponseParseHelper.ParseIntArray(dictionary, "send_heart_user_id_list", ref target.send_heart_user_id_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_new_room_item", ref target.is_new_room_item, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room edit start response.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomEditStartResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRoomEditStartResponse target)
		{
			yield return ParseClass_GameRoomEditStartResponse(dictionary, target);
		}

		/// <summary>
		/// Reads the room size limits, the active slot, the item and bonus lists, the price list
		/// and flags, one per step, in the order below.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomEditStartResponse(Dictionary<string, object> dictionary, GameRoomEditStartResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			// The room, award, floor and wall bounds are plain ints copied from the payload; no
			// range check is made here.
			ServerResponseParseHelper.ParseInt(dictionary, "room_max_x", ref target.room_max_x, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "room_max_y", ref target.room_max_y, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "award_max_x", ref target.award_max_x, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "floor_max_y", ref target.floor_max_y, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "wall_max_y", ref target.wall_max_y, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "active_save_slot", ref target.active_save_slot, ref sb);
			yield return null;
			ParseStructArray_RoomItemData(dictionary, "room_item_list", ref target.room_item_list, ref sb);
			yield return null;
			ParseStructArray_RoomItemBonusData(dictionary, "room_item_bonus_list", ref target.room_item_bonus_list, ref sb);
			yield return null;
			// The key is spelled "rality_price_list" and must match the server payload exactly as
			// written.
			ServerResponseParseHelper.ParseIntArray(dictionary, "rality_price_list", ref target.rality_price_list, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_post_reward_enable", ref target.is_post_reward_enable, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "help_url", ref target.help_url, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "tutorial_flg", ref target.tutorial_flg, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room save list response.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSaveListResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRoomSaveListResponse target)
		{
			yield return ParseClass_GameRoomSaveListResponse(dictionary, target);
		}

		/// <summary>
		/// Reads max_slot_num and then the save slot list; the list length is not checked against
		/// max_slot_num here.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSaveListResponse(Dictionary<string, object> dictionary, GameRoomSaveListResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "max_slot_num", ref target.max_slot_num, ref sb);
			yield return null;
			ParseStructArray_RoomSaveSlotData(dictionary, "save_slot_list", ref target.save_slot_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room set load response.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSetLoadResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRoomSetLoadResponse target)
		{
			yield return ParseClass_GameRoomSetLoadResponse(dictionary, target);
		}

		/// <summary>
		/// Reads the active slot, two RoomItemSetData arrays, two single RoomItemSetData structs
		/// and the room item list, yielding after each.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSetLoadResponse(Dictionary<string, object> dictionary, GameRoomSetLoadResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "active_save_slot", ref target.active_save_slot, ref sb);
			yield return null;
			ParseStructArray_RoomItemSetData(dictionary, "room_set_list", ref target.room_set_list, ref sb);
			yield return null;
			ParseStructArray_RoomItemSetData(dictionary, "award_set_list", ref target.award_set_list, ref sb);
			yield return null;
			// wallpaper_data and carpet_data share the RoomItemSetData type with the set lists but
			// are parsed as single structs, not arrays.
			ParseStruct_RoomItemSetData(dictionary, "wallpaper_data", ref target.wallpaper_data, ref sb);
			yield return null;
			ParseStruct_RoomItemSetData(dictionary, "carpet_data", ref target.carpet_data, ref sb);
			yield return null;
			ParseStructArray_RoomItemData(dictionary, "room_item_list", ref target.room_item_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room set save response.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSetSaveResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameRoomSetSaveResponse target)
		{
			yield return ParseClass_GameRoomSetSaveResponse(dictionary, target);
		}

		/// <summary>
		/// Reads the same keys, in the same order and with the same parsers, as the room set load
		/// overload above.
		/// </summary>
		public static IEnumerator ParseClass_GameRoomSetSaveResponse(Dictionary<string, object> dictionary, GameRoomSetSaveResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "active_save_slot", ref target.active_save_slot, ref sb);
			yield return null;
			ParseStructArray_RoomItemSetData(dictionary, "room_set_list", ref target.room_set_list, ref sb);
			yield return null;
			ParseStructArray_RoomItemSetData(dictionary, "award_set_list", ref target.award_set_list, ref sb);
			yield return null;
			ParseStruct_RoomItemSetData(dictionary, "wallpaper_data", ref target.wallpaper_data, ref sb);
			yield return null;
			ParseStruct_RoomItemSetData(dictionary, "carpet_data", ref target.carpet_data, ref sb);
			yield return null;
			ParseStructArray_RoomItemData(dictionary, "room_item_list", ref target.room_item_list, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room item sell response.
		/// </summary>
		public static IEnumerator ParseClass_GameSellRoomItemResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameSellRoomItemResponse target)
		{
			yield return ParseClass_GameSellRoomItemResponse(dictionary, target);
		}

		/// <summary>
		/// Base part only; one yield.
		/// </summary>
		public static IEnumerator ParseClass_GameSellRoomItemResponse(Dictionary<string, object> dictionary, GameSellRoomItemResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the room SNS post response.
		/// </summary>
		public static IEnumerator ParseClass_GameUserRoomPostSNSResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameUserRoomPostSNSResponse target)
		{
			yield return ParseClass_GameUserRoomPostSNSResponse(dictionary, target);
		}

		/// <summary>
		/// Reads is_reword_get and present_num as ints after the base part; the key "is_reword_get"
		/// is used exactly as spelled.
		/// </summary>
		public static IEnumerator ParseClass_GameUserRoomPostSNSResponse(Dictionary<string, object> dictionary, GameUserRoomPostSNSResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_reword_get", ref target.is_reword_get, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the commercial transactions notice response.
		/// </summary>
		public static IEnumerator ParseClass_CommonActOnSpecifiedCommercialTransactionsResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, CommonActOnSpecifiedCommercialTransactionsResponse target)
		{
			yield return ParseClass_CommonActOnSpecifiedCommercialTransactionsResponse(dictionary, target);
		}

		/// <summary>
		/// Reads one string field, act_on_specified_commercial_transactions, after the base part.
		/// </summary>
		public static IEnumerator ParseClass_CommonActOnSpecifiedCommercialTransactionsResponse(Dictionary<string, object> dictionary, CommonActOnSpecifiedCommercialTransactionsResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "act_on_specified_commercial_transactions", ref target.act_on_specified_commercial_transactions, ref sb);
			yield return null;
		}

		/// <summary>
		/// Extension entry point for the Dbg CP shop response.
		/// </summary>
		public static IEnumerator ParseClass_DbgDbgCpShopExecResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, DbgDbgCpShopExecResponse target)
		{
			yield return ParseClass_DbgDbgCpShopExecResponse(dictionary, target);
		}

		/// <summary>
		/// Reads cp, cp_buy and cp_free as ints, then stamina only when the payload has that key.
		/// </summary>
		public static IEnumerator ParseClass_DbgDbgCpShopExecResponse(Dictionary<string, object> dictionary, DbgDbgCpShopExecResponse target)
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp", ref target.cp, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref sb);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_free", ref target.cp_free, ref sb);
			yield return null;

			// The only presence check in this file. Without a "stamina" key, stamina_data is left
			// as it was, and the iterator ends after four yields instead of five.
			if (dictionary.ContainsKey("stamina")) 
			{
				// The payload key is "stamina", but the value is written into the target field
				// stamina_data.
				ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina_data, ref sb);
				yield return null;
			}
		}
	}
}
