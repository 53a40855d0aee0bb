namespace Telrorex.sound
{
	/// <summary>
	/// BGM ids. Value n is entry n-1 of the cue table in BGM.cs, and each name is that entry's cue name
	/// without its "bgm_" prefix (BgmManager.GetBGMID parses these names). None (0) has no cue.
	/// </summary>
	public enum eBGM_ID
	{
		None = 0,
		audition = 1,
		audition_get = 2,
		award_p1 = 3,
		curtain_call = 4,
		main = 5,
		puzzle_fever_j = 6,
		puzzle_fever_w = 7,
		puzzle_j1 = 8,
		puzzle_j2 = 9,
		puzzle_p1 = 10,
		puzzle_w1 = 11,
		puzzle_w2 = 12,
		tutorial = 13,
		volume_slider = 14,
	}
}
