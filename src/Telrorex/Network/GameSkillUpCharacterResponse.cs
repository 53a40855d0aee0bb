using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSkillUpCharacter: the skill before and after a skill-up ticket was used, and
	/// the tickets left.
	/// </summary>
	public class GameSkillUpCharacterResponse : ServerWebResponse
	{
		public SkillStatus skill;
		public SkillStatus skill_old;
		public int skill_up_ticket_num;
	}
}
