/*
 * Character state records. CharacterData holds level, experience and score, a nested SkillStatus
 * for skill progress, and a CharaLevelCap with the current and next maximum level and need_coin;
 * CharacterLevel reuses that cap.
 */
namespace Telrorex.Network
{
	public class CharaLevelCap
	{
		public int	put_on;
		public int	need_coin;
		public int	now_max;
		public int	next_max;
	}
	
	public class CharacterData
	{
		public int character_id;
		
		public int lv;
		
		public int			max_level;
		
		public int exp;
		
		public int need_exp;
		
		public int skill_lv;
		
		public int skill_exp;
		
		public SkillStatus skill;
		
		public int score;
		
		public int review_stage;
		
		public int new_flg;
		
		public int new_story_flg;

		public CharaLevelCap	level_cap;
	}
	
	public class SkillStatus
	{	
		public int lv;
		
		public int max_lv;
		
		public int exp;
		
		public int need_exp;
	}
}
