/*
 * Records one gacha draw outcome as plain fields: the prize won, whether it is newly obtained, and
 * skill level, experience, SkillStatus and percentage, each paired with an old_ counterpart
 * holding the value before the draw.
 */
namespace Telrorex.Network
{
	public class GachaResultData
	{	
		/// 0: キャラクター, 1: PB道具
		public int prize_type;
		
		/// 0: キャラクター 1～: PB道具ID
		public int prize_id;
		
		public int prize_num;
		
		public int character_id;

		/// 0: 既所持キャラ 1: 新規獲得
		public int new_flg;

		public int skill_lv;
		
		public int skill_exp;

		public int old_skill_lv;
		
		public int old_skill_exp;
		
		public SkillStatus skill;
		
		public SkillStatus skill_old;

		public SkillExpBase[] skill_exp_base_list;

		public int exp_percent;

		public int old_exp_percent;

		/// 1～5: レアリティ
		public int rarity;

		public PrizeData prize;
		
		public string prize_name;
		
		public string prize_description;
	}
}
