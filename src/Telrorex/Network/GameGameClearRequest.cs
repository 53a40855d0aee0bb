using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGameClear". Sends the record of a finished play: the counts
	/// and score of PuzzleStatics.PlayData, main_chara_erase the erase count of the first piece
	/// kind, the per-piece lists in one order, the main character's skill level and the curtain
	/// call state (PlayData.eCURTAINCALL_STAT as int); HomeManager sends chain_number_match as 0.
	/// Parameters sent: erase, main_chara_erase, fever, use_skill, max_combo, max_match, sp_match,
	/// broken_combo, time_extension_msec, score, is_reach_review_stage, last_bonus_skill,
	/// last_bonus_sp, piece_id_list, erase_piece_num_list, appear_sp_piece_kind_list,
	/// appear_sp_piece_num_list, piece_score_list, skill_lv, appeared_collection_obj,
	/// curtain_call_stat, chain_number_match, swipe_length.
	/// </summary>
	public class GameGameClearRequest : ServerWebRequest
	{
		private GameGameClearRequest(Dictionary<string, object> p) : base("GameGameClear", typeof(GameGameClearResponse), p)
		{
		}

		public static GameGameClearRequest Create(
			int erase,
			int main_chara_erase,
			int fever,
			int use_skill,
			int max_combo,
			int max_match,
			int sp_match,
			int broken_combo,
			int time_extension_msec,
			long score,
			int is_reach_review_stage,
			ulong last_bonus_skill,
			ulong last_bonus_sp,
			int[] piece_id_list,
			int[] erase_piece_num_list,
			int[] appear_sp_piece_kind_list,
			int[] appear_sp_piece_num_list,
			int[] piece_score_list,
			int skill_lv,
			int appeared_collection_obj,
			int curtain_call_stat,
			int chain_number_match,
			float swipe_length)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("erase", erase);
			p.Add("main_chara_erase", main_chara_erase);
			p.Add("fever", fever);
			p.Add("use_skill", use_skill);
			p.Add("max_combo", max_combo);
			p.Add("max_match", max_match);
			p.Add("sp_match", sp_match);
			p.Add("broken_combo", broken_combo);
			p.Add("time_extension_msec", time_extension_msec);
			p.Add("score", score);
			p.Add("is_reach_review_stage", is_reach_review_stage);
			p.Add("last_bonus_skill", last_bonus_skill);
			p.Add("last_bonus_sp", last_bonus_sp);
			p.Add("piece_id_list", piece_id_list);
			p.Add("erase_piece_num_list", erase_piece_num_list);
			p.Add("appear_sp_piece_kind_list", appear_sp_piece_kind_list);
			p.Add("appear_sp_piece_num_list", appear_sp_piece_num_list);
			p.Add("piece_score_list", piece_score_list);
			p.Add("skill_lv", skill_lv);
			p.Add("appeared_collection_obj", appeared_collection_obj);
			p.Add("curtain_call_stat", curtain_call_stat);
			p.Add("chain_number_match", chain_number_match);
			p.Add("swipe_length", swipe_length);
			return new GameGameClearRequest(p);
		}
	}
}
