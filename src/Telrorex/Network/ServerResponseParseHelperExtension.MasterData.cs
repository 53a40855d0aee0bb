/*
 * Fills the master data replies: GameGetMasterDataResponse, which carries named tables as MDBase
 * rows, and a set of replies that each carry one typed table of base rows. Every coroutine fills
 * the base fields, yields, reads its single array through the matching array parser, and yields
 * again, so each one finishes in two steps. A missing table key leaves the target's array as it
 * was and adds one convert error line naming the key to the StringBuilder created in the call. An
 * empty table gives a zero-length array and no line.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * マスタデータ
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// Each md_base row pairs a table name with its data string, so this reply stays at two
		/// steps however many tables it holds.
		/// </summary>
		public static IEnumerator ParseClass_GameGetMasterDataResponse(Dictionary<string, object> dictionary, GameGetMasterDataResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_MDBase(dictionary, "md_base", ref target.md_base, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Each character_base_list row fills a CharacterBase from fourteen keys, from id through
		/// exp_type, all in one step, however many rows the table has.
		/// </summary>
		public static IEnumerator ParseClass_DataCharacterBaseResponse(Dictionary<string, object> dictionary, DataCharacterBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_CharacterBase(dictionary, "character_base_list", ref target.character_base_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_DataPuzzleItemBaseResponse(Dictionary<string, object> dictionary, DataPuzzleItemBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_PuzzleItemBase(dictionary, "puzzle_item_base_list", ref target.puzzle_item_base_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// skill_exp_base_list is read as SkillExpBase rows into target.skill_exp_base_list, with
		/// the same two-step shape as the other tables.
		/// </summary>
		public static IEnumerator ParseClass_DataSkillExpBaseResponse(Dictionary<string, object> dictionary, DataSkillExpBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_SkillExpBase(dictionary, "skill_exp_base_list", ref target.skill_exp_base_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_DataFairytaleBaseResponse(Dictionary<string, object> dictionary, DataFairytaleBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_FairytaleBase(dictionary, "fairytale_base_list", ref target.fairytale_base_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_DataUserRankBaseResponse(Dictionary<string, object> dictionary, DataUserRankBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_UserRankBase(dictionary, "user_rank_base_list", ref target.user_rank_base_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Each CharacterExpBase row holds a character_id together with its acc_exp_tbl and exp_tbl
		/// int arrays, read in that order.
		/// </summary>
		public static IEnumerator ParseClass_DataCharacterExpBaseResponse(Dictionary<string, object> dictionary, DataCharacterExpBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_CharacterExpBase(dictionary, "character_exp_base_list", ref target.character_exp_base_list, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_DataAwardBaseResponse(Dictionary<string, object> dictionary, DataAwardBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_AwardBase(dictionary, "award_base_list", ref target.award_base_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Room item rows carry a nested param_list, read by ParseStructArray_RoomItemParameter
		/// inside each row. A table of n items therefore calls that parser n times within the
		/// single step.
		/// </summary>
		public static IEnumerator ParseClass_DataRoomItemBaseResponse(Dictionary<string, object> dictionary, DataRoomItemBaseResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_RoomItemBase(dictionary, "room_item_base_list", ref target.room_item_base_list, ref strBld);
			yield return null;
		}
	}
}
