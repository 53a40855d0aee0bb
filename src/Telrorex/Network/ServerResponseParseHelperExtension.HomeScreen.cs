/*
 * Fills the two home screen replies: the full GameHomeResponse, with user data, rankings, bonuses,
 * missions, banners and badge counters, and the smaller GameHomeBadgeResponse, which refreshes the
 * counters. Both read the base fields first, then each key in a fixed order with a null yield
 * after it, so one reply is spread over many steps of its enumerator. Every key is read
 * unconditionally. Where a struct parser from
 * ServerResponseParseHelperExtension.MasterShopHomeStructs.cs, such as the ones for
 * login_bonus_list or hourly_reward, finds its key missing, the field keeps its previous value and
 * the shared StringBuilder gains a convert error line. The badge reply reads a subset of the full
 * reply's keys, using the same parsers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ホーム画面
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// The base fields plus thirty-nine keys give forty yields, so a caller that advances this
		/// enumerator once per frame sees a fully filled reply only after forty frames. Code that
		/// reads, say, hourly_reward must wait until the enumerator has finished.
		/// </summary>
		public static IEnumerator ParseClass_GameHomeResponse(Dictionary<string, object> dictionary, GameHomeResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref strBld);
			yield return null;
			// weekly_ranking and rival_ranking share the RankingTable parser and differ only in
			// the key they read, so both fields have the same shape.
			ParseStruct_RankingTable(dictionary, "weekly_ranking", ref target.weekly_ranking, ref strBld);
			yield return null;
			ParseStruct_RankingTable(dictionary, "rival_ranking", ref target.rival_ranking, ref strBld);
			yield return null;
			ParseStruct_FriendRankingEventData(dictionary, "friend_ranking_event", ref target.friend_ranking_event, ref strBld);
			yield return null;
			// weekly_ranking_reset goes through the single-object parser, which replaces the field
			// with a new WeeklyRankingReset when the key exists and otherwise keeps the old one
			// and logs the key.
			ParseStruct_WeeklyRankingReset(dictionary, "weekly_ranking_reset", ref target.weekly_ranking_reset, ref strBld);
			yield return null;
			ParseStructArray_CharacterData(dictionary, "characters", ref target.characters, ref strBld);
			yield return null;
			ParseStruct_PickupOrderData(dictionary, "pick_up_order", ref target.pick_up_order, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "skill_up_ticket_num", ref target.skill_up_ticket_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "poster_mission_new_num", ref target.poster_mission_new_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "invitation_num", ref target.invitation_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "sale_flg_coin", ref target.sale_flg_coin, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "sale_flg_cp", ref target.sale_flg_cp, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "sale_flg_heart", ref target.sale_flg_heart, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_party_hiroba_end", ref target.is_party_hiroba_end, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "sale_flg_daily_mission", ref target.sale_flg_daily_mission, ref strBld);
			yield return null;
			// home_information is rebuilt as a new HomeInformation each time the key is present.
			// Its two ints are read inside that object, not as top-level fields of the reply.
			ParseStruct_HomeInformation(dictionary, "home_information", ref target.home_information, ref strBld);
			yield return null;
			// The regular and special login bonus lists use the same row parser. Each row's reward
			// and item_list arrays are read inside it, so one key here can add several nested
			// convert error lines.
			ParseStructArray_LoginBonus(dictionary, "login_bonus_list", ref target.login_bonus_list, ref strBld);
			yield return null;
			ParseStructArray_LoginBonus(dictionary, "login_bonus_sp_list", ref target.login_bonus_sp_list, ref strBld);
			yield return null;
			ParseStruct_EventBase(dictionary, "event_base", ref target.event_base, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "enable_character_id_list", ref target.enable_character_id_list, ref strBld);
			yield return null;
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "party_friend_request_num", ref target.party_friend_request_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "new_friend_num", ref target.new_friend_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "party_hiroba_update_num", ref target.party_hiroba_update_num, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "beginner_mission_list", ref target.beginner_mission_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_beginner_mission_comp", ref target.is_beginner_mission_comp, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_first_mission_clear_all", ref target.is_first_mission_clear_all, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "first_mission_clear_flg_list", ref target.first_mission_clear_flg_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "gacha_badge", ref target.gacha_badge, ref strBld);
			yield return null;
			// cast_ranking goes through ParseStruct_CastRankingInfo, which reads fix_ranking_list
			// only when the nested object carries that key, and reads now_ranking_list in every
			// case.
			ParseStruct_CastRankingInfo(dictionary, "cast_ranking", ref target.cast_ranking, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "point_shop_new_item_flg", ref target.point_shop_new_item_flg, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_new_room_item", ref target.is_new_room_item, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "not_open_play_id", ref target.not_open_play_id, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "opened_medal_list", ref target.opened_medal_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "need_cp_open_box", ref target.need_cp_open_box, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_invite_campaign_active", ref target.is_invite_campaign_active, ref strBld);
			yield return null;
			// hourly_reward is the last key, so is_get_bonus and bonus_msg are set only on the
			// final step of the enumerator.
			ParseStruct_HourlyReward(dictionary, "hourly_reward", ref target.hourly_reward, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Reads nine keys after the base fields, so ten yields in all. It uses the same parsers as
		/// GameHomeResponse for each shared key, but in its own order; here present_num comes right
		/// after user_data.
		/// </summary>
		public static IEnumerator ParseClass_GameHomeBadgeResponse(Dictionary<string, object> dictionary, GameHomeBadgeResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
			ParseStruct_RankingTable(dictionary, "weekly_ranking", ref target.weekly_ranking, ref strBld);
			yield return null;
			ParseStruct_RankingTable(dictionary, "rival_ranking", ref target.rival_ranking, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_party_hiroba_end", ref target.is_party_hiroba_end, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "invitation_num", ref target.invitation_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "party_friend_request_num", ref target.party_friend_request_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "party_hiroba_update_num", ref target.party_hiroba_update_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "new_friend_num", ref target.new_friend_num, ref strBld);
			yield return null;
		}
	}
}
