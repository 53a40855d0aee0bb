/*
 * Fills the response objects for character choice and upgrades, renames, stamina, medal boxes,
 * gacha banners and event rankings from decoded JSON dictionaries. Each coroutine fills the
 * ServerWebResponse base fields first, then reads the reply's keys in order with a null yield
 * after each, so a caller stepping the enumerator sees the target filled field by field. Nested
 * objects and arrays such as user_data or characters go to the struct parsers of this partial
 * class. Every one of them writes its convert error lines into the StringBuilder created at the
 * start of the call. Only the event ranking reply reads a key conditionally.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * キャラクター・ガチャ・イベント
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// After the base fields, the tutorial pick reads only user_data, as does
		/// GameSetUseCharacterResponse below, so each finishes in two steps.
		/// </summary>
		public static IEnumerator ParseClass_GameSelectTutorialCharacterResponse(Dictionary<string, object> dictionary, GameSelectTutorialCharacterResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameSetUseCharacterResponse(Dictionary<string, object> dictionary, GameSetUseCharacterResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameSeenCharacterResponse(Dictionary<string, object> dictionary, GameSeenCharacterResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_CharacterData(dictionary, "characters", ref target.characters, ref strBld);
			yield return null;
		}

		/// <summary>
		/// After the base fields this reads the user data, the characters array and
		/// enable_character_id_list as a plain int array, each with its own yield, so there are
		/// four steps in all.
		/// </summary>
		public static IEnumerator ParseClass_GameUnlockCharaLevelCapResponse(Dictionary<string, object> dictionary, GameUnlockCharaLevelCapResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ParseStructArray_CharacterData(dictionary, "characters", ref target.characters, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "enable_character_id_list", ref target.enable_character_id_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// skill and skill_old go through the same SkillStatus parser from separate keys, so both
		/// objects are filled in one reply. skill_up_ticket_num follows as an int on the fourth
		/// step.
		/// </summary>
		public static IEnumerator ParseClass_GameSkillUpCharacterResponse(Dictionary<string, object> dictionary, GameSkillUpCharacterResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_SkillStatus(dictionary, "skill", ref target.skill, ref strBld);
			yield return null;
			ParseStruct_SkillStatus(dictionary, "skill_old", ref target.skill_old, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "skill_up_ticket_num", ref target.skill_up_ticket_num, ref strBld);
			yield return null;
		}

		/// <summary>
		/// user_data is read first and character_list second, the list as an array of
		/// CharacterListData rows. These fill the two fields declared on GameUserRenameResponse.
		/// </summary>
		public static IEnumerator ParseClass_GameUserRenameResponse(Dictionary<string, object> dictionary, GameUserRenameResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ParseStructArray_CharacterListData(dictionary, "character_list", ref target.character_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// The stamina key fills target.stamina through the StaminaData parser, the same way the
		/// home reply reads it.
		/// </summary>
		public static IEnumerator ParseClass_GameStaminaResponse(Dictionary<string, object> dictionary, GameStaminaResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameOpenMedalBoxResponse(Dictionary<string, object> dictionary, GameOpenMedalBoxResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
		}

		/// <summary>
		/// gacha_list and banner_list are arrays, and between them the two badge ints are read one
		/// per step. The reply takes five steps including the base fields.
		/// </summary>
		public static IEnumerator ParseClass_GameGachaBannerResponse(Dictionary<string, object> dictionary, GameGachaBannerResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_GachaData(dictionary, "gacha_list", ref target.gacha_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "gacha_badge_event", ref target.gacha_badge_event, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "gacha_badge_normal", ref target.gacha_badge_normal, ref strBld);
			yield return null;
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameCollectionEventInfoResponse(Dictionary<string, object> dictionary, GameCollectionEventInfoResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_CollectionEventInfo(dictionary, "collection_event_info", ref target.collection_event_info, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_GameEventRankingInfoResponse(Dictionary<string, object> dictionary, GameEventRankingInfoResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_EventRankingData(dictionary, "event_ranking_list", ref target.event_ranking_list, ref strBld);
			yield return null;
			// Checking the key first means a reply without my_ranking adds nothing to the builder
			// and leaves target.my_ranking with the value it already had. The extra yield happens
			// only when the key exists, so this enumerator ends after either two or three steps.
			if (dictionary.ContainsKey("my_ranking"))
			{
				ParseStruct_EventRankingData(dictionary, "my_ranking", ref target.my_ranking, ref strBld);
				yield return null;
			}
		}
	}
}
