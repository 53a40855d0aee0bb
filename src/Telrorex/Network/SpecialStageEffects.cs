/*
 * Background id and normal and fever BGM names for a special stage.
 */
namespace Telrorex.Network
{
	public class SpecialStageEffects
	{
		public int bg_id;
		public string bgm;
		public string bgm_fever;
	}
}
