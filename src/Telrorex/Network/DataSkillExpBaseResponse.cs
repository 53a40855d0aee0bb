using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "skill_exp" (DataSkillExpBase): one row per skill level.
	/// </summary>
	public class DataSkillExpBaseResponse : ServerWebResponse
	{
		public SkillExpBase[] skill_exp_base_list;
	}
}
